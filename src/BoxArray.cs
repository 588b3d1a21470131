/// <summary>
/// How MoveBOX lays its boxes out from the first one: straight up, down, left or right, or along a
/// diagonal.
/// </summary>
public enum BoxArray
{
    正上 = 0,
    正下 = 1,
    正左 = 2,
    正右 = 3,
    左上 = 4,
    左下 = 5,
    右上 = 6,
    右下 = 7
}
