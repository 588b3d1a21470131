/*
 * Event signature for cutscene notifications: sender object plus CutsceneEventArgs payload.
 */
namespace CinemaDirector
{
    public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);
}
