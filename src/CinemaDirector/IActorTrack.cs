/*
 * Contract for a track bound to one actor, exposed as a read-only Transform.
 */
using UnityEngine;

namespace CinemaDirector
{
    public interface IActorTrack
    {
        Transform Actor { get; }
    }
}
