using UnityEngine;

/// <summary>
/// Base of scene components of which one is meant to exist; DoRecord keeps its own static Instance,
/// set in its Awake.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
}
