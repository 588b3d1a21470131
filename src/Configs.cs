/*
 * Three string constants, each equal to its own name.
 */
using UnityEngine;

public class Configs {
    public const string Player = "Player";
    public const string MissionConfig = "MissionConfig";
    public const string StoreConfig = "StoreConfig";
}
