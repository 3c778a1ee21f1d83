/*
 * Gives each test a fresh user-data folder in the temp directory and resets the static flags the
 * game keeps between runs, then deletes the folder on dispose. Play runs a RaceScene to its "done"
 * state, StartRun stops it in "push" after loading, and Frames drives Engine.Frame in fixed steps.
 * Tests share static game state, so parallel runs are turned off for the assembly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own user data folder and a scene built by the start.
/// </summary>
public abstract class GameTest : IDisposable {
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "sled-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest () {
        Application.persistentDataPath = dataFolder;
        Application.platform = RuntimePlatform.LinuxPlayer;
        AutoPushActiveUI.isViewed = false;
        SubGameControl.suspendAndPauseMenuEnable = false;
    }

    public void Dispose () {
        if(Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }

    protected string SaveFile { get { return Path.Combine(dataFolder, "userData.json"); } }
    protected UserData Saved { get { return JsonUtility.FromJson<UserData>(File.ReadAllText(SaveFile)); } }

    protected static RaceScene Play (RaceScene.Kind kind, DCGameMode mode = DCGameMode.Bobsleigh, int stage = 0) {
        RaceScene scene = new RaceScene(kind, mode, stage);
        scene.Play();
        Assert.Equal("done", scene.fsm.ActiveStateName);
        return scene;
    }

    /// <summary>
    /// A scene loaded and counted down, in the push state.
    /// </summary>
    protected static RaceScene StartRun (RaceScene.Kind kind, DCGameMode mode = DCGameMode.Bobsleigh) {
        RaceScene scene = new RaceScene(kind, mode);
        scene.fsm.SetState("load");
        Assert.Equal("push", scene.fsm.ActiveStateName);
        return scene;
    }

    protected static void Frames (float seconds) {
        // Each frame adds FrameTime times timeScale, so whole frames run until at least the asked
        // time has passed, and the clock may end a little beyond it.
        for(float end = Time.time + seconds; Time.time < end;) Engine.Frame(RaceScene.FrameTime);
    }
}
