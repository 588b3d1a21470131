/// <summary>
/// Which clip MonsterBase.PlayMonsterMusic plays: attack, hurt or death.
/// </summary>
public enum MonsterMusicType
{
    攻击 = 0,
    受伤 = 1,
    死亡 = 2
}
