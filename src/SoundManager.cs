/*
 * Plays sounds through AudioSources on this object: each effect or note gets a new source, kept in
 * a list, and Update destroys sources that have stopped. Music uses one static source. Clips load
 * from Resources by path.
 */
using UnityEngine;
using System;
using System.Collections.Generic;//List그릇

public class SoundManager : MonoBehaviour {


	static SoundManager instance;
	public static SoundManager Instance {
		get { return instance; }
	}
	/// <summary>
	/// Static; the one music source, which PlayBGMusic and PlayJukeBox reuse.
	/// </summary>
	static AudioSource audioBGSource;
	
	public float  	m_BgVolume		= 0.7f;
	public float  	m_EffectVolume	= 0.35f;

	
	private List<AudioSource> m_actionSoundList = new List<AudioSource> ();
	
	//-----------------------------------------------------------
	private void  Awake(){
		instance = this;
		audioBGSource = this.gameObject.AddComponent <AudioSource>();		
	}
	//-----------------------------------------------------------
	private void  OnApplicationQuit(){
		instance = null;
	}
	
	//-----------------------------------------------------------
	public void Update(){
		// Iterates backwards so RemoveAt does not shift unvisited entries.
		for(int iVal=m_actionSoundList.Count-1; 0<=iVal; --iVal){
			if(m_actionSoundList[iVal].isPlaying)
				continue;
			
			Destroy(m_actionSoundList[iVal]);
			m_actionSoundList.RemoveAt(iVal);
		}
	}


	public static void PlayEffect(string key) {
		// Does nothing before Awake or for an empty key.
		if (SoundManager.instance == null || string.IsNullOrEmpty(key)) return;
		instance.PlayEffectSound(key, 0.35f);
	}

	public static void PlayAction(string key) {
		if (SoundManager.instance == null || string.IsNullOrEmpty(key)) return;
		instance.PlayActionSound(key);
	}
	
	//-----------------------------------------------------------
	public void PlayActionSound(string key){
		if(key == null || key == String.Empty)	return;
		AudioClip clip = (AudioClip)Resources.Load(string.Format("Sound/Note/{0}", key), typeof(AudioClip));
		AudioSource source = this.gameObject.AddComponent <AudioSource>();
		source.volume = m_EffectVolume;

		// spatialBlend 0 makes the sound 2D, and ignoreListenerVolume keeps it independent of the
		// AudioListener's volume.
		source.spatialBlend = 0;		
		
		source.ignoreListenerVolume = true;
		source.Stop();
		source.clip = clip;
		source.loop = false;
		source.playOnAwake = false;

		m_actionSoundList.Add(source);
		// PlayOneShot leaves isPlaying true until the clip ends, after which Update removes the
		// source.
		source.PlayOneShot(source.clip);

	}
	//-----------------------------------------------------------
	public void PlayEffectSound(string key, float volume = 0.35f, bool bLoop = false){
		if(key == null || key == String.Empty)	return;
		AudioClip clip = (AudioClip)Resources.Load(string.Format("Sound/Effect/{0}", key), typeof(AudioClip));
		AudioSource source = this.gameObject.AddComponent <AudioSource>();
		source.volume = m_EffectVolume;
		source.spatialBlend = 0;
		
		source.ignoreListenerVolume = true;
		source.Stop();
		source.clip = clip;
		// Played with Play, so a looping source keeps playing; others are removed once done.
		source.loop = bLoop;
		source.playOnAwake = false;

		m_actionSoundList.Add(source);
		source.Play();
	}
	//-----------------------------------------------------------
	public void	PlayBGMusic(){
		AudioClip clip = (AudioClip)Resources.Load("Sound/bgm0", typeof(AudioClip));
		// Reuses the one music source, so a second call replaces the music instead of adding to it.
		if (audioBGSource == null) audioBGSource = this.gameObject.AddComponent <AudioSource>();
		audioBGSource.volume = m_BgVolume;
		audioBGSource.spatialBlend = 0;
		
		audioBGSource.ignoreListenerVolume = true;
		audioBGSource.Stop();
		audioBGSource.clip = clip;
		audioBGSource.loop = true;
		audioBGSource.playOnAwake = true;
		audioBGSource.Play();
	}

	/// <summary>
	/// Returns when the background music option is off; the clip path comes from the BGM table row
	/// for the current BG_MUSIC.
	/// </summary>
	public void PlayJukeBox( )
	{
		if (GameScene.Instance.m_Option.IsBgOn == false) return;
		if( audioBGSource != null)
		{
			AudioClip clip = Resources.Load<AudioClip>(Table.Data_BGM[GameScene.Instance.BG_MUSIC].FileName);
			audioBGSource.enabled = true;
			audioBGSource.volume = m_BgVolume;
			audioBGSource.spatialBlend = 0;
			
			audioBGSource.ignoreListenerVolume = true;
			audioBGSource.Stop();
			audioBGSource.clip = clip;
			audioBGSource.loop = true;
			audioBGSource.playOnAwake = true;
			audioBGSource.Play();
		}
	}

	/// <summary>
	/// Pause and UnPause keep the playback position.
	/// </summary>
	public void PlayBgPause() 
	{
		audioBGSource.Pause();
	}

	public void PlayBgResume() 
	{
		audioBGSource.UnPause();
	}

}
