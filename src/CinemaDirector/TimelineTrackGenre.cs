/*
 * Kinds of timeline track, numbered 0 to 4 explicitly from GlobalTrack.
 */
namespace CinemaDirector
{
    public enum TimelineTrackGenre
    {
        GlobalTrack = 0,
        ActorTrack = 1,
        MultiActorTrack = 2,
        CharacterTrack = 3,
        ShotTrack = 4
    }
}
