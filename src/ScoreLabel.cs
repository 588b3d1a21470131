/*
 * A floating "+score" label that projects a stored world position through the main camera into UI
 * space on each frame, with z flattened, so that it stays over that world point. OnShowOver
 * deactivates it so that ScoreList can hand it out again.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour
{
    public UILabel label;
    private Vector3 position;

    void Update()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(position);
        Vector3 uiPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        uiPos.z = 0;
        transform.position = uiPos;
    }

    public void init(Vector3 pos, int score)
    {
        position = pos;
        label.text = "+" + score.ToString();
    }

    public void OnShowOver()
    {
        gameObject.SetActive(false);
    }
}
