using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LockDoorsTests : LockTest
{
    private static T Door<T>(string name, BaseLockSettings settings, out Animator animator, out Collider blocker) where T : LockTriggerBase
    {
        T trigger = new GameObject(name).AddComponent<T>();
        animator = new GameObject(name + "Animator").AddComponent<Animator>();
        blocker = new GameObject(name + "Blocker").AddComponent<BoxCollider>();
        Set(trigger, typeof(T) == typeof(OpenSimpleLockTrigger) ? "_simpleLockSettings" : typeof(T) == typeof(OpenElectroLockTrigger) ? "_electroLockSettings" : "_lockSettings", settings);
        Set(trigger, "_doorAnimations", new[] { animator });
        Set(trigger, "_collidersForDisableInSuccess", new[] { blocker });
        return trigger;
    }

    [Fact]
    public void PlayerAtAFingerprintDoorSpawnsItsEnemiesOnceAndTheRightCodeOpensIt()
    {
        StartGame();
        FingerPrintLockController controller = FingerprintRig(out var keys);
        var door = Door<OpenFingerPrintLockTrigger>("door", new FingerPrintLockSettings { NumbersCount = 2, GameTime = 60 }, out Animator animator, out Collider blocker);
        Transform enemies = new GameObject("enemies").transform;
        Set(door, "_spawnEnemiesRoot", enemies);
        var spawned = new List<SpawnEnemiesEvent>();
        Action<SpawnEnemiesEvent> onFired = spawned.Add;
        SpawnEnemiesEvent.OnFired += onFired;
        CharacterBase player = new GameObject("player").AddComponent<CharacterBase>();

        door.PlayerTeamTrigger(player);
        door.PlayerTeamTrigger(player);
        SpawnEnemiesEvent.OnFired -= onFired;
        Assert.Single(spawned);
        Assert.Same(enemies, spawned[0].Root);
        CharacterBase last = System.Linq.Enumerable.LastOrDefault(CharactersComponent.EnumerateCharacters(true, true));
        Assert.Same(last != null ? last : player, spawned[0].Target);
        Assert.True(controller.IsPlaying);
        Assert.Equal(2, controller.CurrentCode.Length);

        TypeDigits(keys, controller.CurrentCode);
        Press(Get<ClickableGameButton>(controller, "_enterGameButton"));
        EngineLoop.RunSeconds(0.2f);
        Assert.True(animator.GetBool("Open"));
        Assert.False(blocker.enabled);
    }

    [Fact]
    public void SkippedLockKeepsItsDoorShutAndALaterResultReachesOnlyItsOwnDoor()
    {
        ScreensManager screens = StartGame();
        FingerPrintLockController controller = FingerprintRig(out var keys);
        CharacterBase player = new GameObject("player").AddComponent<CharacterBase>();
        var first = Door<OpenFingerPrintLockTrigger>("first", new FingerPrintLockSettings { NumbersCount = 1, GameTime = 60 }, out _, out Collider firstBlocker);
        var second = Door<OpenFingerPrintLockTrigger>("second", new FingerPrintLockSettings { NumbersCount = 1, GameTime = 60 }, out _, out Collider secondBlocker);

        first.PlayerTeamTrigger(player);
        Assert.True(EventSystem.Click(Get<Button>(screens.GetScreen<FingerprintLockScreen>(), "_skipButton").gameObject));
        Assert.Equal("You lose", Get<Text>(screens.GetScreen<FinishLockScreen>(), "_finalText").text);

        second.PlayerTeamTrigger(player);
        TypeDigits(keys, controller.CurrentCode);
        Press(Get<ClickableGameButton>(controller, "_enterGameButton"));
        EngineLoop.RunSeconds(0.2f);
        Assert.True(firstBlocker.enabled);
        Assert.False(secondBlocker.enabled);
    }

    [Fact]
    public void SimpleAndElectroDoorsOpenTheirOwnLockScreenWithTheirSettings()
    {
        ScreensManager screens = StartGame();
        CharacterBase player = new GameObject("player").AddComponent<CharacterBase>();
        var simpleSettings = new SimpleLockSettings { GameTime = 1, MaxStep = 10, CheckPoints = new SimpleLockSettings.CheckPoint[0] };
        Door<OpenSimpleLockTrigger>("simple", simpleSettings, out _, out Collider simpleBlocker).PlayerTeamTrigger(player);
        Assert.NotNull(screens.GetCurrentScreen<SimpleLockScreen>());
        Assert.Same(simpleSettings, screens.GetScreen<SimpleLockScreen>().LockController.Settings);
        EngineLoop.RunSeconds(1.2f);
        Assert.True(simpleBlocker.enabled);

        ElectroLockController electro = screens.GetScreen<ElectroLockScreen>().LockController;
        Set(electro, "_lockElements", new LockElement[0]);
        var electroSettings = new ElectroLockSettings { GameTime = 1, Infos = new ElectroLockSettingsInfo[0] };
        Door<OpenElectroLockTrigger>("electro", electroSettings, out _, out _).PlayerTeamTrigger(player);
        Assert.NotNull(screens.GetCurrentScreen<ElectroLockScreen>());
        Assert.Same(electroSettings, electro.Settings);
        EngineLoop.RunSeconds(1.2f);
        Assert.False(electro.IsPlaying);
    }
}
