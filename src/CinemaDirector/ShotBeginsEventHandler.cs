/*
 * Shot-start event signature: sender object plus ShotEventArgs carrying the shot details.
 */
namespace CinemaDirector
{
    public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);
}
