/*
 * Plays menu and boss audio through the first two AudioSources on this object: the first loops
 * background music and the second plays one-shot effects; both stay null when there are fewer than
 * two sources. The boss warning stops MusicManager.self's source, plays the warning and starts
 * boss music 3 seconds later; OnStopBossBG stops it and resumes MusicManager.self's source.
 */
using UnityEngine;

public class musicManager : MonoBehaviour {

	public static musicManager self;

	public AudioClip[] RolesChose;

	public AudioClip Btnclick;

	public AudioClip bossWarning;

	public AudioClip bossBG;

	AudioSource BG,EFF;
	public void Awake(){
		self = this;

		//音乐
		AudioSource[] audios = GetComponents<AudioSource>();
		if(audios.Length >= 2)
		{
			BG = audios[0];
			BG.loop = true;
			EFF = audios[1];
			EFF.loop = false;
		}
	}
	
	//播放「谁的背景音乐」
	void play(AudioSource _audio , AudioClip _clip)
	{
		if(GameRecordUtil.MusicVolumn <= 0)
			return;
		// A clip that is already playing is left alone so it does not restart.
		if(_clip == _audio.clip && _audio.isPlaying)
			return;
		_audio.clip = _clip;
		_audio.Play();
	}

	public void onClickBtn(){ //播放音效，这个函数只能给按钮用

		if(GameRecordUtil.MusicVolumn <= 0)
			return;
		EFF.PlayOneShot(Btnclick);
	}
	
	public void onChoseRole(){
		if(GameRecordUtil.MusicVolumn <= 0)
			return;
	}

	public void OnBossWarnig(){
		if(MusicManager.self)MusicManager.self.GetComponent<AudioSource>().Stop();
		EFF.PlayOneShot(bossWarning);
		// Invoke finds the method by name, so renaming OnPlayBossBG stops the boss music from
		// starting.
		Invoke("OnPlayBossBG", 3f);
	}

	public void onPlayBG_RoleSelect(){
		if(MusicManager.self)MusicManager.self.GetComponent<AudioSource>().Stop();
	}

	public void OnPlayBossBG(){
		play (BG , bossBG);
	}

	public void OnStopBossBG(){
		if(BG.GetComponent<AudioSource>()!=null)
		BG.GetComponent<AudioSource>().Stop();
		if(MusicManager.self)MusicManager.self.GetComponent<AudioSource>().Play();
	}
	
	public static void stopBG(){
		if(self)self.BG.Stop();
	}
}
