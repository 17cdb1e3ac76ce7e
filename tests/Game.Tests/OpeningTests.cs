using System.Linq;
using Xunit;

public class OpeningTests
{
    [Fact]
    public void OpeningShowFight()
    {
        string output = GameRun.Play("opening", GameRun.LogIn("opening").Concat(new[] { "show", "wait 30", "show" }).ToArray());
        System.IO.File.WriteAllText("/tmp/ng1out.txt", output);
    }
}
