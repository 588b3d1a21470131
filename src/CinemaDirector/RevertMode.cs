/*
 * Whether cached state is restored (Revert, 0) or kept (Finalize, 1).
 */
namespace CinemaDirector
{
    public enum RevertMode
    {
        Revert = 0,
        Finalize = 1
    }
}
