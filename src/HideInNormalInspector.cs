using UnityEngine;

/// <summary>
/// Marks a public field that the inspector's normal mode leaves out; it stays serialized.
/// </summary>
public class HideInNormalInspector : PropertyAttribute
{
}
