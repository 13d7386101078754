/*
 * Plays the game's music and sound effects. Clips are Resources assets under "Sound/" named by the
 * callers; music loops on its own AudioSource and effects take turns on a few others. MusicVolume and
 * SoundVolume (0..1) scale every clip's own volume; they start from the saved settings (0..10).
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManger : MonoSingletonBase<AudioManger>
{
    private const int SoundSourceCount = 8;     // 同时播放的音效数

    private AudioSource musicSource;
    private List<AudioSource> soundSources = new List<AudioSource>();
    private int nextSound;
    private float musicClipVolume = 1f;         // 当前音乐自身的音量
    private float musicVolume = 1f;
    private float soundVolume = 1f;

    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = Mathf.Clamp(value, 0f, 1f);
            if (musicSource != null)
            {
                musicSource.volume = musicClipVolume * musicVolume;
            }
        }
    }

    public float SoundVolume
    {
        get { return soundVolume; }
        set { soundVolume = Mathf.Clamp(value, 0f, 1f); }
    }

    public override void Init()
    {
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        for (int i = 0; i < SoundSourceCount; i++)
        {
            soundSources.Add(gameObject.AddComponent<AudioSource>());
        }
        musicVolume = Mathf.Clamp(NewPlayerData.Instance.GetMusic() * 0.1f, 0f, 1f);
        soundVolume = Mathf.Clamp(NewPlayerData.Instance.GetSound() * 0.1f, 0f, 1f);
    }

    public void PlaySound(string clip, float volume = 1f, float delay = 0f)
    {
        AudioSource source = soundSources[nextSound];
        nextSound = (nextSound + 1) % soundSources.Count;
        source.clip = Resources.Load<AudioClip>("Sound/" + clip);
        source.loop = false;
        source.volume = volume * soundVolume;
        source.PlayDelayed(delay);
    }

    public void PlayMusic(string clip, float volume = 1f, float delay = 0f)
    {
        musicClipVolume = volume;
        musicSource.clip = Resources.Load<AudioClip>("Sound/" + clip);
        musicSource.volume = musicClipVolume * musicVolume;
        musicSource.PlayDelayed(delay);
    }
}
