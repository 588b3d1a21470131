/*
 * Playback contexts; RuntimeAndEdit (3) equals Runtime (1) OR EditMode (2) bitwise.
 */
namespace CinemaDirector
{
    public enum PlaybackMode
    {
        Disabled = 0,
        Runtime = 1,
        EditMode = 2,
        RuntimeAndEdit = 3
    }
}
