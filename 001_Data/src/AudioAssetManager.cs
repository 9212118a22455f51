/*
 * Plays background music and sound effects, and stores their on/off switches in local prefs with a
 * default of on. A persistent AudioRoot object is created lazily. It holds one looping AudioSource
 * for music and gets one more AudioSource for each sound played. Sounds are tracked by rising ids,
 * and finished non-looping ones are pruned on the next PlaySound. Every change ends in
 * applyVolume, which sets each volume to either 1 or 0.
 */
using System.Collections.Generic;
using Data.Beans;
using UnityEngine;

/// <summary>
/// 背景音乐与音效：开关存档，按表 id 或片段名播放，语音与引导时压低其他声音
/// </summary>
public class AudioAssetManager : SingletonTemplate<AudioAssetManager>
{
    public enum SingleUIMusicEnumType
    {
        invalid = 0,
        fight = 1,
        getHeroSA = 2,
        getTKYS = 3,
    }

    const string musicKey = "MusicFlag";
    const string soundKey = "SoundFlag";

    GameObject mRoot;
    AudioSource mBgm;
    /// <summary>
    /// Ids start at 1 and only grow, so the default -1 never matches a real sound.
    /// </summary>
    long mNextId = 1;
    Dictionary<long, AudioSource> mSounds = new Dictionary<long, AudioSource>();
    /// <summary>
    /// Maps each single type to the id of the latest sound played for it. That id may already be
    /// pruned, and RemoveSound then does nothing.
    /// </summary>
    Dictionary<int, long> mSingleSounds = new Dictionary<int, long>();
    long mKeepId = -1;
    bool mMuted;

    /// <summary>
    /// The first access creates the root and the music source, so code that needs mBgm must touch
    /// root first. StopBGM checks mBgm instead, so it never creates them.
    /// </summary>
    GameObject root
    {
        get
        {
            if (mRoot == null)
            {
                mRoot = new GameObject("AudioRoot");
                GameObject.DontDestroyOnLoad(mRoot);
                mBgm = mRoot.AddComponent<AudioSource>();
                mBgm.loop = true;
            }
            return mRoot;
        }
    }

    public bool MusicFlag
    {
        get { return LocalPlayerPrefs.GetInt(musicKey, 1) == 1; }
        set
        {
            LocalPlayerPrefs.SetInt(musicKey, value ? 1 : 0);
            applyVolume();
        }
    }

    public bool SoundFlag
    {
        get { return LocalPlayerPrefs.GetInt(soundKey, 1) == 1; }
        set
        {
            LocalPlayerPrefs.SetInt(soundKey, value ? 1 : 0);
            applyVolume();
        }
    }

    public void PlayBGMById(int id)
    {
        t_back_musicBean bean = BeanFactory.getBackMusicBean(id);
        if (bean == null)
        {
            return;
        }
        root.SetActive(true);
        // The clip path comes from the row's t_id: a t_id of 3 loads Music/bgm_3.
        mBgm.clip = Resources.Load<AudioClip>("Music/bgm_" + bean.t_id);
        mBgm.Play();
        // Reapplied so the new clip starts at the volume that the flags and the mute state allow.
        applyVolume();
    }

    public void StopBGM()
    {
        if (mBgm != null)
        {
            mBgm.Stop();
        }
    }

    /// <summary>
    /// 播放音效片段，返回音效 id
    /// </summary>
    public long PlaySound(string clipName, bool loop = false)
    {
        removeFinished();
        AudioSource source = root.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("Sound/" + clipName);
        source.loop = loop;
        long id = mNextId++;
        mSounds[id] = source;
        source.Play();
        applyVolume();
        return id;
    }

    /// <summary>
    /// 按界面音效表 id 播放；同一类型的单例音效只保留最新一个
    /// </summary>
    public long PlaySoundById(int id, SingleUIMusicEnumType type = SingleUIMusicEnumType.invalid)
    {
        return PlaySoundById(id, (int)type, false);
    }

    public long PlaySoundById(int id, int singleType, bool loop)
    {
        t_ui_musicBean bean = BeanFactory.getUIMusicBean(id);
        if (bean == null || string.IsNullOrEmpty(bean.t_music))
        {
            return -1;
        }
        long old;
        // Stopping the old sound before playing keeps at most one live sound for each nonzero
        // single type.
        if (singleType != 0 && mSingleSounds.TryGetValue(singleType, out old))
        {
            RemoveSound(old);
        }
        long sndId = PlaySound(bean.t_music, loop);
        if (singleType != 0)
        {
            mSingleSounds[singleType] = sndId;
        }
        return sndId;
    }

    public void RemoveSound(long sndId)
    {
        AudioSource source;
        if (mSounds.TryGetValue(sndId, out source))
        {
            mSounds.Remove(sndId);
            if (source != null)
            {
                source.Stop();
                GameObject.Destroy(source);
            }
        }
    }

    /// <summary>
    /// flag 为 -1（默认）恢复音量；更小的值（录音、引导语音）静音其余声音，只保留 keepId
    /// </summary>
    public void setVolumeFlag(int flag = -1, long keepId = -1)
    {
        // Example: flag -2 mutes the music and every sound except keepId. A flag of -1 or higher
        // unmutes everything.
        mMuted = flag < -1;
        mKeepId = keepId;
        applyVolume();
    }

    void removeFinished()
    {
        List<long> done = new List<long>();
        foreach (KeyValuePair<long, AudioSource> pair in mSounds)
        {
            // A destroyed source, or a non-looping one that has stopped, counts as finished.
            // Looping sounds stay until RemoveSound is called.
            if (pair.Value == null || (!pair.Value.loop && !pair.Value.isPlaying))
            {
                done.Add(pair.Key);
            }
        }
        // Ids are collected first because RemoveSound edits mSounds, and a dictionary can't change
        // while it is being enumerated.
        foreach (long doneId in done)
        {
            RemoveSound(doneId);
        }
    }

    void applyVolume()
    {
        if (mBgm != null)
        {
            mBgm.volume = MusicFlag && !mMuted ? 1f : 0f;
        }
        bool sound = SoundFlag;
        foreach (KeyValuePair<long, AudioSource> pair in mSounds)
        {
            if (pair.Value != null)
            {
                // With SoundFlag off, every sound is set to 0, the kept one included.
                pair.Value.volume = sound && (!mMuted || pair.Key == mKeepId) ? 1f : 0f;
            }
        }
    }
}
