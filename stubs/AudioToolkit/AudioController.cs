// Stand-in for ClockStone Audio Toolkit's AudioController (the library is not here; audio is a device stand-in).
/// <summary>
/// Plays nothing: no sound is heard here and every clip is blank art, 0 s long.
/// </summary>
public static class AudioController
{
    public static AudioObject Play(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
    {
        return new AudioObject(0f);
    }

    public static void Stop(string audioID, float fadeOutLength)
    {
    }
}
