/*
 * Static layer bit masks, one bit per layer as 1 << index, alongside plain layer index numbers.
 */
using UnityEngine;

public class Layer {
    /// <summary>
    /// 0x100400 sets bits 10 and 20, the same numbers as playerIndex and PlayerFlashIndex, so one
    /// mask matches both layers.
    /// </summary>
    static public int player = 0x100400;
    static public int TurnTrigger = 0x0800;
    static public int CanThrough = 0x2000;
    static public int CannotThrough = 0x10000;
    static public int background = 0x1000000;
    static public int platform = 0x400000;

    static public int groundIndex = 9;
    static public int playerIndex = 10;
    static public int TurnTriggerIndex = 11;
    static public int monsterIndex = 12;
	static public int MonsterTriggerIndex = 14;
	static public int PropIndex = 15;
    static public int obstacleIndex = 17;
	static public int PlayerFlashIndex = 20;
    static public int coinIndex = 21;
    static public int platformIndex = 22;
    static public int monsterFlashIndex = 23;
    static public int backgroundIndex = 24;
    static public int MonsterAttackIndex = 28;
    static public int BarrierIndex = 30;
	static public int newLayer = 31; 
}
