/*
 * Holds a jump destination Transform, assigned in the inspector.
 */
using UnityEngine;

public class JumpTarget : MonoBehaviour {
    /// <summary>
    /// 跳转点
    /// </summary>
    public Transform JumpPos;

}
