/// <summary>
/// The state of the level being played; PlayerControl sets it to init on Awake and to running when
/// the hero's entrance is over.
/// </summary>
public static class GameState
{
    public static eGameState state = eGameState.init;
}
