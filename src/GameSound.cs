/*
 * Loads and plays the game's sounds as a singleton: LoadAudio builds one persistent AudioSource
 * per enum value by cloning a template prefab and attaching the clip whose resource name matches
 * the enum name. Effects play as one-shots and can be faded out over later frames by Update, while
 * background tracks loop through the SoundManager library and are created on demand if their slot
 * is still empty. Both play methods do nothing while the m_bSoundOn flag is off.
 */
using UnityEngine;
using System.Collections.Generic;
using DigitalRuby.SoundManagerNamespace;

public class GameSound : Singleton<GameSound> {
	public enum BG_SOUND_TYPE
	{
		MainBG,
		WaitRoomBG,
        GalleryBG,
		MAX
	}
	
	public enum EFFECT_SOUND_TYPE
	{
		BtnClick,
		Shout1,
		Shout2,
		Shout3,
		MoveFloor1,
		MoveFloor2,
		Win,
		WinNormal,
		PointScore,
		Swing,
		Cheer1,
		Cheer2,
		HitRacket1,
		HitRacket2,
		HitTable_S1,
		HitTable_S2,
		HitTable,
		HitTable_B,
		MAX
	}

	private bool isLoad = false;
	/// <summary>
	/// Arrays are sized by MAX so each enum value's integer doubles as its slot index; a new member
	/// placed before MAX needs a clip under Sound/ with the same name.
	/// </summary>
	public AudioSource[] EffectAudioSources = new AudioSource[(int)EFFECT_SOUND_TYPE.MAX] ;
	public AudioSource[] BgAudioSources = new AudioSource[(int)BG_SOUND_TYPE.MAX];

	static public GameSound Instance
	{
		get
		{
			return (GameSound)mInstance;
		}
		
		set
		{
			mInstance = value;
		}
	}
	// Use this for initialization
	void Start () {
	}

	public void LoadAudio()
	{
		if(isLoad) return;

		GameObject source = (GameObject)Resources.Load("Sound/AudioClipSemple");
		
		for(int i = 0; i < (int)EFFECT_SOUND_TYPE.MAX; ++i)
		{
			string name = ((EFFECT_SOUND_TYPE)i).ToString();
			// For example, HitRacket1 loads the clip at Sound/HitRacket1.
			AudioClip clip = (AudioClip)Resources.Load("Sound/" + name);

			GameObject eft = (GameObject)Instantiate(source);
			eft.GetComponent<AudioSource>().clip = clip;
			EffectAudioSources[i] = eft.GetComponent<AudioSource>();
			DontDestroyOnLoad(EffectAudioSources[i]);
		}
		
		for(int i = 0; i < (int)BG_SOUND_TYPE.MAX; ++i)
		{
			string name = ((BG_SOUND_TYPE)i).ToString();
			AudioClip clip = (AudioClip)Resources.Load("Sound/" + name);

			GameObject eft = (GameObject)Instantiate(source);
			eft.GetComponent<AudioSource>().clip = clip;
			BgAudioSources[i] = eft.GetComponent<AudioSource>();
			DontDestroyOnLoad(BgAudioSources[i]); 
		}

		isLoad= true;
	}
	public void PlayEffectSound(EFFECT_SOUND_TYPE type)
	{
		if(!TELRINIA.BaseSingleton<_KW_.Mng_Data>.instance.m_bSoundOn) return;

		EffectAudioSources[(int)type].PlayOneShotSoundManaged(EffectAudioSources[(int)type].clip);
		// Volume is reset to full so a source faded by PlayEffectSoundExitVolum plays at full
		// level again.
		EffectAudioSources[(int)type].volume = 1f;
	}

	List<AudioSource> volumExitList = new List<AudioSource>();
	public void PlayEffectSoundExitVolum(EFFECT_SOUND_TYPE type)
	{
		volumExitList.Add(EffectAudioSources[(int)type]);
	}
	// Update is called once per frame
	void Update () {
		// Each frame lowers every listed source's volume by deltaTime, so a full-volume sound
		// fades to silence in about one second, and drops the source once it stops or reaches
		// zero; a source listed twice fades twice as fast.
		for(int i = 0; i < volumExitList.Count;++i)
		{
			if(!volumExitList[i].isPlaying || volumExitList[i].volume == 0)
			{
				volumExitList.Remove(volumExitList[i]);
			}
			else
			{
				volumExitList[i].volume -= Time.deltaTime;
			}
		}
	}

	public void PlayBgSound(BG_SOUND_TYPE type)
	{
		if(!TELRINIA.BaseSingleton<_KW_.Mng_Data>.instance.m_bSoundOn) return;


		if(BgAudioSources[ (int)type] == null)
		{
			GameObject source = (GameObject)Resources.Load("Sound/AudioClipSemple");
			int nameindex = (int)type;
			string name = type.ToString();
			AudioClip clip = (AudioClip)Resources.Load("Sound/" + name);
			
			GameObject eft = (GameObject)Instantiate(source);
			eft.GetComponent<AudioSource>().clip = clip;
			BgAudioSources[nameindex] = eft.GetComponent<AudioSource>();
			DontDestroyOnLoad(BgAudioSources[nameindex]); 
		}
	

		BgAudioSources[ (int)type].PlayLoopingMusicManaged(1.0f, 1.0f, true);
	}

	public void StopBgSound()
	{
		SoundManager.StopAllLoopingSounds();
	}
}
