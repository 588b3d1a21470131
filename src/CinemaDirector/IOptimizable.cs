/*
 * Assembly-internal contract pairing a settable CanOptimize flag with an Optimize method.
 */
namespace CinemaDirector
{
    internal interface IOptimizable
    {
        bool CanOptimize { get; set; }

        void Optimize();
    }
}
