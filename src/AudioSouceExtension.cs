/*
 * Plays a clip once, cutting off any sound already playing; a null clip only stops it.
 */
using UnityEngine;

public static class AudioSouceExtension
{
	public static void PlayEffect (this AudioSource audio, AudioClip clip)
	{
		if (audio.isPlaying) {
			audio.Stop ();
		}
		audio.loop = false;
		if (clip != null) {
			audio.clip = clip;
			audio.Play ();
		}
	}
}
