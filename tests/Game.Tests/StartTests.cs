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
        int balance = Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance.Balance;
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            // A level played to its end: the win screen's next (not the hidden lose screen's) pays for the player.
            Program.Run(new StringReader("wait 1\nclick startButton\nenter Finish\nwait 1\nclick nextButton\nwait 1\nclick Nowhere\nclick ShopButton\nlist\nclick selectButton 2\n"), DataPath);
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.True(waited);
        Assert.Contains("nothing to click: Nowhere", output.ToString());
        // Buttons sharing a name (each skin's in the shop) are numbered, and the number picks one.
        Assert.Contains("button: selectButton 2", output.ToString());
        Assert.DoesNotContain("nothing to click: selectButton", output.ToString());
        Assert.Equal(balance + 10, Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance.Balance);
        Assert.True(GameManager.Instance == null);
    }
}
