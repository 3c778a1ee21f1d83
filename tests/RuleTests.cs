/*
 * Exercises the game rules through RaceScene, its control, path and VS parts, and the static
 * GameData and DataClass state. Each test builds a scene or data object, drives it with pushes,
 * frames, hits or set times, and asserts the numbers the rules return. Several tests write
 * GameData fields directly before asking for a result, so within each test the order of those
 * writes and calls matters.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules those plays rest on.
/// </summary>
public class RuleTests : GameTest {
    [Fact]
    public void SetPhaseTimeTellsSlowerFasterThanLastAndBest () {
        StageData stage = new StageData();

        // Returns 2 for a time under the phase's best, 1 for one under only the last time, and 0
        // otherwise. The first 12 s sets both, so 11 gives 2, 13 gives 0, and then 12 gives 1
        // because it beats the last 13.
        Assert.Equal(0, stage.SetPhaseTime(0, 12f, 0.25f));
        Assert.Equal(2, stage.SetPhaseTime(0, 11f, 0.25f));
        Assert.Equal(0, stage.SetPhaseTime(0, 13f, 0.25f));
        Assert.Equal(1, stage.SetPhaseTime(0, 12f, 0.25f));
        Assert.Equal(0, stage.SetPhaseTime(0, 12f, 0.25f));
        // The last time keeps the latest 12 while the best keeps 11.
        Assert.Equal(12f, stage.GetLastPhaseTime(0));
        Assert.Equal(11f, stage.GetBestPhaseTime(0));
        // Recording phase 2 leaves the unrecorded phase 1 at 0.
        Assert.Equal(0, stage.SetPhaseTime(2, 30f, 0.75f));
        Assert.Equal(0f, stage.GetLastPhaseTime(1));
    }

    [Fact]
    public void PushCapsHoldForMissesManualAndAutoPush () {
        RaceScene scene = StartRun(RaceScene.Kind.Single);
        // Forty strong pushes stop at the start cap rather than growing.
        for(int i = 0; i < 40; i++) scene.control.PushAction(2);
        Assert.Equal(AppData.Instance.startPushMaxSpeed, scene.path.maxSpeed);

        // With boostLevel[21] set, the same pushes reach the higher auto cap. One push of -1
        // brings it back to the start cap, and ten more leave it at 0.5.
        GameData.boostLevel[21] = 1;
        for(int i = 0; i < 40; i++) scene.control.PushAction(2);
        Assert.Equal(AppData.Instance.startPushAutoMaxSpeed, scene.path.maxSpeed);
        scene.control.PushAction(-1);
        Assert.Equal(AppData.Instance.startPushMaxSpeed, scene.path.maxSpeed);
        for(int i = 0; i < 10; i++) scene.control.PushAction(-1);
        Assert.Equal(0.5f, scene.path.maxSpeed);

        // Once the run state is Run, pushes no longer change maxSpeed.
        scene.control.runState = SubGameControl.RunState.Run;
        scene.control.PushAction(2);
        Assert.Equal(0.5f, scene.path.maxSpeed);
    }

    [Theory]
    [InlineData(0, 29f, 3)]
    [InlineData(0, 32f, 2)]
    [InlineData(0, 35f, 1)]
    [InlineData(0, 37f, 0)]
    [InlineData(1, 29f, 1)]
    public void MedalColourFollowsTheStageTimes (int stage, float record, int medal) {
        // The record is endTime minus startTime. On stage 0, 29 s earns 3, 32 earns 2, 35 earns 1
        // and 37 earns none, while stage 1 gives only 1 for 29 s, so the limits depend on the
        // stage.
        new RaceScene(RaceScene.Kind.Single, DCGameMode.Luge, stage);
        GameData.startTime = 10f;
        GameData.endTime = 10f + record;

        Assert.Equal(medal, GameData.GetMedalColor());
    }

    [Fact]
    public void EachCheckAfterARunReportsOnce () {
        new RaceScene(RaceScene.Kind.Single, DCGameMode.Bobsleigh);
        DataClass data = DataClass.Instance;
        GameData.startTime = 0f;
        GameData.endTime = 29f;

        // Each check reports true once for a result and false when asked again.
        Assert.True(data.IsNewRecord());
        Assert.False(data.IsNewRecord());
        Assert.True(data.IsNewGoldMedal());
        Assert.False(data.IsNewGoldMedal());
        Assert.False(data.IsTrackAllClear());
        // Setting stage 1's best to 24 s turns the track-clear and all-gold checks true once each.
        data.GetSelectedSeasonData().stageData[1].bestTime = 24f;
        Assert.True(data.IsTrackAllClear());
        Assert.False(data.IsTrackAllClear());
        Assert.True(data.IsTrackAllGold());
        Assert.False(data.IsTrackAllGold());
        Assert.False(data.IsNewLevel());
        // 500 exp raises the level. One item then unlocks, and Saved.unlockedItems holds item 10.
        data.userData.exp = 500;
        Assert.True(data.IsNewLevel());
        Assert.False(data.IsNewLevel());
        Assert.Equal(1, data.GetNewItemUnlockNum());
        Assert.Equal(0, data.GetNewItemUnlockNum());
        Assert.Equal(new[] { 10 }, Saved.unlockedItems);

        // In bonus play, a coin count counts as a new record.
        GameData.selectedGameType = DCGameType.Bonus;
        GameData.BonusCoin = 3;
        Assert.True(data.IsNewRecord());
        Assert.False(data.IsNewRecord());
        GameData.selectedGameType = DCGameType.ChampionCup;
        // The champion cup record starts with one 30 s heat. After these checks its first three
        // times sum to 29 + 29 + 30, and one more 30 s heat makes the bonus reward report true
        // once.
        GameData.currentTrackHeatData = new TrackHeatData { records = { new TrackHeatRecord { isPlayer = true, times = { 30f } } } };
        Assert.False(data.IsNewRecord());
        Assert.False(data.IsNewChampionBonusReward());
        Assert.True(data.IsNewRecord());
        Assert.Equal(29f + 29f + 30f, GameData.currentTrackHeatData.GetPlayerRecord().SumOfTime(3));
        GameData.currentTrackHeatData.GetPlayerRecord().times.Add(30f);
        Assert.True(data.IsNewChampionBonusReward());
        Assert.False(data.IsNewChampionBonusReward());
    }

    [Fact]
    public void HeatsRankBySumOfTheFirstHeats () {
        TrackHeatRecord a = new TrackHeatRecord { times = { 10f, 10f, 30f } };
        TrackHeatRecord b = new TrackHeatRecord { times = { 12f, 12f, 12f } };
        TrackHeatRecord c = new TrackHeatRecord { times = { 11f, 11f, 5f } };
        TrackHeatData heats = new TrackHeatData { records = { a, b, c } };

        // Ranks use the sum of the first n times. For two heats, a 20, c 22 and b 24 give ranks 1,
        // 3, 2. For three heats, c 27, b 36 and a 50 reverse that order.
        heats.SortingListByRankingOrder(2);
        Assert.Equal(new[] { 1, 3, 2 }, new[] { a.rankNum, b.rankNum, c.rankNum });
        heats.SortingListByRankingOrder(3);
        Assert.Equal(new[] { 3, 2, 1 }, new[] { a.rankNum, b.rankNum, c.rankNum });
    }

    [Fact]
    public void VSRankCountsRivalsAheadAndFinishes () {
        RaceScene scene = StartRun(RaceScene.Kind.VS);
        // The player sits at 0.2 with rivals at 0.5, 0.3 and 0.1, none racing, so two are ahead
        // and the rank is 3. The high and low rankers are the neighbours just ahead and just
        // behind.
        scene.path.GameEnd();
        scene.path.percentage = 0.2f;
        VSPlayerManager[] rivals = scene.vs.players;
        float[] ptg = { 0.5f, 0.3f, 0.1f };
        for(int i = 0; i < 3; i++) {
            rivals[i].isRacing = false;
            rivals[i].percentage = ptg[i];
        }

        Engine.Frame(RaceScene.FrameTime);
        Assert.Equal(3, scene.vs.playerRank);
        Assert.Same(rivals[1], scene.vs.GetHighRanker());
        Assert.Same(rivals[2], scene.vs.GetLowRanker());

        // After these two goals the rank becomes 2, with rivals[0] just ahead and rivals[1] just
        // behind.
        scene.vs.GameGoal(0, 20f);
        scene.vs.GameGoal(4, 25f);
        Engine.Frame(RaceScene.FrameTime);
        Assert.Equal(2, scene.vs.playerRank);
        Assert.Same(rivals[0], scene.vs.GetHighRanker());
        Assert.Same(rivals[1], scene.vs.GetLowRanker());
    }

    [Fact]
    public void BlockHitsCostAHeartOncePerSecondAndEndTheRunAtZero () {
        RaceScene scene = StartRun(RaceScene.Kind.Bonus);
        scene.fsm.SendEvent("ON");
        GameObject block = new GameObject("block");
        // Seconds waited before each hit, and hearts expected after it. The 0.5 s gap costs
        // nothing, while the 0.7 s gap after it, 1.2 s past the last counted hit, costs one. At
        // zero hearts the FSM moves from run to goal and stays there.
        float[] hits = { 2f, 0.5f, 0.7f, 1.5f, 1.5f };
        int[] hearts = { 2, 2, 1, 0, 0 };

        for(int i = 0; i < hits.Length; i++) {
            Frames(hits[i]);
            scene.control.SledHitBlock(block);
            Assert.Equal(hearts[i], GameData.BonusHeart);
            Assert.Equal(hearts[i] > 0 ? "run" : "goal", scene.fsm.ActiveStateName);
        }
        Assert.True(GameData.bonusProgress > 0f);
    }

    [Fact]
    public void HeadTiltPastTheDeadZoneSteers () {
        RaceScene scene = StartRun(RaceScene.Kind.VR);
        scene.fsm.SendEvent("ON");
        Transform head = scene.head.transform;
        // Z tilts of 10 and 350 lie inside the dead zone. A tilt of 20 steers to -1, and 340,
        // twenty degrees the other way, steers to 1.
        float[] tilts = { 20f, 10f, 350f, 340f };
        int[] axes = { -1, 0, 0, 1 };

        for(int i = 0; i < tilts.Length; i++) {
            head.localEulerAngles = new Vector3(0f, 0f, tilts[i]);
            Engine.Frame(RaceScene.FrameTime);
            Assert.Equal(axes[i], GameData.controlAxis);
        }
        // Steering raises horAxis, and after two level seconds it settles back to 0.
        Assert.True(GameData.horAxis > 0f);
        head.localEulerAngles = Vector3.zero;
        Frames(2f);
        Assert.Equal(0f, GameData.horAxis);
    }

    [Fact]
    public void HudShowsFourTimesTheSledSpeed () {
        RaceScene scene = StartRun(RaceScene.Kind.VR);
        // With auto push off and no acceleration, the speed holds at 10.
        scene.vrAutoPush.SetActive(false);
        scene.path.acceleration = 0f;
        scene.path.currentSpeed = scene.path.maxSpeed = 10f;
        Frames(1f);

        // The text is stripped of its size tag and unit and split at the point, with the fraction
        // read as hundredths, so a speed of 10 must show as about 40.00.
        string[] speed = scene.hud.speedText.text.Replace("<size=48>", "").Replace("km/h</size>", "").Split('.');
        Assert.InRange(int.Parse(speed[0]) + int.Parse(speed[1]) / 100f, 39.9f, 40.01f);
    }
}
