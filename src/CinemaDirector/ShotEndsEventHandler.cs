/*
 * Shot-end event signature: the same sender and ShotEventArgs shape as shot-start.
 */
namespace CinemaDirector
{
    public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);
}
