// Stand-in for Unity's enums that src names, with Unity's numbers.
namespace UnityEngine
{
    /// <summary>
    /// Only a few of Unity's key codes are declared, each with Unity's own number.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27, Space = 32, D = 100, H = 104, J = 106, K = 107, R = 114, T = 116
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7, Android = 11, LinuxPlayer = 13
    }

    public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

    public enum Space { World = 0, Self = 1 }

    public enum PrimitiveType { Sphere = 0 }

    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8
    }

    public enum WrapMode { Loop = 2 }

    public enum TextureFormat { RGB24 = 3 }

    public enum NetworkReachability { NotReachable = 0 }
}
