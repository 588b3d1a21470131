/*
 * Kinds of timeline item, numbered 0 to 8; ComponentItem comes after TransformItem rather than in
 * alphabetical order.
 */
namespace CinemaDirector
{
    public enum CutsceneItemGenre
    {
        ActorItem = 0,
        AudioClipItem = 1,
        CameraShot = 2,
        CurveClipItem = 3,
        GlobalItem = 4,
        MecanimItem = 5,
        MultiActorCurveClipItem = 6,
        TransformItem = 7,
        ComponentItem = 8
    }
}
