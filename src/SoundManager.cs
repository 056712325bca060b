/*
 * Plays, stops and schedules game audio by keeping a fixed pool of AudioSource slots per
 * configured channel and lending slots to requests. Static wrappers check IsSoundLoaded and then
 * forward to the lazily created single instance. Get2DSoundHolder runs Init on first use, and Init
 * builds the slot lists from SoundConfig, so most play paths call it before reading
 * m_soundProperty. When a channel is full, the pickers take a slot by comparing the priority of
 * the new sound with the priority of the sound already in it. A polled Update restarts the city
 * ambient loop and the background music after a per-scene pause, and coroutines handle delayed
 * starts and volume fades.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SoundManager
{
    /// <summary>
    /// Selects which background track UpdateCityAndMapBGM restarts and how long it waits before
    /// doing so.
    /// </summary>
    public enum BGMSceneState
    {
        Normal, Level, ZVZBattle
    }
    public const bool k_LoadSoundConfig = true;
    public const float k_fadeInTime = 1f;
    public const float k_fadeOutTime = 1f;
	private const bool k_All2DSound = false;

    public  static bool m_isSoundConfigLoaded = false;
    /// <summary>
    /// Slot-list index of the ambient loop's channel; Init copies it from the channel configured
    /// for "sfx_amb_base".
    /// </summary>
    public int k_cityAndMapEnvChannel;

    private static SoundManager _instance = null;

    private PetSound m_petSoundSources = null;
    private static GameObject AudioPlayer;

    /// <summary>
    /// Parent object for the 2D AudioSources. While it is unset, Get2DSoundHolder returns null and
    /// never runs Init.
    /// </summary>
    public GameObject m_2dsoundHolder = null;
    /// <summary>
    /// Sound settings keyed by base name (the text before the first '.'). This starts empty and
    /// Init replaces it with SoundConfig's table, so lookups made before Init always miss.
    /// </summary>
    private Dictionary<string, SoundProperty> m_soundProperty = new Dictionary<string, SoundProperty>();
    /// <summary>
    /// One slot list per SoundConfig channel, using the same index. 2D channels hold muted
    /// AudioSources created in Init. 3D channels start as null placeholders that Get3DPlayer fills
    /// with instantiated prefabs.
    /// </summary>
    private ArrayList[] m_allChannel = null;
    private ArrayList[] m_soundCache = null;
    /// <summary>
    /// Loaded clips keyed by base name. CreateAudioClip adds only clips that loaded successfully,
    /// so a name that failed is fetched again on every later request.
    /// </summary>
    public Dictionary<string, Object> m_cacheSound = new Dictionary<string, Object>();
    public Dictionary<string, string> m_soundInfo = new Dictionary<string, string>();

    private bool m_init = false;
    public int k_BGMChannel;
    public static bool m_enable_sfx = true;
    private static bool m_enableCityAndMapEnvChannel = true;
    private static bool m_enable_bgm = true;
    /// <summary>
    /// Countdown in seconds before the next background track. A value of -1 means no countdown is
    /// running, so UpdateCityAndMapBGM loads a fresh wait time the next time the channel is idle.
    /// </summary>
    private static float m_pauseTime = -1f;
    /// <summary>
    /// Stays true until UpdateCityAndMapBGM sees a busy BGM channel or an unfinished tutorial.
    /// While true, the Normal state starts music without waiting.
    /// </summary>
    public static bool m_isfirst = true;

    /// <summary>
    /// Pause lengths in seconds for the Level, ZVZBattle and Normal scene states, used when a
    /// countdown starts.
    /// </summary>
    private float m_levelPauseTime = 5f;
    private float m_ZVZBattlePauseTime = 5f;
    private float m_NomalPauseTime = 10f;
    private BGMSceneState bgmSceneState;
    private static bool m_enableLevelBGM = false;

    /// <summary>
    /// Creates the instance on the first call and returns it afterwards. The slot pools are not
    /// built here; Get2DSoundHolder builds them later through Init.
    /// </summary>
    public static SoundManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new SoundManager();
        }
        return _instance;
    }

    /// <summary>
    /// Sound counts as loaded only when the config flag is set and at least one of the two
    /// sound-cache flags is true. FreeCacheSound clears all three flags, and after that every
    /// static wrapper does nothing.
    /// </summary>
    public static bool IsSoundLoaded()
    {
        if (m_isSoundConfigLoaded)
        {
            if (Database.Instance.isSoundCached || BundleConfigManager.Instance.isSoundCached)
            {
                return true;
            }
        }

        return false;
    }
    
    public Dictionary<string, Object> GetCachedSound()
    {
        return m_cacheSound;
    }

    /// <summary>
    /// Returns null for a position outside the camera view, but only when sound is loaded.
    /// Otherwise it forwards to the overload without a position, which checks loading again.
    /// </summary>
    public static AudioSource PlayRandom2DSound(string fileName, bool loop,int randomCount,Vector3 SoundPos)
    {
        if (IsSoundLoaded() && !MainCameraController.Instance.GetInCameraView(SoundPos))
        {
            return null;
        }

        return PlayRandom2DSound(fileName, loop, randomCount);
    }

    public static AudioSource PlayBattle2DSound(string fileName, bool loop, Vector3 SoundPos)
    {
        // The sound plays only when it is loaded, the position is in view and the name is
        // non-empty. forcePlay is false, so the InCheckPlayScene gate in MPlay2DSound still
        // applies.
        if (IsSoundLoaded() && MainCameraController.Instance.GetInCameraView(SoundPos) && fileName != string.Empty)
        {
            return getInstance().MPlay2DSound(fileName, loop, false);
        }
        return null;
    }

    public static  AudioSource PlayRandom2DSound(string fileName, bool loop, int randomCount)
    {
        if (IsSoundLoaded())
        {
            return getInstance().MPlayRandom2DSound(fileName, loop, randomCount);
        }
        return null;
    }

    public static void PlayMainShip2DSound(MarchPos pos, string fileName, bool loop, float delay)
    {
        if (IsSoundLoaded())
        {
            // The delay runs as a coroutine on the shared coroutine host, because this class is
            // not a MonoBehaviour and cannot start coroutines itself.
            CoroutineMgr.GetInstance().delegateScript.StartCoroutine(getInstance().PlayMainShip2DSoundDelay(pos, fileName, loop, delay));
        }
    }

    private IEnumerator PlayMainShip2DSoundDelay(MarchPos pos, string Name, bool loop, float time)
    {
        yield return new WaitForSeconds(time);
        // After the wait, the sound plays only if pos still lists it as playing. A sound removed
        // from m_playingSound during the delay never starts.
        if (pos != null && pos.m_playingSound.Contains(Name))
        {
            Play2DSound(Name,loop,false);
        }
    }

    public void StopAllMainShip2DSound(List<string> fileNames)
    {
        // Before Init, the slot lists do not exist, so there is nothing to stop.
        if (m_init != true)
        {
            return;
        }
        foreach (string name in fileNames)
        {
            StopSound(name);
        }
    }

    public static void StopAll()
    {
        if (IsSoundLoaded())
        {
            getInstance().MStopAll();
        }
    }

    public static void Play2DSound(string filenName, bool loop,bool forcePlay =false, float soundVolume = 1f)
    {
        if (IsSoundLoaded())
        {
            getInstance().MPlay2DSound(filenName, loop,forcePlay, soundVolume);
        }
    }

    public static void FTECheckSound(string name)
    {
        if (IsSoundLoaded())
        {
            getInstance().MFTECheckSound(name);
        }
    }

    /// <summary>
    /// Starts a sound only if no playing source in its channel carries the same name, so repeated
    /// calls do not stack copies. The loop flag comes from the sound's config entry.
    /// </summary>
    public void MFTECheckSound(string name)
    {
        bool isExist = false;
        // If the name has no config entry, sp is the default value that GetSoundConfig returns,
        // and the channel index read from it selects which list is scanned.
        SoundProperty sp = GetSoundConfig(name);
        int channelIndex = sp.channel;
        for (int j = 0; j < m_allChannel[channelIndex].Count; j++)
        {
            AudioSource player = m_allChannel[channelIndex][j] as AudioSource;
            if (player != null && player.isPlaying && player.name.Equals(name))
            {
                isExist = true;
                break;
            }
        }
        if (!isExist)
        {
            MPlay2DSound(name, sp.isLoop);
        }
    }

    public static void StopSound(string fileName)
    {
        if (IsSoundLoaded())
        {
            getInstance().MStopSound(fileName);
        }
    }

    //-----------------------------------------------------------------------------------------------------------

    public static void Update()
    {
        if (IsSoundLoaded())
        {
            // Calls the instance Update with a fixed argument of 100. The BGM countdown uses
            // Time.deltaTime instead of this argument.
            getInstance().Update(100);
        }
    }

    public static void SetEnableSFX(bool b)
    {
        if (b)
        {
            // The flag is set before PlayCityAndMapEnv runs, because that method returns early
            // while SFX is disabled.
            m_enable_sfx = true;
            if (IsSoundLoaded())
            {
                getInstance().PlayCityAndMapEnv();
            }
            WorldMapMgr.getInstance().PlayAllTroopsSound();
        }
        else
        {
            // The ambient channel is stopped before the flag is cleared, because StopCityAndMapEnv
            // does nothing once SFX is already disabled.
            if (IsSoundLoaded())
            {
                getInstance().StopCityAndMapEnv();
            }
            m_enable_sfx = false;
            WorldMapMgr.getInstance().StopAllTroopsSound();
            Singleton<PetManager>.getInstance().StopAllSound();
            WeatherMgr.getInstance().StopAllSound();
        }
    }

    /// <summary>
    /// BGM entries follow the BGM switch and every other entry follows the SFX switch.
    /// </summary>
    public bool IsSwitchOn(SoundProperty sp)
    {
        if (sp.isBGM)
        {
            if (m_enable_bgm)
            {
                return true;
            }
        }
        else
        {
            if (m_enable_sfx)
            {
                return true;
            }
        }
        return false;
    }

    private void Init()
    {
        // Init needs the loaded config. If it is missing, m_init stays false and the next
        // Get2DSoundHolder call tries again.
        if(!SoundManager.m_isSoundConfigLoaded)
        {
            Debug.LogError("Sound config not loaded yet!!!");
            m_init = false;
            return;
        }
        m_soundProperty = SoundConfig.getInstance().k_Sounds;
        // The indexer throws KeyNotFoundException if either reference sound is missing from the
        // config, and then m_init is never set.
        k_BGMChannel = m_soundProperty["Maintheme_BGM1"].channel;
        k_cityAndMapEnvChannel = m_soundProperty["sfx_amb_base"].channel;
        m_allChannel = new ArrayList[SoundConfig.getInstance().k_Channels.Length];

        for (int i = 0; i < m_allChannel.Length; i++)
        {
            m_allChannel[i] = new ArrayList();
            // 3D slots are only reserved here, as nulls, because Get3DPlayer creates a fresh
            // object for each play.
            if (SoundConfig.getInstance().k_Channels[i].is3D)
            {
                for (int j = 0; j < SoundConfig.getInstance().k_Channels[i].count; j++)
                {
                    m_allChannel[i].Add(null);
                }
            }
            else
            {
                for (int j = 0; j < SoundConfig.getInstance().k_Channels[i].count; j++)
                {
                    // Each 2D source is named "AudioPlayer_<channel>_<slot>"; for example, channel
                    // 2, slot 0 gives "AudioPlayer_2_0".
                    GameObject go = new GameObject("AudioPlayer_" + i + "_" + j);
                    go.transform.parent = m_2dsoundHolder.transform;
                    AudioSource source = go.AddComponent<AudioSource>();
                    // Sources start muted. MPlay2DSound unmutes a source each time it assigns a
                    // clip to it.
                    source.mute = true;
                    m_allChannel[i].Add(source);
                }
            }
        }
        m_init = true;
    }

    public void PlayCityAndMapEnv()
    {
        // Nothing starts while SFX is off or while the weather has its rain sound playing. In both
        // cases the ambient flag is left as it was.
        if (!m_enable_sfx ||
            (WeatherMgr.RainControl != null && WeatherMgr.RainControl.m_hasPlayRainSound))
        {
            return;
        }
        // The flag is set before the scene check, so UpdateCityAndMapEnv can start the loop later
        // once the city scene is entered.
        m_enableCityAndMapEnvChannel = true;
        if (!InCheckPlayScene())
        {
            return;
        }

        string name = "sfx_amb_base";
        SoundProperty sp = GetSoundConfig(name);
        AudioSource audioSource = MPlay2DSound(name, sp.isLoop);
    }

    public void StopCityAndMapEnv()
    {
        if (!m_enable_sfx)
        {
            return;
        }
        // Clearing the flag stops UpdateCityAndMapEnv from restarting the ambient loop on its next
        // poll.
        m_enableCityAndMapEnvChannel = false;
        StopChannel(k_cityAndMapEnvChannel);
    }

    public void Update(int dt)
    {
        // Background music is checked first and ambient second, on every poll.
        UpdateCityAndMapBGM();
        UpdateCityAndMapEnv();
    }

    public bool InCheckPlayScene()
    {
        // Play requests are accepted only after the Lua side reports that the city has been
        // entered, unless a caller forces play.
        return GlobalSetting.m_isLuaEnterCity;
    }

    public void UpdateCityAndMapEnv()
    {
        if (!m_enable_sfx)
        {
            return;
        }
        if (m_enableCityAndMapEnvChannel && InCheckPlayScene())
        {
            // allFree becomes false as soon as any source in the ambient channel is playing. Only
            // an entirely silent channel leads to a restart.
            bool allFree = true;

            // Calling Get2DSoundHolder also runs Init if it has not run yet, so the slot lists
            // exist before they are scanned.
            GameObject SoundHolder = Get2DSoundHolder();
            if (SoundHolder== null)
            {
                Debug.LogError("GameObject named 2DSoundSourceGrp not found");
                return;
            }
			if(m_allChannel!=null && m_allChannel[k_cityAndMapEnvChannel]!=null)
			{
	            for (int j = 0; j < m_allChannel[k_cityAndMapEnvChannel].Count; j++)
	            {
	                AudioSource player = m_allChannel[k_cityAndMapEnvChannel][j] as AudioSource;
	                if (player != null && player.isPlaying)
	                {
	                    allFree = false;
	                    break;
	                }
	            }
			}
			else
			{
				if(m_allChannel==null)
				{
					Debug.LogError("not exist audio m_allChannel");
				}
				else
				{
					Debug.LogError("not exist audio m_allChannel: "+k_cityAndMapEnvChannel);
				}
				return;
			}
            bool bFTENPTutorialIsDone = false;
            // The tutorial state is read from a Lua function. If that function is not registered,
            // the tutorial counts as not done and the ambient loop is not restarted.
            LuaFTENPTutorialIsDone peopleFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaFTENPTutorialIsDone>(LuaMessageID.FTENPTutorialIsDone);
            if (peopleFunction != null)
            {
                bFTENPTutorialIsDone = peopleFunction();
            }
            if (allFree)
            {
                if (bFTENPTutorialIsDone)
                {
                    PlayCityAndMapEnv();
                }
            }
        }
    }

    /// <summary>
    /// Strips the extension by keeping the text before the first '.', so "sfx_click.wav" is looked
    /// up as "sfx_click". On a miss it logs and returns the default value that TryGetValue leaves
    /// in sp.
    /// </summary>
    public SoundProperty GetSoundConfig(string fileName)
    {
        string[] split = fileName.Split(".".ToCharArray());
        string name = split[0];
        SoundProperty sp;
        if (!m_soundProperty.TryGetValue(name, out sp))
        {
            Debug.LogError(string.Format("SoundProperty named <{0}> not found.", name));
            return sp;
        }
        return sp;
    }

    /// <summary>
    /// Stops only the first source whose clip has this base name and clears its clip, so
    /// Get2DPlayer sees that slot as free straight away.
    /// </summary>
    public void MStopSound(string fileName)
    {
        string[] split = fileName.Split(".".ToCharArray());
        string name = split[0];
        SoundProperty sp;
        if (!m_soundProperty.TryGetValue(name, out sp))
        {
            Debug.LogError(string.Format("SoundProperty named <{0}> not found.", name));
            return;
        }
        for (int i = 0; i < m_allChannel[sp.channel].Count; i++)
        {
            AudioSource player = m_allChannel[sp.channel][i] as AudioSource;
            if (null != player && null != player.clip && player.clip.name == name)
            {
                player.Stop();
                player.clip = null;
                break;
            }
        }
    }

    /// <summary>
    /// Stops every source in the channel and leaves each clip assigned. Get2DPlayer treats stopped
    /// sources as free anyway.
    /// </summary>
    public void StopChannel(int channel)
    {
        if (m_allChannel == null)
        {
            return;
        }
        for (int i = 0; i < m_allChannel[channel].Count; i++)
        {
            AudioSource player = m_allChannel[channel][i] as AudioSource;
            if (player != null)
            {
                player.Stop();
            }
        }
    }

    public void MStopAll()
    {
        if (m_allChannel == null)
        {
            return;
        }
        for (int channel = 0; channel < m_allChannel.Length; channel++)
        {
            StopChannel(channel);
        }
    }

    public void MStopAllSFX()
    {
    }

    public GameObject Get2DSoundHolder()
    {
        // A missing holder returns null before Init, so Init can always parent new sources under
        // it.
        if (m_2dsoundHolder == null)
            return null;
        if (!m_init)
        {
            Init();
        }
        return m_2dsoundHolder;
    }

    /// <summary>
    /// Finds the ChannelInfo for a sound's configured channel. On an unknown name, a missing
    /// channel table or an index outside 0..Length-1, it returns false and outputs a default
    /// ChannelInfo.
    /// </summary>
    private bool GetChannel(string name, out SoundConfig.ChannelInfo chanelInfo)
    {
        chanelInfo = new SoundConfig.ChannelInfo();
        SoundProperty sp;
        if (!m_soundProperty.TryGetValue(name, out sp))
        {
            return false;
        }
        SoundConfig.ChannelInfo[] channels = SoundConfig.getInstance().k_Channels;
        if (channels == null)
        {
            return false;
        }
        int channelCount = channels.Length;
        if (sp.channel < 0 || sp.channel >= channelCount)
        {
            return false;
        }
        chanelInfo = channels[sp.channel];
        return true;
    }

    /// <summary>
    /// First pass: takes the first slot that has no clip or is not playing. If a slot is already
    /// playing this same clip, it reuses that slot on a single-play channel and skips it on a
    /// multi-play channel.
    /// </summary>
    private AudioSource Get2DPlayer(string name)
    {
        SoundProperty sp = m_soundProperty[name];
        int channelCount = SoundConfig.getInstance().k_Channels[sp.channel].count;
        bool channelIsMul = SoundConfig.getInstance().k_Channels[sp.channel].isMul;
        AudioSource soundPlayer = null;
        for (int i = 0; i < m_allChannel[sp.channel].Count; i++)
        {
            AudioSource player = m_allChannel[sp.channel][i] as AudioSource;
            if (player.clip == null)
            {
                soundPlayer = player;
                break;
            }
            else
            {
                string nowName = player.clip.name;
                if (!player.isPlaying)
                {
                    soundPlayer = player;
                    break;
                }
                if (nowName == name)
                {
                    if (channelIsMul)
                    {
                        continue;
                    }
                    soundPlayer = player;
                    break;
                }
            }
        }
        if (soundPlayer != null)
        {
            return soundPlayer;
        }

        // This pass runs only when every slot holds a playing clip. It takes the first slot whose
        // current clip has a priority at or below the new sound's. For example, a new sound with
        // priority 5 over slots holding 7 and 3 takes the slot holding 3, and null means nothing
        // could be displaced.
        for (int i = 0; i < m_allChannel[sp.channel].Count; i++)
        {
            AudioSource player = m_allChannel[sp.channel][i] as AudioSource;
            string nowName = player.clip.name;
            int priority = m_soundProperty[nowName].priority;
            if (sp.priority >= priority)
            {
                soundPlayer = player;
                break;
            }
        }
        return soundPlayer;
    }

    /// <summary>
    /// A null slot gets a newly instantiated prefab. A stopped slot has its old object destroyed
    /// and replaced. Each new object is named after its channel and slot, as in the 2D pool.
    /// </summary>
    private AudioSource Get3DPlayer(string name)
    {
        SoundProperty sp = m_soundProperty[name];
        int channelCount = SoundConfig.getInstance().k_Channels[sp.channel].count;
        AudioSource soundPlayer = null;
        for (int i = 0; i < m_allChannel[sp.channel].Count; i++)
        {
            AudioSource player = m_allChannel[sp.channel][i] as AudioSource;
            if (player == null)
            {
                soundPlayer = Create3DAudioSource(name);
                soundPlayer.name = "AudioPlayer_" + sp.channel + "_" + i;
                m_allChannel[sp.channel][i] = soundPlayer;
                break;
            }
            else
            {
                if (!player.isPlaying)
                {
                    StopPlayer(player);
                    soundPlayer = Create3DAudioSource(name);
                    soundPlayer.name = "AudioPlayer_" + sp.channel + "_" + i;
                    m_allChannel[sp.channel][i] = soundPlayer;
                    break;
                }
                continue;
            }
        }
        if (soundPlayer != null)
        {
            return soundPlayer;
        }

        // Every slot is busy at this point. The first slot whose clip priority is at or below the
        // new sound's is destroyed and rebuilt for the new sound.
        for (int i = 0; i < m_allChannel[sp.channel].Count; i++)
        {
            AudioSource player = m_allChannel[sp.channel][i] as AudioSource;
            string nowName = player.clip.name;
            int priority = m_soundProperty[nowName].priority;
            if (sp.priority >= priority)
            {
                StopPlayer(player);
                soundPlayer = Create3DAudioSource(name);
                soundPlayer.name = "AudioPlayer_" + sp.channel + "_" + i;
                m_allChannel[sp.channel][i] = soundPlayer;
                break;
            }
        }
        return soundPlayer;
    }
    
    private string GetSoundBaseName(string name)
    {
        string[] split = name.Split(".".ToCharArray());
        return split[0];
    }

    /// <summary>
    /// Destroys the source's whole GameObject, not just the component, so its slot must be replaced
    /// or treated as gone.
    /// </summary>
    private void StopPlayer(AudioSource source)
    {
        GameObject.DestroyObject(source.gameObject);
    }

    private AudioSource Create3DAudioSource(string name)
    {
        // Loads the prefab "Sounds/SoundObject/Obj_<name>" from Resources. The new object has no
        // parent until Play3DSound attaches it to its target.
        GameObject prefab = Resources.Load("Sounds/SoundObject/Obj_" + name, typeof(GameObject)) as GameObject;
        GameObject soundObject = GameObject.Instantiate(prefab) as GameObject;
        return soundObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Clears the caches and the loaded flags and destroys every source, including the 2D ones
    /// created in Init. With m_init false and the config flag cleared, Init only logs an error
    /// until the config is loaded again.
    /// </summary>
    public void FreeCacheSound()
    {
        m_cacheSound.Clear();
        m_soundInfo.Clear();
        Database.Instance.isSoundCached = false;
        BundleConfigManager.Instance.isSoundCached = false;
        m_isSoundConfigLoaded = false;
        if (m_allChannel != null)
        {
            for (int channel = 0; channel < m_allChannel.Length; channel++)
            {
                for (int i = 0; i < m_allChannel[channel].Count; i++)
                {
                    AudioSource player = m_allChannel[channel][i] as AudioSource;
                    if (player != null)
                    {
                        player.Stop();
                        StopPlayer(player);
                    }
                }
            }
        }
        m_init = false;
    }

    /// <summary>
    /// Checks the cache first and then asks BundleManager. A failed load is logged, reported to Lua
    /// through "WriteToError", and returned as null.
    /// </summary>
    AudioClip CreateAudioClip(string name)
    {
        AudioClip clip = null;
        if (m_cacheSound.ContainsKey(name))
        {
            clip = m_cacheSound[name] as AudioClip;
        }
        else
        {
            clip = BundleManager.Instance.GetSoundObject(name) as AudioClip;
            if (clip)
            {
                m_cacheSound.Add(name, clip);
            }
            else
            {
                Debug.LogError("not exist audio clip:"+name);
                LuaMessageMgr.SendMessage("WriteToError",name+" voice is not exist");
            }
        }
        return clip;
    }

    public AudioSource MPlayRandom2DSound(string fileName, bool loop, int randomCount)
    {
        // With integer arguments, Random.Range excludes its upper bound, so randomCount 3 gives 1,
        // 2 or 3, and the request becomes "<fileName>_1" to "<fileName>_3".
        int random = UnityEngine.Random.Range(1, randomCount+1);//make a random numer
        string strRandom=fileName+"_"+random.ToString();
        return MPlay2DSound(strRandom, loop);
    }

    public AudioSource MPlay2DSound(string fileName, bool loop, bool forcePlay =false, float soundVolume = 1f)
    {
        // Outside the city scene nothing plays unless forcePlay is set.
        if (!InCheckPlayScene()&&!forcePlay)
        {
            return null;
        }

        string[] split = fileName.Split(".".ToCharArray());
        string name = split[0];
        // This runs before the config lookup, because Init is what fills m_soundProperty.
        GameObject SoundHolder = Get2DSoundHolder();

        SoundProperty sp;
        if (!m_soundProperty.TryGetValue(name, out sp))
        {
            Debug.LogError(string.Format("SoundProperty named <{0}> not found.", name));
            return null;
        }
        if (!IsSwitchOn(sp))
        {
            return null;
        }
        SoundConfig.ChannelInfo chanelInfo;
        if(!GetChannel(name,out chanelInfo))
        {
            return null;
        }

        AudioSource player = Get2DPlayer(name);
        if (player == null)
        {
            return null;
        }
        // A single-play channel that is already playing this clip returns null instead of
        // restarting it, because Get2DPlayer hands back the same busy slot.
        if (player.clip != null && player.clip.name == name && player.isPlaying && !chanelInfo.isMul)
        {
            return null;
        }

        AudioClip clip = CreateAudioClip(name);
        if (clip == null)
        {
            return null;
        }
        // The source is re-parented under the holder on every play. For a 2D source this is where
        // Init already placed it.
        player.gameObject.transform.parent = SoundHolder.transform;
        player.clip = clip;
        // The alarm keeps whatever volume ReduceAlertVolume gave it. Every other sound is reset to
        // the requested volume on each play.
        if (!IsSpecialSound(name))
        {
            player.volume = soundVolume;
        }
        player.pitch = 1;
        player.loop = loop;
        player.mute = false;
        player.Play();
        return player;
    }

    /// <summary>
    /// Sends the request through MPlay2DSound with default options, so the sound plays as a
    /// non-positioned 2D sound.
    /// </summary>
    public AudioSource Play3DFakeSound(string fileName, GameObject obj, bool loop)
    {
        return MPlay2DSound(fileName, loop);
    }

    /// <summary>
    /// This does not assign a clip, so the sound is whatever clip the instantiated prefab's
    /// AudioSource already holds. The source is then attached to obj so that it follows it.
    /// </summary>
    public AudioSource Play3DSound(string fileName, GameObject obj, bool loop)
    {
        string[] split = fileName.Split(".".ToCharArray());
        string name = split[0];
        GameObject SoundHolder = Get2DSoundHolder();
        SoundProperty sp;
        if (!m_soundProperty.TryGetValue(name, out sp))
        {
            Debug.LogError(string.Format("SoundProperty named <{0}> not found.", name));
            return null;
        }
        if (!IsSwitchOn(sp))
        {
            return null;
        }
        AudioSource player = Get3DPlayer(name);
        if (player == null)
        {
            return null;
        }
        player.gameObject.transform.parent = obj.transform;
        player.volume = 1;
        player.pitch = 1;
        player.loop = loop;
        player.mute = false;
        player.Play();
        return player;
    }

    /// <summary>
    /// A priority of -1 means the configured priority is used. The first pass takes a null or
    /// stopped entry. When all entries are playing, an entry is displaced only if the requested
    /// priority is strictly higher than its clip's priority; for example, 4 displaces 3 but not 4.
    /// </summary>
    private AudioSource Get3DPlayer2(string name, AudioSource[] audioSource, int priority = -1)
    {
        SoundProperty sp = m_soundProperty[name];
        if (priority == -1)
        {
            priority = sp.priority;
        }
        {
            int channelCount = audioSource.Length;
            AudioSource soundPlayer = null;
            for (int i = 0; i < channelCount; i++)
            {
                AudioSource player = audioSource[i];
                if (player == null || !player.isPlaying)
                {
                    if (player != null && player.isPlaying)
                    {
                        player.clip = null;
                    }
                    soundPlayer = audioSource[i];
                    break;
                }
            }
            if (soundPlayer != null)
            {
                return soundPlayer;
            }

            for (int i = 0; i < audioSource.Length; i++)
            {
                AudioSource player = audioSource[i];
                string nowName = player.clip.name;
                int propority = m_soundProperty[nowName].priority;
                if (priority > propority)
                {
                    player.Stop();
                    player.clip = null;
                    soundPlayer = audioSource[i];
                    break;
                }
            }
            return soundPlayer;
        }
    }

    /// <summary>
    /// Only one pet's sounds play at a time. A request goes through if it comes from the pet
    /// already recorded, if no pet is recorded, or if the recorded pet is silent, and the
    /// requesting pet then becomes the recorded one.
    /// </summary>
    public AudioSource PlayPetSound(PetSound petSound,AudioSource[] audioSource, string fileName, bool loop = false,float delay = 0,int priority = -1)
    {
        if (m_petSoundSources == petSound || m_petSoundSources == null || !IsPetPlaying(m_petSoundSources))
        {
            AudioSource source = Play3DSound(fileName, audioSource, loop, delay, priority);
            m_petSoundSources = petSound;
            return source;
        }
        return null;
    }

    /// <summary>
    /// Reports true as soon as any SFX or voice source of the pet is playing.
    /// </summary>
    public bool IsPetPlaying(PetSound petSound)
    {
        for (int i = 0; i < petSound.SFXSounds.Length; i++)
        {
            AudioSource source = petSound.SFXSounds[i];
            if (source.isPlaying)
            {
                return true;
            }
        }
        for (int i = 0; i < petSound.VOSounds.Length; i++)
        {
            AudioSource source = petSound.VOSounds[i];
            if (source.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    public AudioSource Play3DSound(string fileName, AudioSource[] sources, bool loop = false,float delay = 0,int priority = -1)
    {
        if (sources == null)
        {
            return null;
        }
        string[] split = fileName.Split(".".ToCharArray());
        string name = split[0];
        GameObject SoundHolder = Get2DSoundHolder();
        // An unknown name is reported to Lua instead of the Unity log and returns null.
        if (!m_soundProperty.ContainsKey(name))
        {
            LuaMessageMgr.SendMessage("WriteToError",name+" voice is not exist");
            return null;
        }
        if (!IsSwitchOn(m_soundProperty[name]))
        {
            return null;
        }
        AudioSource player = Get3DPlayer2(name, sources,priority);
        if (player == null)
        {
            return null;
        }
        // The clip is loaded here and may be null if CreateAudioClip failed, in which case playing
        // produces no sound.
        player.clip = CreateAudioClip(name);
        player.volume = 1;
        player.pitch = 1;
        // A sound configured to loop always loops. Otherwise the caller's loop flag decides.
        player.loop = m_soundProperty[name].isLoop?true:loop;
        player.mute = false;
        // A delay of 0 starts the sound at once. Any other value is passed to PlayDelayed, in
        // seconds.
        if (delay == 0)
        {
            player.Play();
        }
        else
        {
            player.PlayDelayed(delay);
        }
        return player;
    }

    /// <summary>
    /// Matches the clip name exactly as given, with no extension stripping. Every matching playing
    /// source is stopped and its clip cleared.
    /// </summary>
    public void Stop3DSound(string fileName, AudioSource[] sources)
    {
        foreach (AudioSource source in sources)
        {
            if (source.isPlaying&&source.clip.name == fileName)
            {
                source.Stop();
                source.clip = null;
            }
        }
    }

    public void PlaySplashSound()
    {
        AudioClip clip = null;
        clip = Resources.Load("Sounds/SoundObject/Telrarix_intro_sfx_clash", typeof(AudioClip)) as AudioClip;

        // Each call creates a new GameObject that is outside the channel pools, so StopAll and
        // FreeCacheSound never reach it.
        GameObject go = new GameObject();
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = 1;
        source.pitch = 1;
        source.loop = false;
        source.mute = false;
        source.Play();
    }

    //loading bgm control
    public static void PlayLoadingBGM()
    {
        // The loading player is created from its prefab once and reused until StopLoadingBGM
        // destroys it.
        if (!m_enable_bgm)
        {
            return;
        }
        if (AudioPlayer == null)
        {
            AudioPlayer = Object.Instantiate(Resources.Load("LoadingSound/LoadingAudioPlayer")) as GameObject;
        }
        AudioPlayer.audio.Play();
    }

    public static void StopLoadingBGM()
    {
        // When BGM is disabled this returns before destroying anything, so an existing loading
        // player object is kept.
        if (!m_enable_bgm)
        {
            return;
        }
        if (AudioPlayer && AudioPlayer.GetComponent<AudioSource>())
        {
            AudioSource SoundPlayer = AudioPlayer.GetComponent<AudioSource>();
            if (SoundPlayer.isPlaying)
            {
                SoundPlayer.Stop();
            }
            Object.Destroy(AudioPlayer);
            AudioPlayer = null;
        }
    }

    public bool IsSpecialSound(string name)
    {
        if (name.Equals("sfx_tutorial_alarm_on"))
            return true;
        return false;
    }

    /// <summary>
    /// Sets the volume on every source in the alarm's channel. Other sounds in that channel get
    /// their volume reset the next time they play, but the alarm keeps this level because
    /// MPlay2DSound skips it.
    /// </summary>
    public void ReduceAlertVolume(float volume)
    {
        SoundConfig.ChannelInfo chanelInfo;
        if (!GetChannel("sfx_tutorial_alarm_on", out chanelInfo))
        {
            return;
        }
        SoundProperty sp;
        string name = "sfx_tutorial_alarm_on";
        if (!m_soundProperty.TryGetValue(name, out sp))
        {
            return;
        }
        for (int i = 0; i < m_allChannel[sp.channel].Count; i++)
        {
            AudioSource player = m_allChannel[sp.channel][i] as AudioSource;
            if (null != player)
            {
                player.volume = volume;
            }
        }
    }

    public void SetBGMVolume(float volume)
    {
        // Called first so that Init has run and the BGM slot list exists. Only sources that are
        // currently playing are changed.
        GameObject SoundHolder = Get2DSoundHolder();
        for (int i = 0; i < m_allChannel[k_BGMChannel].Count; i++)
        {
            AudioSource player = m_allChannel[k_BGMChannel][i] as AudioSource;
            if (null != player && player.isPlaying)
            {
                player.volume = volume;
            }
        }
    }

	public void PlayCityAndMapBGM()
	{
		if(!m_enable_bgm)
		{
			return;
		}
        //stop the current BGM
        StopAllBGM();
        m_pauseTime = -1.0f;
        if (!InCheckPlayScene())
        {
            return;
        }
        // With integer arguments the upper bound is excluded, so bgmIndex is always 1 and the
        // track is "Maintheme_BGM1".
        int bgmIndex = Random.Range(1, 2);
        // The track plays without looping, so the channel goes idle when it ends and the countdown
        // in UpdateCityAndMapBGM chooses when the next one starts.
        AudioSource audioSource = MPlay2DSound("Maintheme_BGM" + bgmIndex, false);
    }

    public void StopAllBGM()
    {
        if (!m_enable_bgm)
        {
            return;
        }
        StopChannel(k_BGMChannel);
    }

    public static void PlayBattleBGM()
    {
        if (IsSoundLoaded())
        {
            getInstance().MPlayBattleBGM();
        }
    }

    public static void StopBattleBGM()
    {
        if (IsSoundLoaded())
        {
            getInstance().MStopBattleBGM();
        }
    }

    public void MPlayBattleBGM()
    {
        if (!m_enable_bgm)
        {
            return;
        }
        PlayBGM("m_battle_1");
    }

    public void MStopBattleBGM()
    {
        // Ending battle music means going back to the city track through the same stop-and-restart
        // path.
        PlayCityAndMapBGM();
    }

    public void MPlayBattleRetreatBGM()
    {
        if (!m_enable_bgm)
        {
            return;
        }
        PlayBGM("m_battle_quit");
    }

    public void PlayBGMWaitTime(string soundName, float time)
    {
        CoroutineMgr.GetInstance().delegateScript.StartCoroutine(PlayBGMDelay(soundName, time));
    }

    private IEnumerator PlayBGMDelay(string Name, float time)
    {
        yield return new WaitForSeconds(time);
        PlayBGM(Name);
    }

    public void ChangeBGMWithTime(string desBgmName,float time)
    {
        if(!m_enable_bgm || !InCheckPlayScene())
        {
            return;
        }

        // Negative times are clamped to 0.
        time = Mathf.Max(0,time);
        CoroutineMgr.GetInstance().delegateScript.StartCoroutine(changeBGMWithTime(desBgmName,time));
    }

    /// <summary>
    /// Crossfades the current track into desName. If the current track already has that name,
    /// nothing happens.
    /// </summary>
    private IEnumerator changeBGMWithTime(string desName,float waitTime)
    {
        float changeDeltaTime = 0.01f;
        float timer = waitTime;
        // The old track is captured before the new one starts, so the new track does not replace
        // it when the channel is searched.
        AudioSource nowBgmPlayer = GetNowBGMAudioPlayer();
        if (nowBgmPlayer != null && nowBgmPlayer.clip.name.Equals(desName))
        {
            yield break;
        }
        AudioSource desBgmPlayer = null;
        if (desName != string.Empty)
        {
            SoundProperty desSoundProperty = GetSoundConfig(desName);
            desBgmPlayer = MPlay2DSound(desName, desSoundProperty.isLoop);
        }
        // Each step subtracts a fixed 0.01 s whatever the real frame time is. With waitTime 1, at
        // timer 0.5 the old track is at volume 0.5 and the new one at 0.5. A wait time of 0 skips
        // the loop, so the new track stays at full volume alongside the old one.
        while (timer > 0)
        {
            timer -= changeDeltaTime;
            if (nowBgmPlayer != null)
            {
                // Mathf.Lerp clamps its factor, so a timer that goes slightly below zero gives
                // exactly 0 here and exactly 1 for the new track.
                nowBgmPlayer.volume = Mathf.Lerp(Utils.toFloat(0), Utils.toFloat(1), timer / waitTime);
                if (timer <= 0)
                {
                    nowBgmPlayer.Stop();
                }
            }
            if(desBgmPlayer != null)
            {
                desBgmPlayer.volume = Mathf.Lerp(Utils.toFloat(1), Utils.toFloat(0), timer / waitTime);
                if (timer <= 0)
                {
                    desBgmPlayer.volume = Utils.toFloat(1);
                }
            }
            yield return new WaitForSeconds(changeDeltaTime);
        }
    }

    public void FadeOutNowBGM(float time)
    {
        if (!m_enable_bgm || !InCheckPlayScene())
        {
            return;
        }
        CoroutineMgr.GetInstance().delegateScript.StartCoroutine(fadeOutNowBGM(time));
    }

    /// <summary>
    /// Fades the current track linearly to silence over the given time and then stops it. The step
    /// size is the same as in the crossfade.
    /// </summary>
    private IEnumerator fadeOutNowBGM(float time)
    {
        float changeDeltaTime = 0.01f;
        float timer = time;
        AudioSource nowBgmPlayer = GetNowBGMAudioPlayer();
        while (timer > 0)
        {
            timer -= changeDeltaTime;
            if (nowBgmPlayer != null)
            {
                nowBgmPlayer.volume = Mathf.Lerp(Utils.toFloat(0), Utils.toFloat(1), timer / time);
                if (timer <= 0)
                {
                    nowBgmPlayer.Stop();
                }
            }
            yield return new WaitForSeconds(changeDeltaTime);
        }
    }

    /// <summary>
    /// Returns the first BGM source that has a clip and is playing, or null if the channel is
    /// silent.
    /// </summary>
    private AudioSource GetNowBGMAudioPlayer()
    {
        for (int i = 0; i < m_allChannel[k_BGMChannel].Count; i++)
        {
            AudioSource player = m_allChannel[k_BGMChannel][i] as AudioSource;
            if (null != player && null != player.clip && player.isPlaying)
            {
                return player;
            }
        }
        return null;
    }

    public void PlayBGM(string soundName)
    {
        if(!m_enable_bgm)
        {
            return;
        }
        //stop the current BGM
        StopChannel(k_BGMChannel);
        SoundProperty sp = GetSoundConfig(soundName);
        AudioSource audioSource = MPlay2DSound(soundName, sp.isLoop);
    }

    public static void SetEnableBGM(bool b)
    {
        if (b)
        {
            m_enable_bgm = true;
            if (IsSoundLoaded())
            {
                getInstance().PlayCityAndMapBGM();
            }
        }
        else
        {
            // Stopping happens before the flag is cleared, because StopAllBGM returns early once
            // BGM is disabled.
            if (IsSoundLoaded())
            {
                getInstance().StopAllBGM();
            }
            m_enable_bgm = false;
        }
    }

    private void PlayLevelTitleBGM()
    {
        // The countdown sentinel is reset so that the next idle period starts a new wait.
        m_pauseTime = -1f;
        PlayBGM("Level_Title_BGM");
    }

    private void PlayZVZBattleBGM()
    {
        m_pauseTime = -1f;
        PlayBGM("ZVZBattle_BGM_1");
    }

    /// <summary>
    /// Maps 0, 1 and 2 to Normal, Level and ZVZBattle. Any other value leaves the current state
    /// unchanged.
    /// </summary>
    public void ChangeBGMSceneState(int index)
    {
        if(index == 0)
        {
            bgmSceneState = BGMSceneState.Normal;
        }
        else if(index == 1)
        {
            bgmSceneState = BGMSceneState.Level;
        }
        else if(index == 2)
        {
            bgmSceneState = BGMSceneState.ZVZBattle;
        }
    }

    public void UpdateCityAndMapBGM()
    {
        if (!m_enable_bgm)
        {
            return;
        }
        if (InCheckPlayScene())
        {
            bool allFree = true;
            GameObject SoundHolder = Get2DSoundHolder();
            if (SoundHolder == null)
            {
                Debug.LogError("GameObject named 2DSoundSourceGrp not found");
                return;
            }

			if(m_allChannel==null)
			{
				Debug.LogError("m_allChannel is null, m_init = "+m_init);
				return;
			}

            // allFree becomes false as soon as any BGM source is playing. Only a silent channel
            // moves the countdown forward.
            for (int j = 0; j < m_allChannel[k_BGMChannel].Count; j++)
            {
                AudioSource player = m_allChannel[k_BGMChannel][j] as AudioSource;
                if (player != null && player.isPlaying)
                {
                    allFree = false;
                    break;
                }
            }
            bool bFTENPTutorialIsDone = false;
            LuaFTENPTutorialIsDone peopleFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaFTENPTutorialIsDone>(LuaMessageID.FTENPTutorialIsDone);
            if (peopleFunction != null)
            {
                bFTENPTutorialIsDone = peopleFunction();
            }
            // The countdown runs only while the channel is silent and the Lua side reports the
            // tutorial as done.
            if (allFree && bFTENPTutorialIsDone != false)
            {
                switch (bgmSceneState)
                {
                    case BGMSceneState.Normal:
                        if (m_isfirst)
                        {
                            PlayCityAndMapBGM();
                        }
                        else
                        {
                            //wait for a few seconds to play the next BGM
                            if (m_pauseTime == -1.0f)
                            {
                                // The countdown starts at m_NomalPauseTime and drops by
                                // Time.deltaTime on each poll, so the 10-second gap is real time
                                // only if the poll runs once per frame. Playing the track resets
                                // the sentinel to -1.
                                m_pauseTime = m_NomalPauseTime;
                            }
                            m_pauseTime -= Time.deltaTime;
                            if (m_pauseTime <= 0)
                            {
                                PlayCityAndMapBGM();
                            }
                        }
                        break;
                    case BGMSceneState.Level:
                        // Level and ZVZBattle use the same countdown with their own pause lengths,
                        // and they do not check m_isfirst, so even their first track waits.
                        if (m_pauseTime == -1.0f)
                        {
                            m_pauseTime = m_levelPauseTime;
                        }
                        m_pauseTime -= Time.deltaTime;
                        if (m_pauseTime <= 0)
                        {
                            PlayLevelTitleBGM();
                        }
                        break;
                    case BGMSceneState.ZVZBattle:
                        if (m_pauseTime == -1.0f)
                        {
                            m_pauseTime = m_ZVZBattlePauseTime;
                        }
                        m_pauseTime -= Time.deltaTime;
                        if (m_pauseTime <= 0)
                        {
                            PlayZVZBattleBGM();
                        }
                        break;
                }
            }
            else
            {
                // Once the channel has been seen busy, or the tutorial unfinished, later Normal
                // restarts always wait for the pause.
                if(m_isfirst)
                {
                    m_isfirst = false;
                }
            }
        }
    }
}
