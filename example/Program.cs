// The host's part: runs the game on the stand-ins (see README).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
