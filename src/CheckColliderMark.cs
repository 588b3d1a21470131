/*
 * Empty marker that CheckBoxBigBomb adds so each collider is processed only once.
 */
using UnityEngine;

public class CheckColliderMark : MonoBehaviour {

}
