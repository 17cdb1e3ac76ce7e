// Stand-in for ClockStone Audio Toolkit's AudioObject (the library is not here): one played clip.
public class AudioObject
{
    public AudioObject(float clipLength)
    {
        this.clipLength = clipLength;
    }

    /// <summary>
    /// Length of the clip in seconds.
    /// </summary>
    public float clipLength { get; private set; }
}
