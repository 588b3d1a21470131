/*
 * Loops the idle1 animation and spins the object about its own up axis at 60 degrees per second. A
 * click pauses it, and the next click resumes it in the opposite direction.
 */
using UnityEngine;

public class AutoRotateObject : MonoBehaviour
{

    private bool rotating;
    private float speed = 50.0f;
    public int dir = 1;

    // Use this for initialization
    void Start()
    {
        GetComponent<Animation>().GetClip("idle1").wrapMode = WrapMode.Loop;
        GetComponent<Animation>().Play("idle1");
        speed += UnityEngine.Random.Range(-10f, 10f);
        rotating = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (rotating)
        {
            transform.Rotate(Vector3.up * 60f * Time.deltaTime * dir);
        }
    }

    void OnMouseDown()
    {
        rotating = !rotating;
        if (rotating)
        {
            // The direction flips only on resume: dir 1 spins, pauses, then spins with -1.
            dir = dir < 0 ? 1 : -1;
        }
    }
}
