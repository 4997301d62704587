/// <summary>
/// Frame indices with a rate; NumFrames is their count.
/// </summary>
public class TextureAnimationEntry
{
    public int[] Frames;
    public float FrameRate;

    public int NumFrames
    {
        get { return Frames.Length; }
    }
}
