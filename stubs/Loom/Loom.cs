// Stand-in for the Loom threading helper: RunAsync runs work on a background thread; QueueOnMainThread runs it on the next frame.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
	static readonly List<Action> queued = new List<Action>();

	static Loom() { Engine.Ticked += RunQueued; }

	public static Thread RunAsync(Action a)
	{
		Thread t = new Thread(() => a()) { IsBackground = true };
		t.Start();
		return t;
	}

	public static void QueueOnMainThread(Action action)
	{
		lock (queued) queued.Add(action);
	}

	static void RunQueued()
	{
		Action[] now;
		lock (queued) { now = queued.ToArray(); queued.Clear(); }
		foreach (Action a in now) a();
	}
}
