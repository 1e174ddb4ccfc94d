using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GeoLookupTests : EngineTest
{
    [Fact]
    public void CountryIsReadFromTheSettingsUriAndTheDefaultStandsInWhenItCannotBe()
    {
        var settings = (LocationRemoteSettings)typeof(LocationManager).GetField("locationRemoteSettings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LocationManager.Instance);
        Directory.CreateDirectory(DataPath);
        string file = Path.Combine(DataPath, "geo.json");
        File.WriteAllText(file, "{\"status\": \"success\", \"country\": \"Netherlands\"}");
        var got = new List<GeoDataInfo>();

        JsonUtility.FromJsonOverwrite("{\"uri\": \"" + new Uri(file).AbsoluteUri + "\"}", settings);
        LocationManager.Instance.GetGeographicalCoordinates(got.Add);
        RunUntil(() => got.Count == 1);
        JsonUtility.FromJsonOverwrite("{\"uri\": \"" + new Uri(file + ".missing").AbsoluteUri + "\"}", settings);
        LocationManager.Instance.GetGeographicalCoordinates(got.Add);
        RunUntil(() => got.Count == 2);

        Assert.True(got[0].IsSuccess);
        Assert.Equal("Netherlands", got[0].country);
        Assert.False(got[1].IsSuccess);
    }

    private static void RunUntil(Func<bool> done)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < 5) { EngineLoop.RunFrame(); System.Threading.Thread.Sleep(1); }
    }
}

public class AmplifyColorTests : EngineTest
{
    [Fact]
    public void EnteringAVolumeSetsLocalGradingOnTheCamerasEffectAndLeavingResetsIt()
    {
        var effect = new GameObject("Camera").AddComponent<AmplifyColorBase>();
        var proxy = new GameObject("Proxy");
        proxy.transform.SetParent(effect.transform);
        proxy.AddComponent<SphereCollider>();
        proxy.AddComponent<Rigidbody>();
        proxy.AddComponent<AmplifyColorTriggerProxy>();
        var volume = new GameObject("Volume");
        var volumeCollider = volume.AddComponent<SphereCollider>();
        volume.AddComponent<AmplifyColorVolume>();
        EngineLoop.RunFrame();

        PhysicsEvents.Enter(volumeCollider, proxy.GetComponent<SphereCollider>());
        Assert.Same(volume.GetComponent<AmplifyColorVolume>(), effect.LocalVolume);
        Assert.True(proxy.GetComponent<SphereCollider>().isTrigger);
        PhysicsEvents.Exit(volumeCollider, proxy.GetComponent<SphereCollider>());
        Assert.Null(effect.LocalVolume);
    }
}
