using UnityEngine;

// The level's background music: the AudioSource on this object, at the music volume. musicManager stops it for
// boss music and plays it again after.
public class MusicManager : MonoBehaviour
{
	public static MusicManager self;

	void Awake()
	{
		self = this;
	}

	void OnEnable()
	{
		GameRecordUtil.MusicEvent += OnMusicChange;
		GetComponent<AudioSource>().volume = GameRecordUtil.MusicVolumn;
	}

	void OnMusicChange(float volume)
	{
		GetComponent<AudioSource>().volume = volume;
	}

	void OnDisable()
	{
		GameRecordUtil.MusicEvent -= OnMusicChange;
	}
}
