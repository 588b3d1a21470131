/*
 * Holds a DOTween tween stretching the X scale to 2 over 2 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class FlexibleControl : MonoBehaviour {
	void Start () {
	    
	}
	void Update () {
	    
	}
    /// <summary>
    /// 缩放效果
    /// </summary>
    void Flexible(){
        transform.DOScaleX(2, 2);
    }
}
