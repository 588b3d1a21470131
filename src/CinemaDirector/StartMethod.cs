/*
 * How a cutscene starts: on Start (0), by trigger (1), or never (2).
 */
namespace CinemaDirector
{
    public enum StartMethod
    {
        OnStart = 0,
        OnTrigger = 1,
        None = 2
    }
}
