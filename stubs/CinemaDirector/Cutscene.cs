// Stand-in for Cinema Director's Cutscene: nothing is shown; Play runs the cutscene for its duration on the frame loop, then raises CutsceneFinished.
using System;
using UnityEngine;

namespace CinemaDirector
{
	public class CutsceneEventArgs : EventArgs { }

	public class ShotEventArgs : EventArgs { }

	public class RevertInfo { }

	public class Cutscene : MonoBehaviour
	{
		public float duration = 3f;
		public event CutsceneHandler CutsceneFinished;
		bool playing;
		float runningTime;

		public void Play()
		{
			playing = true;
			runningTime = 0f;
		}

		void Update()
		{
			if (!playing) return;
			runningTime += Time.deltaTime;
			if (runningTime < duration) return;
			playing = false;
			if (CutsceneFinished != null) CutsceneFinished(this, new CutsceneEventArgs());
		}
	}
}
