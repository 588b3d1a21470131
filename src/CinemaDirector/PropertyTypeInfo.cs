/*
 * Property value types, listed alphabetically with None placed between Long and Quaternion.
 */
namespace CinemaDirector
{
    public enum PropertyTypeInfo
    {
        Color = 0,
        Double = 1,
        Float = 2,
        Int = 3,
        Long = 4,
        None = 5,
        Quaternion = 6,
        Vector2 = 7,
        Vector3 = 8,
        Vector4 = 9
    }
}
