using UnityEngine;

/// <summary>
/// Music and UI sounds. Files load through ResManager (Res/Audio/Music, Res/Audio/Sound); the
/// volumes, 0 to 1, are kept in PlayerPrefs.
/// </summary>
public static class AudioTool
{
    private const string MusicVolumeKey = "MusicVolume";
    private const string SoundVolumeKey = "SoundVolume";

    private static AudioSource musicSource;
    private static AudioSource soundSource;
    private static string musicFile;
    private static float _musicVolume = 1f;

    public static float soundVolume = 1f;
    public static bool MainScene;

    /// <summary>
    /// Applies to the playing music at once.
    /// </summary>
    public static float musicVolume
    {
        get { return _musicVolume; }
        set
        {
            _musicVolume = value;
            if (musicSource != null)
            {
                musicSource.volume = value;
            }
        }
    }

    public static void Init(AudioSource music, AudioSource sound)
    {
        musicSource = music;
        soundSource = sound;
        musicSource.loop = true;
        musicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, 1f);
        soundVolume = PlayerPrefs.GetFloat(SoundVolumeKey, 1f);
    }

    /// <summary>
    /// Loops file in place of the current music. When two calls overlap while loading, the later
    /// file plays.
    /// </summary>
    public static void PlayMusic(string file)
    {
        musicFile = file;
        ResManager.Instance.GetRes(Config.GetMusicPath(file), delegate(LoadHelper data)
        {
            if (data.loadError || file != musicFile)
            {
                return;
            }
            musicSource.clip = data.www.audioClip;
            musicSource.Play();
        });
    }

    public static void PlaySound(string file)
    {
        ResManager.Instance.GetRes(Config.GetSoundPath(file), delegate(LoadHelper data)
        {
            if (!data.loadError)
            {
                soundSource.PlayOneShot(data.www.audioClip, soundVolume);
            }
        });
    }

    public static void SaveVolumeSetting()
    {
        PlayerPrefs.SetFloat(MusicVolumeKey, musicVolume);
        PlayerPrefs.SetFloat(SoundVolumeKey, soundVolume);
    }
}
