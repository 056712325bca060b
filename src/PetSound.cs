/*
 * Plays a pet's sound effects and voice lines through SoundManager. Each call picks one name at
 * random from a '|'-separated list, and nothing plays while the isOn switch is off. Voice lines
 * also pass a 12-second throttle shared through PetManager (skipped for celebration pets), an
 * optional animation check, and a pick by language.
 */
using UnityEngine;

using System;

public class PetSound : MonoBehaviour
{
    public AudioSource[] SFXSounds;
    public AudioSource[] VOSounds;
    /// <summary>
    /// Starts at the limit so the first PlayPenguinIdleSound call plays straight away.
    /// </summary>
    private int idleTimes = 5;
    const int penguinIdleSoundLimit = 5;//企鹅语音循化播放次数
    private bool isOn = true;  //控制宠物是否发声
    public bool m_isHighModulus = false;   //看看是否是庆祝界面的宠物

    public void OnPetInit()
    {
        SwitchSound(true);
    }

    public void PlaySound(string strSound)
    {
        if (!isOn)
        {
            return;
        }
        string[] strTemp = strSound.Split('|');
        // The integer Range excludes its upper bound. For "a|b" it gives 0 or 1, so each name is
        // equally likely.
        int ran = UnityEngine.Random.Range(0, strTemp.Length);
        SoundManager.getInstance().PlayPetSound(this, SFXSounds, strTemp[ran], false);
    }

    public void PlaySoundDelay(string strSound, float delay = 0f)
    {
        if (!isOn)
        {
            return;
        }
        string[] strTemp = strSound.Split('|');
        int ran = UnityEngine.Random.Range(0, strTemp.Length);
        SoundManager.getInstance().PlayPetSound(this, SFXSounds, strTemp[ran], false, delay);
    }


    public void StopSound(string name)
    {
        SoundManager.getInstance().Stop3DSound(name, SFXSounds);
    }

    public void PlayVOSound(string strSound)
    {
        if (!isOn)
        {
            return;
        }
        //播放此类语音每12秒一次
        if (m_isHighModulus == false)
        {
            // The current time is written even when the call is throttled. Because the timestamps
            // live in PetManager, one voice line within 12 seconds blocks voice lines from every
            // other non-celebration pet.
            Singleton<PetManager>.getInstance().m_curPlaySoundTime = Time.time;
            if (Singleton<PetManager>.getInstance().m_curPlaySoundTime
                    - Singleton<PetManager>.getInstance().m_lastPlaySoundTime < 12f)
                return;
            Singleton<PetManager>.getInstance().m_lastPlaySoundTime = Singleton<PetManager>.getInstance().m_curPlaySoundTime;
        }

        //根据宠物正在播放的FBX里的动作标记,确定播放什么语音
        string[] f = strSound.Split(':');
        // With the "action:sounds" form, the line is skipped when the Animation is playing both
        // "idle" and that action, or when the pet has no Animation. Otherwise only the part after
        // the colon is used.
        if (f.Length > 1)
        {
            string fbxAction = f[0];
            Animation ani = GetComponent<Animation>();
            if (ani != null)
            {
                if (ani.IsPlaying("idle") && ani.IsPlaying(fbxAction))
                {
                    return;
                }
            }
            else
            {
                return;
            }
            strSound = f[1];
        }

        //选择在游戏设置里选中的对应的语言
        string[] ff = strSound.Split(';');
        // Stays 0 (the first ';' entry) when the Lua language function is not registered. A
        // language index beyond the entries plays nothing.
        int curLanguageInGame = 0;
        LuaGetLanguage luaGetGame = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetLanguage>(LuaMessageID.GetLanguage);
        if (luaGetGame != null)
        {
            luaGetGame.Invoke(out curLanguageInGame);
        }

        //选中括号内的一个然后随机播放括号内的一个
        if (curLanguageInGame < ff.Length && ff[curLanguageInGame] != null)
        {
            string[] strTemp = ff[curLanguageInGame].Split('|');
            int ran = UnityEngine.Random.Range(0, strTemp.Length);
            SoundManager.getInstance().PlayPetSound(this, VOSounds, strTemp[ran], false);
        }
    }

    public void StopNSPlaySound()
    {
        StopSound("turtle_ns_play");
    }

    //停止发声或关闭开关
    public void SwitchSound(bool isOn)
    {
        this.isOn = isOn;
    }

    //关闭所有正在播放的声音
    public void StopAllSound()
    {
        for (int i = 0; i < SFXSounds.Length; ++i)
        {
            SFXSounds[i].Stop();
            SFXSounds[i].clip = null;
        }
        for (int i = 0; i < VOSounds.Length; ++i)
        {
            VOSounds[i].Stop();
            VOSounds[i].clip = null;
        }
    }

    public void PlayPenguinIdleSound(string arg)
    {
        // Starting from 5, the first call plays and resets the counter to 1, which the increment
        // makes 2. Calls then count 3, 4, 5 until the fifth call plays again, so calls 1, 5, 9 and
        // so on play.
        if (idleTimes >= penguinIdleSoundLimit)
        {
            idleTimes = 1;
            PlayVOSound(arg);
        }
        idleTimes++;
    }
}
