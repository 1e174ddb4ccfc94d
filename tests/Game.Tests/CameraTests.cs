/*
 * Checks CameraController on a rig that has a child Camera and presets loaded from JSON. Following
 * a target, a timed switch between presets, a shake of the camera's local position and a tween of
 * the camera size are each stepped with EngineLoop and compared within a small tolerance. A second
 * test follows with time scale 0 and looks up an unknown preset; a third drives the example test
 * buttons on a placeholder prefab.
 */
using UnityEngine;
using Xunit;

public class CameraTests : EngineTest
{
    /// <summary>
    /// Default: offset (0,10,-10), 45° pitch, following on unscaled time. MenuCamera: offset
    /// (0,2,-4), a one-second switch, orthographic. The default shake lasts 0.2 s.
    /// </summary>
    private const string Presets = @"{
        ""defaultCameraType"": ""Default"", ""defaultControlPositionAxis"": -1, ""defaultControlRotationAxis"": -1,
        ""defaultShakeInfo"": { ""Duration"": 0.2, ""Amount"": 1, ""DecreaseFactor"": 1 },
        ""cameraInfos"": [
            { ""Type"": ""Default"", ""PositionOffset"": { ""x"": 0, ""y"": 10, ""z"": -10 }, ""Angle"": { ""x"": 45, ""y"": 0, ""z"": 0 }, ""FollowSpeed"": 10, ""LookSpeed"": 10, ""IsUnscaleFollowTime"": true },
            { ""Type"": ""MenuCamera"", ""PositionOffset"": { ""x"": 0, ""y"": 2, ""z"": -4 }, ""switchDuration"": 1, ""FollowSpeed"": 10, ""LookSpeed"": 10, ""IsOrtographic"": true }
        ] }";

    private static CameraController Rig(out Camera camera)
    {
        var rig = new GameObject("Rig");
        // The rig stays inactive while the camera and controller are added and the JSON is
        // written, so the controller's Awake and OnEnable run only once the presets are filled in.
        rig.SetActive(false);
        camera = new GameObject("Camera").AddComponent<Camera>();
        camera.transform.SetParent(rig.transform);
        var controller = rig.AddComponent<CameraController>();
        JsonUtility.FromJsonOverwrite(Presets, controller);
        rig.SetActive(true);
        return controller;
    }

    /// <summary>
    /// Allows 0.05 units of distance, since following and blending approach their targets over
    /// frames.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.05f, $"{expected} != {actual}");

    [Fact]
    public void RigFollowsItsTargetSwitchesPresetWithABlendShakesAndTweensItsSize()
    {
        CameraController controller = Rig(out Camera camera);
        // With no target the rig sits at the Default offset from the origin.
        Near(new Vector3(0, 10, -10), controller.Position);
        controller.CurrentTarget = new GameObject("Target").transform;
        controller.CurrentTarget.position = new Vector3(5, 0, 0);
        // The target at (5,0,0) plus the offset (0,10,-10) gives the expected (5,10,-10).
        EngineLoop.RunSeconds(2f);
        Near(new Vector3(5, 10, -10), controller.Position);
        Near(new Vector3(45, 0, 0), controller.Rotation.eulerAngles);

        bool switched = false;
        // The switch lasts one second: at 0.5 s the callback has not run and y lies between 10 and
        // 2; by 1.1 s it has run, the rig is at (5,2,-4) and the camera is orthographic.
        controller.SetNewCameraInfo(CameraTypes.MenuCamera, () => switched = true);
        EngineLoop.RunSeconds(0.5f);
        Assert.False(switched);
        Assert.InRange(controller.Position.y, 2.5f, 9.5f);
        EngineLoop.RunSeconds(0.6f);
        Assert.True(switched);
        Near(new Vector3(5, 2, -4), controller.Position);
        Assert.True(camera.orthographic);

        bool shaken = false;
        // The shake lasts 0.2 s: two frames in the camera is off its local origin, and 0.3 s later
        // the callback has run and it is back at zero.
        controller.Shake(() => shaken = true);
        EngineLoop.RunFrames(2);
        Assert.NotEqual(Vector3.zero, camera.transform.localPosition);
        EngineLoop.RunSeconds(0.3f);
        Assert.True(shaken);
        Assert.Equal(Vector3.zero, camera.transform.localPosition);

        // A 0.5 s tween to 8: at 0.25 s the size is between 5.5 and 7.5, and at 0.55 s it equals 8
        // to three places.
        controller.SwitchSize(new TweenInfo { Duration = 0.5f, Value = 8f });
        EngineLoop.RunSeconds(0.25f);
        Assert.InRange(controller.CameraSize, 5.5f, 7.5f);
        EngineLoop.RunSeconds(0.3f);
        Assert.Equal(8f, controller.CameraSize, 3);
    }

    [Fact]
    public void UnscaledPresetFollowsWhilePausedAndAnUnknownTypeFallsBackToTheDefault()
    {
        CameraController controller = Rig(out _);
        controller.CurrentTarget = new GameObject("Target").transform;
        controller.CurrentTarget.position = new Vector3(0, 0, 20);
        // The Default preset follows on unscaled time, so with timeScale 0 the rig still reaches
        // (0,0,20)+(0,10,-10) = (0,10,10).
        Time.timeScale = 0f;
        EngineLoop.RunSeconds(2f);
        Near(new Vector3(0, 10, 10), controller.Position);

        // A type name with no preset leaves the Default preset, of type DefaultCamera, in use.
        controller.SetNewCameraInfo("NoSuchCamera", null, null, true);
        Assert.Equal(CameraTypes.DefaultCamera, controller.CurrentCameraInfo.Type);
    }

    [Fact]
    public void TestButtonsRefreshThePresetAndShakeTheCamera()
    {
        var buttons = Object.Instantiate(Placeholders.Prefab("CameraTest", typeof(CommonCamera.Example.CameraTestController))).GetComponent<CommonCamera.Example.CameraTestController>();
        var controller = buttons.GetComponentInChildren<CameraController>();
        JsonUtility.FromJsonOverwrite(Presets, controller);
        // Moved far from the preset so that Refresh is seen putting it back at (0,10,-10).
        controller.Position = new Vector3(100, 0, 0);

        buttons.Refresh();
        Near(new Vector3(0, 10, -10), controller.Position);
        buttons.Shake();
        EngineLoop.RunFrame();
        Assert.NotEqual(Vector3.zero, controller.CurrentCamera.transform.localPosition);
    }
}
