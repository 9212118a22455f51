/*
 * A singleton facade that forwards music and sound toggles and sound playback to
 * AudioAssetManager.Singleton and holds no state of its own.
 */
using UnityEngine;

/// <summary>
/// 系统设置、选角界面用的声音入口，交给 AudioAssetManager
/// </summary>
public class AudioManager : SingletonBehaviour<AudioManager>
{
    public bool MusicFlag
    {
        get { return AudioAssetManager.Singleton.MusicFlag; }
        set { AudioAssetManager.Singleton.MusicFlag = value; }
    }

    public bool YinxiaoFlag
    {
        // YinxiaoFlag reads and writes AudioAssetManager's SoundFlag.
        get { return AudioAssetManager.Singleton.SoundFlag; }
        set { AudioAssetManager.Singleton.SoundFlag = value; }
    }

    /// <summary>
    /// Returns the id from PlaySound; pass it to removeSound to remove that sound.
    /// </summary>
    public long play(string soundName)
    {
        return AudioAssetManager.Singleton.PlaySound(soundName);
    }

    public void removeSound(long sndId)
    {
        AudioAssetManager.Singleton.RemoveSound(sndId);
    }
}
