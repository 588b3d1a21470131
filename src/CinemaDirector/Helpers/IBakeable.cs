/*
 * Assembly-internal contract with a single Bake method taking no arguments, returning nothing.
 */
namespace CinemaDirector.Helpers
{
    internal interface IBakeable
    {
        void Bake();
    }
}
