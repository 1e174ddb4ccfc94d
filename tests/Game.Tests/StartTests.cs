using System;
using System.IO;
using CustomUpdate;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void HostStartsTheGameRunsFramesForEachActionAndEndsWhenInputCloses()
    {
        bool waited = false;
        new UnscaledTimer(0.5f, () => waited = true).Start();
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Run(new StringReader("wait 1\nclick Nowhere\n"), DataPath);
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.True(waited);
        Assert.Contains("nothing to click: Nowhere", output.ToString());
        Assert.True(GameManager.Instance == null);
    }
}
