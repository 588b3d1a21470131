/*
 * Holds a hero head sprite reference; enabling the component does nothing.
 */
using UnityEngine;

public class HeroHeadImage : MonoBehaviour
{
    public UISprite image;
    void OnEnable()
    {

    }
}
