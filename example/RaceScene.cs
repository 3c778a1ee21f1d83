/*
 * Builds the game objects and components of one race scene, wires a PlayMakerFSM whose states call
 * SubGameControl in a fixed order, then drives it frame by frame. The constructor fills GameData
 * as the menu would and creates the prefabs, dialogs, UI popups, track, camera points, rivals and
 * control object. It wires the FSM last because the states' actions use those fields. Play enters
 * "load" and calls Frame until the FSM reaches "done" or Time.time passes 300 s. Each Frame acts
 * on the state that was active before the engine ticked: pushes, gates, the curve, blocks, coins
 * and the END event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for one run, as Unity and PlayMaker would: builds the objects a race
/// scene holds from the game's own classes, wires the FSM graph that calls SubGameControl in order,
/// sets what the menu would, then runs frames while playing the user's part (taps, head tilt, back
/// key, leaving the app, closing dialogs) and the physics' part (gates, a curve zone, blocks, coins).
/// </summary>
public class RaceScene {
    public enum Kind { Single, VS, ChampionCup, Bonus, Replay, VR }
    /// <summary>
    /// Thirty frames per simulated second; Frame passes this to Engine.Frame and also uses it to
    /// detect a whole-second crossing.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    /// <summary>
    /// The curve zone as fractions of the path: from 0.40 up to, but not including, 0.45.
    /// </summary>
    public const float CurveStart = 0.4f, CurveEnd = 0.45f;
    /// <summary>
    /// Ascending path fractions at which a bonus run hits each block or coin. Frame handles at most
    /// one of each per frame, so the 0.3 and 0.301 blocks fire on separate frames at the earliest.
    /// </summary>
    public static readonly float[] BlockPtg = { 0.3f, 0.301f, 0.5f, 0.6f, 0.7f }, CoinPtg = { 0.2f, 0.35f, 0.55f, 0.8f };

    public readonly Kind kind;
    /// <summary>
    /// Every line Print has written, in order.
    /// </summary>
    public readonly List<string> lines = new List<string>();
    public SubGameControl control;
    public PlayMakerFSM fsm;
    public PathMoveControl path;
    public TrackSpecControl spec;
    public CamControl cams;
    public VSControl vs;
    public GameObjectProvider ui;
    public GameObject uiAnchor, accFx, vrGoal, vrAutoPush;
    public VRHeadControll head;
    public VRPlayHudUI hud;
    public VrControlTipUI tip;
    GameObject assets;
    PrefabProvider prefabs;
    /// <summary>
    /// gate, block and coin index the next split, block and coin to fire; lastTap is the last tap
    /// slot handled, -1 before the first.
    /// </summary>
    int gate, block, coin, lastTap = -1;
    /// <summary>
    /// Time.time when the goal state's action ran; Frame sends END three seconds later.
    /// </summary>
    float goalTime;
    /// <summary>
    /// Set once the single run's leave and resume, or the VR back-key presses, have been played, so
    /// each happens once per run.
    /// </summary>
    bool paused;
    bool bonus { get { return kind == Kind.Bonus; } }

    /// <summary>
    /// Order matters. DataClass must exist before SelectInMenu reads its user data. The track must
    /// exist before the god-mode model and camera points are placed on it. WireFsm runs after
    /// BuildVR because its states use vrAutoPush and vrGoal.
    /// </summary>
    public RaceScene (Kind kind, DCGameMode mode, int stage = 0) {
        this.kind = kind;
        Engine.Reset();
        // VR, VS and Replay load their own scene names; Single, ChampionCup and Bonus load "game".
        SceneManager.LoadScene(kind == Kind.VR ? "vrMode" : kind == Kind.VS ? "vsGame" : kind == Kind.Replay ? "replay" : "game");
        Add<StartFlag>("startFlag");
        Add<AppData>("appData");
        Add<SettingData>("settingData");
        Add<DataClass>("dataClass");
        SelectInMenu(mode, stage);

        prefabs = Add<PrefabProvider>("prefabs");
        // Prefabs are parented under this inactive object, so none of them is active in the
        // hierarchy.
        assets = Obj("assets", null, false);
        BuildRider();
        BuildDialogs();
        Prefab<Transform>("ptc-getBlock");
        Prefab<Transform>("ptc-getCoin");
        uiAnchor = Obj("UIAnchor");
        ui = Add<GameObjectProvider>("ui");
        // These five are created inactive and registered with the ui provider, where later code
        // finds them by name through GetObject.
        foreach(string name in new[] { "inGamePause", "medalPos", "rank-replay", "vsRivalPos", "rankerPos" }) ui.objects.Add(Obj(name, null, false));
        ui.objects.Add(Add<AutoPushActiveUI>("autoPushActive", null, false).gameObject);
        PhaseUI<PhaseTimeUI>("phaseTime");
        PhaseUI<PhaseTimeUI>("phaseTime-champ");
        // The VS popup also gets a rank label, created under it after PhaseUI has registered it.
        PhaseUI<PhaseTimeVSUI>("phaseTime-vs").rankText = Label("rank", ui.GetObject("phaseTime-vs"));

        BuildTrack(mode);
        accFx = Obj("accFx", null, false);
        Add<SledAccFx>("sledAccFx").fx = accFx;
        // The model is parented under path.sledObj, which BuildTrack has just created.
        Add<SledGodModAnimation>("godMode").model = Obj("sledModel", path.sledObj);
        vs = Add<VSControl>("vsControl");
        // Four rivals with fixed speeds 9, 11, 13 and 14, named rival0 to rival3 by index.
        vs.players = new[] { 9f, 11f, 13f, 14f }.Select((speed, i) => { VSPlayerManager rival = Add<VSPlayerManager>("rival" + i); rival.speed = speed; return rival; }).ToArray();

        // Created inactive so that, by Unity's rules, the two components' Awake runs only at
        // SetActive(true), after control.fsm is assigned.
        GameObject controlObj = Obj("gameControl", null, false);
        control = controlObj.AddComponent<SubGameControl>();
        fsm = controlObj.AddComponent<PlayMakerFSM>();
        control.fsm = fsm;
        controlObj.SetActive(true);
        if(kind == Kind.VR) BuildVR();
        WireFsm();

        // The Renderer and order are set while the object is inactive; after activation the
        // renderer's sortingOrder is printed.
        RenderOrder decal = Add<RenderOrder>("trackDecal", null, false);
        decal.render = decal.gameObject.AddComponent<Renderer>();
        decal.order = 5;
        decal.gameObject.SetActive(true);
        Print("render order: " + decal.render.sortingOrder);
    }

    /// <summary>
    /// A champion cup as the menu starts it: the rivals' three heat times, the champion's top time.
    /// </summary>
    public static void NewChampionCup () {
        // Replaces any previous cup. The player starts with no times, and each rival has the same
        // time in all three heats: 26, 31 or 36 s.
        GameData.currentTrackHeatData = new TrackHeatData();
        GameData.currentTrackHeatData.records.Add(new TrackHeatRecord { name = "you", isPlayer = true });
        foreach(float heat in new[] { 26f, 31f, 36f }) {
            GameData.currentTrackHeatData.records.Add(new TrackHeatRecord { name = "rival " + heat, times = { heat, heat, heat } });
        }
        // The champion's best is 26 s, equal to the fastest rival's heat time.
        GameData.championCupTopTime = new List<float> { 26f };
    }

    void SelectInMenu (DCGameMode mode, int stage) {
        GameData.selectedGameMode = mode;
        GameData.selectedGameType = kind == Kind.VS ? DCGameType.VS : kind == Kind.ChampionCup ? DCGameType.ChampionCup : kind == Kind.Bonus ? DCGameType.Bonus : DCGameType.Single;
        GameData.selectedSeasonNum = 0;
        GameData.selectedStageNum = stage;
        GameData.isReplayMode = kind == Kind.Replay;
        GameData.currentPhaseNum = 0;
        GameData.BonusCoin = 0;
        GameData.BonusHeart = 3;
        GameData.horAxis = 0f;
        GameData.controlAxis = 0;
        GameData.destinationPoint = 0f;
        GameData.boostLevel.Clear();
        GameData.currentVSPlayerCount = kind == Kind.VS ? 3 : 0;
        // Slots 0 to 3 each hold the single item 1. Slot 4 takes an array copy of the user's
        // equipped item ids.
        for(int i = 0; i < 4; i++) GameData.slotItems[i] = new[] { 1 };
        GameData.slotItems[4] = DataClass.Instance.userData.equippedItems.ToArray();
    }

    void BuildRider () {
        // The rider prefab carries an Animator. Its five outfits and the VR mount hang under it,
        // with camMount under the mount.
        GameObject rider = Prefab<Animator>("rider").gameObject;
        CharOutfit outfit = rider.AddComponent<CharOutfit>();
        outfit.outfits = Enumerable.Range(0, 5).Select(i => Obj("outfit" + i, rider.transform)).ToArray();
        Obj("char-head", rider.transform);
        outfit.vrCamMountAnchor = Obj("vrMount", rider.transform).transform;
        Obj("camMount", outfit.vrCamMountAnchor);
    }

    void BuildDialogs () {
        DlgUnlock unlock = Prefab<DlgUnlock>("unlockDlg");
        unlock.nameText = Label("name", unlock);
        NewLevelDlg level = Prefab<NewLevelDlg>("newLevelDlg");
        level.levelText = Label("level", level);
        foreach(string name in new[] { "newRecordDlg", "newBonusRecordDlg" }) {
            NewRecordDlg record = Prefab<NewRecordDlg>(name);
            record.recordText = Label("record", record);
            record.oldRecordText = Label("oldRecord", record);
        }
        // ChampionRewardDlg derives from BucksRewardDlg, so it shares the three labels wired in
        // this loop.
        foreach(BucksRewardDlg reward in new[] { Prefab<BucksRewardDlg>("bucksRewardDlg"), Prefab<BucksRewardDlg>("coinExpRewardDlg"),
            Prefab<BucksRewardDlg>("bucksExpRewardDlg"), Prefab<ChampionRewardDlg>("championBonusRewardDlg") }) {
            reward.titleText = Label("title", reward);
            reward.bucksText = Label("bucks", reward);
            reward.expText = Label("exp", reward);
        }
    }

    void BuildTrack (DCGameMode mode) {
        path = Add<PathMoveControl>("track");
        // Four points dropping 60 units over 330 forward; the end anchor and camera points are
        // placed on it through PointAt.
        path.path = new[] { new Vector3(0f, 0f, 0f), new Vector3(0f, -20f, 120f), new Vector3(60f, -40f, 220f), new Vector3(60f, -60f, 330f) };
        path.sledObj = Obj("sled").transform;
        spec = Add<TrackSpecControl>("trackSpec");
        spec.standbyAnchor = Obj("standby").transform;
        spec.endAnchor = Obj("endPoint").transform;
        // The end anchor sits at the fraction trackEndCamPtg along the path.
        spec.endAnchor.position = path.PointAt(spec.trackEndCamPtg);
        spec.podium = Obj("podium");
        spec.eventCams = new[] { Obj("titleCam"), Obj("introCam"), Obj("endCam") };

        // Luge gets a LugeOutfit with a stand; bobsleigh and skeleton get a plain SledOutfit named
        // after the mode.
        SledOutfit sled = mode == DCGameMode.Luge ? Add<LugeOutfit>("luge", path.sledObj) : Add<SledOutfit>(mode.ToString(), path.sledObj);
        sled.seats = new[] { Obj("seat0", sled.transform).transform, Obj("seat1", sled.transform).transform };
        sled.breakPtc = Obj("breakPtc", sled.transform, false);
        if(sled is LugeOutfit) (sled as LugeOutfit).stand = Obj("stand", sled.transform);

        cams = Add<CamControl>("camControl");
        cams.camPoints = Enumerable.Range(0, 9).Select(i => Add<Animator>("camPoint" + i).transform).ToArray();
        // Nine points at fractions 0, 1/8 up to 1, each offset 5 along x and 3 up; for example,
        // point 4 sits above PointAt(0.5).
        for(int i = 0; i < 9; i++) cams.camPoints[i].position = path.PointAt(i / 8f) + new Vector3(5f, 3f, 0f);
        cams.cam = Obj("sledCam").transform;
        cams.trees = new[] { Obj("tree0").transform, Obj("tree1").transform };
        // The second tree stands 10 along x; Play prints this tree's Y turn after TreeToCam.
        cams.trees[1].position = new Vector3(10f, 0f, 0f);
    }

    /// <summary>
    /// The head, HUD, track name, tip and indicator are built inactive, wired, then activated
    /// together in one loop. The goal panel and auto push stay inactive until FSM states show them.
    /// </summary>
    void BuildVR () {
        FollowCam mainCam = Add<FollowCam>("MainCamAnchor");
        head = Add<VRHeadControll>("head", mainCam.transform, false);
        head.controlSound = head.gameObject.AddComponent<AudioSource>();
        head.controlMaxVolume = 0.8f;
        // Pitch rises linearly from 0.8 at 0 to 1.2 at 2.
        head.controlPitch = AnimationCurve.Linear(0f, 0.8f, 2f, 1.2f);
        hud = Add<VRPlayHudUI>("hud", null, false);
        hud.timeText = Add<TextMesh>("hudTime", hud.transform);
        hud.speedText = Add<TextMesh>("hudSpeed", hud.transform);
        VRGoalUI goal = Add<VRGoalUI>("vrGoal", null, false);
        goal.trackNameText = Label("trackName", goal);
        goal.timeNumText = Label("time", goal);
        VrTrackNameUI trackName = Add<VrTrackNameUI>("vrTrackName", null, false);
        trackName.trackNameText = Label("trackName", trackName);
        tip = Add<VrControlTipUI>("vrTip", null, false);
        tip.tipTab = Add<DCTab>("tipTab", tip.transform);
        tip.tipTab.tabs = new[] { Obj("tipRight", tip.transform), Obj("tipLeft", tip.transform) };
        tip.noiseMoveAnchor = tip.tipTab.transform;
        VRTurnAccelIndicator indicator = Add<VRTurnAccelIndicator>("turnIndicator", null, false);
        indicator.circleGauge = Add<SpriteCircleGauge>("gauge", indicator.transform);
        indicator.trans = indicator.circleGauge.transform;
        indicator.actionFxTrans = Obj("actionFx", indicator.transform).transform;
        indicator.anchor = Obj("hint", indicator.transform, false);
        foreach(MonoBehaviour part in new MonoBehaviour[] { head, hud, trackName, tip, indicator }) part.gameObject.SetActive(true);
        vrGoal = goal.gameObject;
        vrAutoPush = Add<VRAutoPush>("vrAutoPush", null, false).gameObject;
    }

    /// <summary>
    /// The scene's FSM graph for the kind of run: "run" is the racing state, "done" the last.
    /// </summary>
    void WireFsm () {
        // Each AddState takes a state's action, one event name and the state that event leads to.
        bool vr = kind == Kind.VR, replay = kind == Kind.Replay, bonus = kind == Kind.Bonus;
        fsm.AddState("load", control.BGTrackLoaded, "CONTINUE", "intro");
        // The intro is chosen in the order bonus, replay, VR; VS, Single and ChampionCup use
        // GameIntro. The cast gives the conditional a common delegate type.
        fsm.AddState("intro", bonus ? control.BonusGameIntro : replay ? control.ReplayGameIntro : vr ? control.VRGameIntro : (Action)control.GameIntro, "FINISHED", "ready");
        // Besides the ready call, this state enables the sled camera and turns the trees toward
        // it.
        fsm.AddState("ready", () => { if(vr) control.GameVRReady(); else control.GameReady(); control.SledCamEnable(); control.TreeFaceToSledCam(); }, "FINISHED", "go");
        fsm.AddState("go", control.GameGo, "FINISHED", "push");
        fsm.AddState("push", () => {
            if(replay) control.ReplayPush(); else control.GamePush();
            control.PopAutoPushBonusAtived();
            // The auto-push object is shown during the push and hidden again on entering run.
            if(vr) vrAutoPush.SetActive(true);
        }, "ON", "run");
        fsm.AddState("run", () => {
            if(vr) vrAutoPush.SetActive(false);
            if(bonus) control.BonusGameOn(); else if(replay) control.GameReplayOn(); else if(vr) control.GameVROn(); else control.GameOn();
        }, "GOAL", "goal");
        fsm.AddState("goal", () => {
            // Recorded so Frame can send END three seconds on.
            goalTime = Time.time;
            if(vr) { control.GameVRGoal(); vrGoal.SetActive(true); } else control.GameGoal();
        }, "END", "end");

        // Dialog states follow end in this order. Single gets dialog0 to dialog5, ChampionCup two,
        // Bonus one, and VS, Replay and VR none, so their end leads straight to done.
        List<Action> dialogs = new List<Action>();
        if(kind == Kind.Single) dialogs.AddRange(new Action[] { control.PopNewRecordDlg, control.PopNewGoldRewardDlg, control.PopTrackAllClearRewardDlg,
            control.PopTrackAllGoldRewardDlg, control.PopNewLevelDlg, control.PopItemUnlockDlg });
        if(kind == Kind.ChampionCup) dialogs.AddRange(new Action[] { control.PopNewChampionRecordDlg, control.PopChampionBonusRewardDlg });
        if(bonus) dialogs.Add(control.PopNewBonusRecordDlg);
        fsm.AddState("end", () => {
            if(kind == Kind.VS) control.GameVSEnd(); else if(replay) control.GameReplayEnd(); else if(bonus) control.GameBonusEnd(); else control.GameEnd();
            control.SledCamDisable();
        }, "FINISHED", dialogs.Count > 0 ? "dialog0" : "done");
        // Each dialog's NEXT leads to the next dialog or, after the last one, to done;
        // DCDialog.Close is what sends NEXT.
        for(int i = 0; i < dialogs.Count; i++) fsm.AddState("dialog" + i, dialogs[i], "NEXT", i + 1 < dialogs.Count ? "dialog" + (i + 1) : "done");
        // done has no action and no transition; Play's loop stops once it is active.
        fsm.AddState("done", null);
    }

    /// <summary>
    /// Loads the track and runs frames until the FSM is done (five minutes at most).
    /// </summary>
    public void Play () {
        // Starts at load; every later transition comes from the control, a closed dialog or an
        // event Frame sends.
        fsm.SetState("load");
        while(fsm.ActiveStateName != "done" && Time.time < 300f) Frame();
        // In VR the goal panel's Text fields are printed, joined by " | ".
        if(kind == Kind.VR) Print("goal: " + Texts(vrGoal.GetComponent<VRGoalUI>()));
        // A summary of the run: game record, medal, the rider Animator's last animation, bucks,
        // level, sled camera state and the second tree's turn.
        Print(string.Format("time {0:0.00}  medal {1}  pose {2}  bucks {3}  level {4}  sled cam {5}  tree turned {6:0}°", GameData.GetGameRecord(),
            GameData.GetMedalColor(), GameData.currentPlayerModel.GetComponent<Animator>().lastPlayed, DataClass.Instance.userData.bucks,
            DataClass.Instance.userData.Level, cams.cam.gameObject.activeSelf, cams.trees[1].localEulerAngles.y));
    }

    /// <summary>
    /// One frame, then the user's and the physics' part for the state the frame began in.
    /// </summary>
    public void Frame () {
        // Read before the tick, so the actions below follow the state the frame began in, even if
        // the tick changed it.
        string state = fsm.ActiveStateName;
        Engine.Frame(FrameTime);
        float ptg = path.percentage;
        // Push time is counted from GameData.startTime.
        if(state == "push") Push(Time.time - GameData.startTime);
        if(state == "run") {
            // At most one gate per frame, and gate++ fires each phase once; with phasePtg {0.25,
            // 0.5}, gate 0 fires on the first frame with ptg ≥ 0.25.
            if(gate < spec.phasePtg.Length && ptg >= spec.phasePtg[gate]) PassGate(gate++);
            Curve(ptg);
            // Each hit gets a new object, block0, block1 and so on.
            if(bonus && block < BlockPtg.Length && ptg >= BlockPtg[block]) control.SledHitBlock(Obj("block" + block++));
            if(bonus && coin < CoinPtg.Length && ptg >= CoinPtg[coin]) control.SledHitCoin(Obj("coin" + coin++));
            // A single run leaves and resumes the app once, on the first frame after gate 0 has
            // passed.
            if(kind == Kind.Single && gate == 1 && !paused) LeaveAndResume();
            // VR presses back twice after the first gate, printing the pause menu's state between
            // the presses.
            if(kind == Kind.VR && gate == 1 && !paused) { paused = true; hud.gameObject.SendMessage("BackEvent"); Print("back key: pause " + ui.GetObject("inGamePause").activeSelf); hud.gameObject.SendMessage("BackEvent"); }
        }
        if(state == "goal" && Time.time > goalTime + 3f) fsm.SendEvent("END");
        // A dialog parented under uiAnchor is closed on the frame it appears, first child first.
        if(uiAnchor.transform.childCount > 0) CloseDialog(uiAnchor.transform.GetChild(0).GetComponent<DCDialog>());
        // True when Time.time and its value one frame earlier truncate to different whole seconds,
        // so Status prints about once per second.
        if((int)Time.time != (int)(Time.time - FrameTime)) Status();
    }

    /// <summary>
    /// Taps every 0.3 s for 1.5 s (a miss among them), then the hot push.
    /// </summary>
    void Push (float pushTime) {
        // Slots are 0.3 s wide; pushTime 0.65 s gives 0.65 / 0.3 ≈ 2.17, so tap 2.
        int tap = (int)(pushTime / 0.3f);
        // VR taps nothing here. Slots past 5 return, and so does a slot already handled, so each
        // tap fires once.
        if(kind == Kind.VR || tap > 5 || tap == lastTap) return;
        lastTap = tap;
        if(tap < 5) {
            // The slot's value from this table goes to PushAction, and the resulting speed cap is
            // printed.
            control.PushAction(new[] { 2, 1, -1, 2, 0 }[tap]);
            Print(string.Format("tap {0}: cap {1:0.00}", tap, path.maxSpeed));
        } else if(bonus) {
            control.PushBonusSetAcc(0.8f);
        } else {
            control.PushHotSetAcc(0.8f);
        }
    }

    void PassGate (int phase) {
        // Bonus and Replay runs return before the popup is read, so they print no split.
        string popup = kind == Kind.VS ? "phaseTime-vs" : kind == Kind.ChampionCup ? "phaseTime-champ" : "phaseTime";
        if(kind == Kind.VS) control.PlayerPassPhaseTriggerVS();
        else if(kind == Kind.ChampionCup) control.PlayerPassPhaseTriggerChamp();
        else if(kind != Kind.Bonus && kind != Kind.Replay) control.PlayerPassPhaseTrigger();
        else return;
        // PhaseTimeVSUI derives from PhaseTimeUI, so this one GetComponent reads any of the three
        // popups.
        PhaseTimeUI split = ui.GetObject(popup).GetComponent<PhaseTimeUI>();
        Print(string.Format("split {0}: {1} {2} {3}", phase, split.timeText.text, split.diffText.text, split.diffText.color));
    }

    /// <summary>
    /// The curve zone tilts the sled 35°; the user steers against it (touch, or head tilt in VR).
    /// </summary>
    void Curve (float ptg) {
        // For example, ptg 0.425 is in the zone, and destinationPoint becomes (0.425 − 0.4) / 0.05
        // + 0.01 = 0.51.
        bool inCurve = ptg >= CurveStart && ptg < CurveEnd;
        if(inCurve) {
            GameData.sledAngle = 35f;
            GameData.trackState = 1;
            GameData.destinationPoint = (ptg - CurveStart) / (CurveEnd - CurveStart) + 0.01f;
            // Steering against the tilt: VR rolls the head 20°, other kinds set controlAxis to -1.
            if(kind == Kind.VR) head.transform.localEulerAngles = new Vector3(0f, 0f, 20f); else GameData.controlAxis = -1;
        } else if(GameData.sledAngle != 0f) {
            control.CheckCurveAccelSuccess();
            Print("curve accel: " + accFx.activeSelf);
            GameData.sledAngle = 0f;
            if(kind == Kind.VR) head.transform.localEulerAngles = Vector3.zero; else GameData.controlAxis = 0;
        }
    }

    /// <summary>
    /// Opens the pause menu, then pauses and resumes the application. It prints whether the pause
    /// menu is shown and quits it.
    /// </summary>
    void LeaveAndResume () {
        paused = true;
        control.SetPauseMenuEnable(true);
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        Print("resumed: pause menu " + ui.GetObject("inGamePause").activeSelf);
        ui.QuitObject(ui.GetObject("inGamePause"));
    }

    void CloseDialog (DCDialog dialog) {
        Print(dialog.gameObject.name + ": " + Texts(dialog));
        // Destroys the dialog and sends NEXT, which moves the FSM to the next dialog or done.
        dialog.Close();
    }

    static string Texts (MonoBehaviour shown) {
        // Reflects over the public fields of type Text and joins their text with " | ", such as a
        // BucksRewardDlg's three labels.
        return string.Join(" | ", shown.GetType().GetFields().Where(f => f.FieldType == typeof(Text)).Select(f => ((Text)f.GetValue(shown)).text));
    }

    void Status () {
        // For example, "  5s run      0.123 speed 12.3": seconds, state padded to eight, path
        // fraction and current speed.
        string line = string.Format("{0,3:0}s {1,-8} {2:0.000} speed {3:0.0}", Time.time, fsm.ActiveStateName, path.percentage, path.currentSpeed);
        if(kind == Kind.VS) line += "  rank " + vs.playerRank;
        if(bonus) line += string.Format("  coins {0} hearts {1}", GameData.BonusCoin, GameData.BonusHeart);
        // VR also shows the HUD texts, steering axis, selected tip tab and whether the turn hint
        // is active.
        if(kind == Kind.VR) line += string.Format("  hud {0} / {1}  steer {2:0.00}  tip {3}  hint {4}", hud.timeText.text, hud.speedText.text, GameData.horAxis,
            tip.tipTab.selectedTab, TurnAccelIndicator.Instance.anchor.activeSelf);
        Print(line);
    }

    public void Print (string line) {
        lines.Add(line);
        Console.WriteLine(line);
    }

    /// <summary>
    /// Each prefab is a child of the inactive assets object, registered with the PrefabProvider. An
    /// existing component of type T is reused; otherwise one is added.
    /// </summary>
    T Prefab<T> (string name) where T : Component {
        GameObject prefab = Obj(name, assets.transform);
        prefabs.prefabs.Add(prefab);
        return prefab.GetComponent<T>() ?? prefab.AddComponent<T>();
    }

    T PhaseUI<T> (string name) where T : PhaseTimeUI {
        // Popups start inactive and are registered with ui so GetObject can find them by name.
        T popup = Add<T>(name, null, false);
        popup.timeText = Label("time", popup);
        popup.diffText = Label("diff", popup);
        ui.objects.Add(popup.gameObject);
        return popup;
    }

    /// <summary>
    /// A label is a Text on a new child object of the owner.
    /// </summary>
    static Text Label (string name, Component owner) {
        return Add<Text>(name, owner.transform);
    }

    static Text Label (string name, GameObject owner) {
        return Add<Text>(name, owner.transform);
    }

    public static T Add<T> (string name, Transform parent = null, bool active = true) where T : Component {
        // Activity is set before AddComponent, so on an inactive object the component's Awake
        // waits for activation.
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static GameObject Obj (string name, Transform parent = null, bool active = true) {
        GameObject obj = new GameObject(name);
        // Activity is set before parenting; a null parent leaves the object at the scene root.
        obj.SetActive(active);
        obj.transform.SetParent(parent);
        return obj;
    }
}
