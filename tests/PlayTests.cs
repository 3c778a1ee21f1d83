/*
 * Plays each game feature through the test scene and checks the result in the game's static data,
 * the lines the scene logs and the save file read back through Saved. Most tests either play a
 * whole run with Play or stop in the push state with StartRun and call control methods directly; a
 * few reset the engine and build a lone object. Each test inherits GameTest, so it starts with an
 * empty data folder and the auto-push and pause flags cleared.
 */
using System.Linq;
using CodeStage.AntiCheat.Examples;
using kr.co.mediawork.caulyplugin;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, played as the start plays it.
/// </summary>
public class PlayTests : GameTest {
    [Theory]
    [InlineData(DCGameMode.Bobsleigh, "b-win-1")]
    [InlineData(DCGameMode.Luge, "l-win")]
    [InlineData(DCGameMode.Skeleton, "s-win")]
    public void SingleRaceRunsToTheEndAndSaves (DCGameMode mode, string winPose) {
        // The run must pass the track's end percentage. A sub-model exists for Bobsleigh only, the
        // time falls between 20 and 40 seconds, a medal is won, and the mode's win pose is played.
        // The same time is saved as season 0, stage 0.
        RaceScene scene = Play(RaceScene.Kind.Single, mode);

        Assert.True(scene.path.percentage > scene.spec.trackEndPtg);
        Assert.Equal(mode == DCGameMode.Bobsleigh, GameData.currentPlayerSubModel != null);
        float record = GameData.GetGameRecord();
        Assert.InRange(record, 20f, 40f);
        Assert.True(GameData.GetMedalColor() > 0);
        Assert.Equal(winPose, GameData.currentPlayerModel.GetComponent<Animator>().lastPlayed);
        Assert.Equal(record, Saved.seasonData[0].stageData[0].lastTime);
    }

    [Fact]
    public void PushTapsRaiseTheCapAndTheHotPushSetsTheRun () {
        RaceScene scene = StartRun(RaceScene.Kind.Single);
        GameData.boostLevel[21] = 1;

        // The calls act in turn on one scene, so each expected value is read after the calls
        // before it.
        scene.control.PushAction(2);
        Assert.Equal(1.14f, scene.path.maxSpeed, 3);
        scene.control.PushAction(-1);
        Assert.Equal(0.64f, scene.path.maxSpeed, 3);
        scene.control.PushHotSetAcc(0.5f);
        Assert.Equal(1.25f * 1.1f, scene.path.acceleration, 3);
        Assert.Equal(4f * 1.1f, scene.path.maxSpeed, 3);

        // The notice shows the first time only because GameTest cleared AutoPushActiveUI.isViewed.
        // After it is quit, a second call leaves it hidden.
        scene.control.PopAutoPushBonusAtived();
        GameObject notice = scene.ui.GetObject("autoPushActive");
        Assert.True(notice.activeSelf);
        scene.ui.QuitObject(notice);
        scene.control.PopAutoPushBonusAtived();
        Assert.False(notice.activeSelf);
    }

    [Fact]
    public void SecondRunShowsSplitsAgainstTheFirst () {
        Play(RaceScene.Kind.Single);
        RaceScene second = Play(RaceScene.Kind.Single, DCGameMode.Luge);

        // A second run on the same track logs three split lines. Each must hold " -" and end in
        // Color.blue's text, which in the stub is "RGBA(0, 0, 1, 1)".
        string[] splits = second.lines.Where(line => line.StartsWith("split")).ToArray();
        Assert.Equal(3, splits.Length);
        Assert.All(splits, split => Assert.Contains(" -", split));
        Assert.All(splits, split => Assert.EndsWith(Color.blue.ToString(), split));
    }

    [Fact]
    public void DialogsShowWhenDueAndRewardsRaiseBucksAndLevel () {
        RaceScene first = Play(RaceScene.Kind.Single);
        Assert.Contains(first.lines, line => line.StartsWith("newRecordDlg: "));
        // Bucks add up across the two runs: 300 from the first gold medal plus 500 from clearing
        // every stage gives the 800 checked below.
        Assert.Contains("bucksRewardDlg: First gold medal! | 300 | 0", first.lines);
        Assert.Equal(300, Saved.bucks);

        RaceScene second = Play(RaceScene.Kind.Single, DCGameMode.Bobsleigh, 1);
        Assert.Contains("coinExpRewardDlg: Every stage cleared! | 500 | 500", second.lines);
        Assert.Contains("newLevelDlg: 2", second.lines);
        Assert.Contains("unlockDlg: Red Suit", second.lines);
        Assert.DoesNotContain(second.lines, line => line.StartsWith("bucksRewardDlg") || line.StartsWith("bucksExpRewardDlg"));
        Assert.Equal(800, Saved.bucks);
        Assert.Equal(2, Saved.Level);
    }

    [Fact]
    public void VSRaceRanksThePlayerAmongTheRivals () {
        RaceScene scene = Play(RaceScene.Kind.VS);

        Assert.InRange(scene.vs.finishOrder.Count, 3, 4);
        // The player is entry 4 in finishOrder. For example, an order of [2, 4, 0] gives index 1
        // and rank 2. If the player is absent, IndexOf gives -1 and the rank is 0.
        int rank = scene.vs.finishOrder.IndexOf(4) + 1;
        Assert.Equal(rank, scene.vs.playerRank);
        Assert.Equal(GameData.GetGameRecord(), scene.vs.records[4]);
        Assert.Equal(rank == 1 ? "b-win-1" : "b-lose-1", GameData.currentPlayerModel.GetComponent<Animator>().lastPlayed);
        Assert.Equal(3, scene.lines.Count(line => line.StartsWith("split")));
    }

    [Fact]
    public void ChampionCupSumsThreeHeatsAndRewardsThePodium () {
        RaceScene.NewChampionCup();
        RaceScene scene = null;
        // The three heats run on the cup data set up by NewChampionCup, and only the last scene is
        // kept for its lines.
        for(int heat = 0; heat < 3; heat++) scene = Play(RaceScene.Kind.ChampionCup);

        TrackHeatRecord player = GameData.currentTrackHeatData.GetPlayerRecord();
        Assert.Equal(3, player.times.Count);
        Assert.Equal(player.SumOfTime(3), Saved.seasonData[0].championBest);
        Assert.Equal(2, player.rankNum);
        Assert.Contains("championBonusRewardDlg: 2 place in the champion cup | 200 | 0", scene.lines);
        Assert.Equal(200, Saved.bucks);
        Assert.Contains(scene.lines, line => line.StartsWith("split 0:") && line.Contains(" +"));
    }

    [Fact]
    public void ReplayRidesTheRecordedRiderAndWritesNothing () {
        Play(RaceScene.Kind.Single);
        string saved = System.IO.File.ReadAllText(SaveFile);

        RaceScene scene = new RaceScene(RaceScene.Kind.Replay, DCGameMode.Luge);
        // The equipped item is removed after the scene is built and before it plays.
        DataClass.Instance.userData.equippedItems.Remove(1);
        scene.Play();

        Assert.Equal("done", scene.fsm.ActiveStateName);
        Assert.True(scene.ui.GetObject("medalPos").activeSelf);
        // The replay must leave the save file text exactly as the earlier run wrote it.
        Assert.Equal(saved, System.IO.File.ReadAllText(SaveFile));
    }

    [Fact]
    public void BonusRunCountsCoinsAndEndsAtZeroHearts () {
        RaceScene scene = Play(RaceScene.Kind.Bonus);

        Assert.Equal(0, GameData.BonusHeart);
        Assert.Equal(3, GameData.BonusCoin);
        // The run must end within the fourth block, between BlockPtg[3] and BlockPtg[4].
        Assert.InRange(GameData.bonusProgress, RaceScene.BlockPtg[3], RaceScene.BlockPtg[4]);
        Assert.Contains("newBonusRecordDlg: 3 | 0", scene.lines);
        Assert.Equal(3, Saved.seasonData[0].bonusBest);
    }

    [Fact]
    public void VRRunSteersByHeadAndShowsTheGoal () {
        RaceScene scene = Play(RaceScene.Kind.VR);

        Assert.Contains(scene.lines, line => line.Contains("steer -") && line.EndsWith("tip 1  hint True"));
        Assert.Contains("curve accel: True", scene.lines);
        float record = GameData.GetGameRecord();
        // The goal line shows whole seconds and rounds the hundredths, while the HUD below
        // truncates them. For 24.567 s the goal shows 24 and .57 and the HUD shows 24 and 56.
        Assert.Contains(string.Format("goal: Alpine Run | {0}<size=60>.{1:00}sec</size>", (int)record, Mathf.RoundToInt((record - (int)record) * 100)), scene.lines);
        Assert.Equal(string.Format("{0}.<size=48>{1:00} sec</size>", (int)record, (int)((record - (int)record) * 100)), scene.hud.timeText.text);
        Assert.False(System.IO.File.Exists(SaveFile));

        GameData.endTime = GameData.startTime + 12.998f;
        // Turning the goal off and on sends OnDisable and OnEnable again, so its UI runs with the
        // new endTime.
        scene.vrGoal.SetActive(false);
        scene.vrGoal.SetActive(true);
        // 12.998 s must show as 13 and .00, so the rounding carries into the seconds rather than
        // giving 12 and .100.
        Assert.Equal("13<size=60>.00sec</size>", scene.vrGoal.GetComponent<VRGoalUI>().timeNumText.text);
    }

    [Theory]
    [InlineData(35f, -1, true)]
    [InlineData(-35f, 1, true)]
    [InlineData(35f, 1, false)]
    [InlineData(25f, -1, false)]
    public void CurveAccelerationNeedsTiltAndCountersteer (float angle, int axis, bool success) {
        RaceScene scene = StartRun(RaceScene.Kind.Single);
        DCUtility.lastSound = null;
        GameData.sledAngle = angle;
        GameData.controlAxis = axis;

        scene.control.CheckCurveAccelSuccess();

        Assert.Equal(success, scene.accFx.activeSelf);
        Assert.Equal(success ? "start" : null, DCUtility.lastSound);
        // The destination point is reset to -1 whether or not the move succeeds.
        Assert.Equal(-1f, GameData.destinationPoint);
    }

    [Fact]
    public void BoostRefundPaysBackEveryLevel () {
        RaceScene scene = StartRun(RaceScene.Kind.Single);
        GameData.boostLevel[20] = 2;
        GameData.boostLevel[21] = 1;

        scene.control.ReturnBoostCost();

        // Three levels are set in all, two in slot 20 and one in slot 21, and the expected bucks
        // add three amounts.
        Assert.Equal(100 + 200 + 150, DataClass.Instance.userData.bucks);
    }

    [Fact]
    public void PauseMenuOpensOnResumeAndBackKeyToggles () {
        RaceScene scene = StartRun(RaceScene.Kind.VR);
        GameObject pause = scene.ui.GetObject("inGamePause");

        // The pause menu opens only when the app resumes after SetPauseMenuEnable(true) and with
        // timeScale not zero. Leaving the app, or resuming while time is stopped, keeps it closed.
        Engine.ApplicationPause(false);
        Assert.False(pause.activeSelf);
        scene.control.SetPauseMenuEnable(true);
        Engine.ApplicationPause(true);
        Assert.False(pause.activeSelf);
        Time.timeScale = 0f;
        Engine.ApplicationPause(false);
        Assert.False(pause.activeSelf);
        Time.timeScale = 1f;
        Engine.ApplicationPause(false);
        Assert.True(pause.activeSelf);

        // Each BackEvent flips the menu, closing it here and opening it again on the next call.
        scene.hud.gameObject.SendMessage("BackEvent");
        Assert.False(pause.activeSelf);
        scene.hud.gameObject.SendMessage("BackEvent");
        Assert.True(pause.activeSelf);
    }

    [Fact]
    public void SledCameraTurnsOnAndOffAndTreesFaceIt () {
        RaceScene scene = new RaceScene(RaceScene.Kind.Single, DCGameMode.Bobsleigh);

        scene.control.SledCamDisable();
        Assert.False(scene.cams.cam.gameObject.activeSelf);
        scene.control.SledCamEnable();
        Assert.True(scene.cams.cam.gameObject.activeSelf);
        scene.control.TreeFaceToSledCam();
        Assert.Equal(-90f, scene.cams.trees[1].localEulerAngles.y, 3);
    }

    [Fact]
    public void RenderOrderSetsTheSortingOrderOnEnable () {
        Engine.Reset();
        // Fields are set before SetActive(true) so that OnEnable, which the stub sends when the
        // object turns active, reads them.
        RenderOrder renderOrder = RaceScene.Add<RenderOrder>("ui", null, false);
        renderOrder.render = renderOrder.gameObject.AddComponent<Renderer>();
        renderOrder.order = 7;

        renderOrder.gameObject.SetActive(true);

        Assert.Equal(7, renderOrder.render.sortingOrder);
    }

    [Fact]
    public void AdBridgeCallsReachTheActivityButNotInTheWindowsEditor () {
        // The activity is fetched first. While the platform is the Windows editor, the plugin
        // calls must leave it untouched.
        CaulyActivity activity = CaulyActivity.instance();
        Application.platform = RuntimePlatform.WindowsEditor;
        CaulyPlugin.InitActivity("receiver", "code", true);
        CaulyPlugin.ShowBanner();
        Assert.Null(activity.code);
        Assert.False(activity.bannerShown);

        Application.platform = RuntimePlatform.Android;
        CaulyPlugin.InitActivity("receiver", "code", true);
        CaulyPlugin.SetupBanner(false);
        CaulyPlugin.ShowBanner();
        CaulyPlugin.LoadInterstitial();
        CaulyPlugin.ShowInterstitial();
        CaulyPlugin.LoadNativeAd();
        CaulyPlugin.SendImpressInform();
        CaulyPlugin.DestroyApp();
        // The three init arguments are joined so that one comparison checks them all.
        Assert.Equal("receiver/code/True", activity.receiveName + "/" + activity.code + "/" + activity.isVertical);
        Assert.True(activity.bannerSetUp && !activity.bannerUp && activity.bannerShown && activity.interstitialShown && activity.nativeOpen && activity.destroyed);
        Assert.Equal(1, activity.impressions);
        CaulyPlugin.HideBanner();
        CaulyPlugin.CloseNativeAd();
        Assert.False(activity.bannerShown || activity.nativeOpen);
    }

    [Fact]
    public void RotatorTurnsBySpeedTimesTime () {
        Engine.Reset();
        // Engine.Reset sets the clock to zero. The expected angle uses Time.time rather than 1
        // because Frames can run past one second by part of a frame.
        ActRotatorExample rotator = new GameObject("cube").AddComponent<ActRotatorExample>();

        Frames(1f);

        Assert.Equal(rotator.speed * Time.time, rotator.transform.localEulerAngles.y, 3);
    }
}
