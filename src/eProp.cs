/// <summary>
/// Pickup kinds numbered 0 to 10 explicitly, mixing English and Chinese member names.
/// </summary>
public enum eProp
{
    magnet = 0,
    heart = 1,
    luckyCoin = 2,
    flight = 3,
    doughnut = 4,
    star = 5,
    nut = 6,
    Chest = 7,
    hongbao = 8,
    玩家无敌 = 9,
    触发助战角色 = 10
}
