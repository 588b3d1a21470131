/// <summary>
/// Run states with explicit values 0 to 4, fixed against member reordering.
/// </summary>
public enum eGameState
{
    init = 0,
    running = 1,
    dead = 2,
    mission_complete = 3,
    entrance = 4
}
