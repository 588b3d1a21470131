/*
 * Contract for a track bound to several actors, exposed as a Transform list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
    public interface IMultiActorTrack
    {
        List<Transform> Actors { get; }
    }
}
