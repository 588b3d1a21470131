/*
 * Assembly-internal contract: separate editor and runtime revert modes, plus CacheState returning
 * RevertInfo records.
 */
namespace CinemaDirector.Helpers
{
    internal interface IRevertable
    {
        RevertMode EditorRevertMode { get; set; }

        RevertMode RuntimeRevertMode { get; set; }

        RevertInfo[] CacheState();
    }
}
