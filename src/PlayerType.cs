/*
 * Declares a PlayerType component whose Start and Update are empty.
 */
using UnityEngine;

public class PlayerType : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
