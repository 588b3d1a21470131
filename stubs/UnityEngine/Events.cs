// Stand-in for Unity's UnityEngine.Events: a parameterless event that keeps its listeners (nothing here raises it).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
    }
}
