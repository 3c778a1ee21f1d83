/*
 * Runs a single sled run for the bobsleigh, luge and skeleton modes, and then the result screens
 * that follow it. Public phase methods handle the stages of a run: loading the track and spawning
 * the player, intros, ready, go, push, on, goal and end. Each stage sets music, rider animations,
 * outfits, cameras and the PathMoveControl position and speed. Update moves runState from Push to
 * Run to Goal as the track percentage crosses TrackSpecControl thresholds, sending "ON" and "GOAL"
 * to the fsm. The code sends the fsm "CONTINUE" when loading finishes and "NEXT" whenever a result
 * dialog has nothing to show. State is shared through the static GameData: selected mode and type,
 * the spawned player models, start and end times, and the current phase number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SubGameControl : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points at whichever instance awoke last; the dialog methods check it for
    /// null before sending "NEXT".
    /// </summary>
    public static SubGameControl Instance = null;

    /// <summary>
    /// The state machine this class talks to by events ("CONTINUE", "ON", "GOAL", "NEXT");
    /// SledHitBlock also reads its active state name.
    /// </summary>
    public PlayMakerFSM fsm;

    /// <summary>
    /// Only Update advances runState (Push to Run to Goal); OnEnable resets it to Ready and
    /// GamePush sets Push. SledHitBlock ends a bonus run through the fsm "GOAL" event without
    /// assigning runState.
    /// </summary>
    public enum RunState {
        Ready,
        Push,
        Run,
        Goal
    }
    public RunState runState = RunState.Ready;

    /// <summary>
    /// Listeners get Ready from GameIntro, Push from GamePush, Run from the four *On methods and
    /// Goal from GameGoal and GameVRGoal. The assignments Update makes to runState do not raise it.
    /// </summary>
    public DCAction<RunState> OnRunStateChange = new DCAction<RunState>();
    /// <summary>
    /// Cached in Awake so Update can set the animator float every frame without hashing the string;
    /// GameGo sets the same parameter by name.
    /// </summary>
    private int runMultiplierHash;
    /// <summary>
    /// Animator of the main player model, taken in BGTrackLoaded; every later animation call
    /// depends on that method having run.
    /// </summary>
    private Animator char01Anim;
    /// <summary>
    /// Assigned only for bobsleigh in BGTrackLoaded; other modes never touch it, and Update checks
    /// it for null.
    /// </summary>
    private Animator char02Anim;

    /// <summary>
    /// Season and stage data cached in OnEnable; PlayerPassPhaseTrigger records split times into
    /// both.
    /// </summary>
    private SeasonData currentSeasonData;
    private StageData currentStageData;

    /// <summary>
    /// Static, so its value outlives this component; it gates whether resuming the app opens the
    /// pause menu.
    /// </summary>
    public static bool suspendAndPauseMenuEnable = false;

    void Awake () {
        Instance = this;

        // Hashes the same "runMultiplier" parameter name that GameGo sets by string.
        runMultiplierHash = Animator.StringToHash("runMultiplier");
    }

    public void SetPauseMenuEnable(bool onOff) {
        suspendAndPauseMenuEnable = onOff;
    }

    /// <summary>
    /// Does nothing until StartFlag.isStart is true, leaving runState and the cached data as they
    /// were. GameData.selectedStageNum must be a valid index into the season's stageData, or the
    /// lookup throws.
    /// </summary>
    void OnEnable () {
        if(StartFlag.isStart == false)  return;

        runState = RunState.Ready;

        currentSeasonData = DataClass.Instance.GetSelectedSeasonData();
        currentStageData = currentSeasonData.stageData[GameData.selectedStageNum];
    }

    public void GameStart () {
    }

    /// <summary>
    /// Fires only on resume (pauseStatus false), only while the pause menu is enabled, and only
    /// while timeScale is above zero, so a game that is already paused does not open a second menu.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if(suspendAndPauseMenuEnable && !pauseStatus
            && Time.timeScale > 0f) {
            GameObjectProvider.Instance.StartupObject("inGamePause", null);
        }
    }
    /// <summary>
    /// In replay mode the character comes from GameData with argument 4; otherwise it is the Player
    /// item equipped in the saved user data.
    /// </summary>
    private ItemStatic MyCharacter () {
        ItemStatic character = null;
        if(GameData.isReplayMode) {
            character = GameData.GetEquippedItemStaticOf(4, DCItemType.Player);
        } else {
            character = DataClass.Instance.userData.GetEquippedItemStaticOf(DCItemType.Player);
        }

        return character;
    }
    /// <summary>
    /// Order matters: render settings, then the player models, then their placement, then cameras
    /// and trackers that need the sled and model. "CONTINUE" is sent last, so the fsm only moves on
    /// once GameData.currentPlayerModel exists.
    /// </summary>
    public void BGTrackLoaded () {
        RenderSettingLoader renderControl = GameObject.FindObjectOfType<RenderSettingLoader>();
        if(renderControl != null) {
            renderControl.UpdateRenderSetting();
        }

        ItemStatic character = MyCharacter();
        // Stored in GameData so the intro, ready, goal and end methods reach the same instance;
        // outfit 0 is applied straight after spawning.
        GameData.currentPlayerModel = (GameObject)Instantiate(character.playablePrefab);
        GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(0);
        char01Anim = GameData.currentPlayerModel.GetComponent<Animator>();
        // Bobsleigh spawns a second rider from the same prefab with outfit 1. Other modes clear
        // the sub model, which is why later sub-model access is always guarded by a bobsleigh
        // check.
        if(GameData.selectedGameMode == DCGameMode.Bobsleigh) {
            GameData.currentPlayerSubModel = (GameObject)Instantiate(character.playablePrefab);
            GameData.currentPlayerSubModel.GetComponent<CharOutfit>().UpdateOutfit(1);
            char02Anim = GameData.currentPlayerSubModel.GetComponent<Animator>();
        } else {
            GameData.currentPlayerSubModel = null;
        }

        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            TrackSpecControl.Instance.BobsleighStandbyPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel);
            break;
        case DCGameMode.Luge:
            (SledOutfit.Instance as LugeOutfit).SetPlayerAndStandby(new GameObject[] { GameData.currentPlayerModel });
            break;
        case DCGameMode.Skeleton:
            TrackSpecControl.Instance.SkeletonStandbyPlayer(GameData.currentPlayerModel);
            break;
        }
        TrackSpecControl.Instance.PodiumTurn(false);
        TrackSpecControl.Instance.CamTitle();

        // Tracker and audience controllers are optional in a scene; each is given the sled or
        // player transform only if it exists.
        if(MapTrackerControl.Instance != null) {
            MapTrackerControl.Instance.SetSledObj(PathMoveControl.Instance.sledObj.transform);
        }

        if (AudienceControl.Instance != null)
        {
            AudienceControl.Instance.SetChar(GameData.currentPlayerModel.transform);
        }

        // In the "vrMode" scene the main camera anchor is re-parented under the character's VR
        // mount and offset per mode. It then aims at the sled while following.
        if(SceneManager.GetActiveScene().name.Equals("vrMode")) {
            Transform vrMount = GameData.currentPlayerModel.GetComponent<CharOutfit>().vrCamMountAnchor;
            FollowCam mainCam = GameObject.Find("MainCamAnchor").GetComponent<FollowCam>();
            mainCam.transform.parent = vrMount;
            // Zeroed first so an unlisted mode still sits exactly on the mount.
            mainCam.transform.localPosition = Vector3.zero;
            if(GameData.selectedGameMode == DCGameMode.Luge) {
                mainCam.transform.localPosition = new Vector3( 0f, 0.099f, -0.127f );
            } else if(GameData.selectedGameMode == DCGameMode.Skeleton) {
                mainCam.transform.localPosition = new Vector3( 0f, 0.123f, -0.22f );
            } else if(GameData.selectedGameMode == DCGameMode.Bobsleigh) {
                mainCam.transform.localPosition = new Vector3( 0f, 0.0464f, -0.3075f );
            }

            mainCam.angleTarget = PathMoveControl.Instance.sledObj;
            mainCam.isTacking = true;
        }

        // VS games also set up the rival players before the fsm continues.
        if(GameData.selectedGameType == DCGameType.VS) {
            VSControl.Instance.SettingVSPlayer();
        }

        // Sent through the static Instance rather than this object's own fsm field.
        Instance.fsm.SendEvent ("CONTINUE");
    }

    /// <summary>
    /// Places the riders again and puts the sled on its start percentage. Luge uses
    /// trackStartLugePtg and the others use trackStartPtg. InitSetting runs only after the
    /// percentage is set, and listeners are told Ready at the end.
    /// </summary>
    public void GameIntro () {
        GameData.currentPlayerModel.GetComponent<CharOutfit>().GetIKGoal(0);
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            TrackSpecControl.Instance.BobsleighStandbyPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel);
            // Only bobsleigh has a sub model; in other modes it is null, so this line must stay
            // inside the bobsleigh case.
            GameData.currentPlayerSubModel.GetComponent<CharOutfit>().GetIKGoal(1);
            PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackStartPtg );
            break;
        case DCGameMode.Luge:
            (SledOutfit.Instance as LugeOutfit).SetPlayerAndStandby(new GameObject[] { GameData.currentPlayerModel });
            PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackStartLugePtg );
            break;
        case DCGameMode.Skeleton:
            TrackSpecControl.Instance.SkeletonStandbyPlayer(GameData.currentPlayerModel);
            PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackStartPtg );
            break;
        }

        PathMoveControl.Instance.InitSetting();

        TrackSpecControl.Instance.CamIntro();
        GameData.currentPlayerModel.GetComponent<CharOutfit>().FaceAnim("standby");
        if(GameData.selectedGameMode == DCGameMode.Bobsleigh) {
            GameData.currentPlayerSubModel.GetComponent<CharOutfit>().FaceAnim("standby");
        }
        if(GameData.selectedGameType == DCGameType.VS) {
            VSControl.Instance.GameIntro();
        }

        OnRunStateChange.doAction(RunState.Ready);
    }

    /// <summary>
    /// Same placement as GameIntro, but every mode, luge included, starts at trackStartPtg. It sets
    /// no intro camera or face animation and raises no Ready event.
    /// </summary>
    public void BonusGameIntro () {
        GameData.currentPlayerModel.GetComponent<CharOutfit>().GetIKGoal(0);
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            TrackSpecControl.Instance.BobsleighStandbyPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel);
            GameData.currentPlayerSubModel.GetComponent<CharOutfit>().GetIKGoal(1);
            break;
        case DCGameMode.Luge:
            (SledOutfit.Instance as LugeOutfit).SetPlayerAndStandby(new GameObject[] { GameData.currentPlayerModel });
            break;
        case DCGameMode.Skeleton:
            TrackSpecControl.Instance.SkeletonStandbyPlayer(GameData.currentPlayerModel);
            break;
        }

        PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackStartPtg );

        PathMoveControl.Instance.InitSetting();
    }

    /// <summary>
    /// Replays only re-place the riders; the sled position is left untouched here.
    /// </summary>
    public void ReplayGameIntro() {
        GameData.currentPlayerModel.GetComponent<CharOutfit>().GetIKGoal(0);
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            TrackSpecControl.Instance.BobsleighStandbyPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel);
            GameData.currentPlayerSubModel.GetComponent<CharOutfit>().GetIKGoal(1);
            break;
        case DCGameMode.Luge:
            (SledOutfit.Instance as LugeOutfit).SetPlayerAndStandby(new GameObject[] { GameData.currentPlayerModel });
            break;
        case DCGameMode.Skeleton:
            TrackSpecControl.Instance.SkeletonStandbyPlayer(GameData.currentPlayerModel);
            break;
        }

        if(GameData.selectedGameType == DCGameType.VS) {
            VSControl.Instance.GameIntro();
        }
    }

    /// <summary>
    /// The VR intro only forwards to VSControl in VS games.
    /// </summary>
    public void VRGameIntro() {
        if(GameData.selectedGameType == DCGameType.VS) {
            VSControl.Instance.GameIntro();
        }
    }

    /// <summary>
    /// Picks gameBGM entry 0, 1 or 2 by mode. Music volume is 0 when the player's setting is
    /// exactly 0 and 0.5 otherwise, so the setting works as on or off here. The method then moves
    /// the sled to trackReadyPtg and dresses the riders in mode outfits (bobsleigh 1 for both
    /// riders, luge 2, skeleton 3) before seating them.
    /// </summary>
    public void GameReady () {
        AudioClip audioClip = null;
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            audioClip = AppData.Instance.gameBGM[0];
            break;
        case DCGameMode.Luge:
            audioClip = AppData.Instance.gameBGM[1];
            break;
        case DCGameMode.Skeleton:
            audioClip = AppData.Instance.gameBGM[2];
            break;
        }
        MusicManager.play (audioClip, 0.5f, 0f);
        MusicManager.masterVolume = 0.3f;
        // A setting of 0.2 still plays at 0.5; only 0 mutes.
        MusicManager.setVolume(SettingData.Instance.musicVolume == 0f ? 0f : 0.5f, 0f);

        TrackSpecControl.Instance.CloseCamEvent();
        PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackReadyPtg );

        CamControl.Instance.SetCamPoint(1);
        CamControl.Instance.CamSubAnimationPlay(1, "play", true);

        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(1);
            GameData.currentPlayerSubModel.GetComponent<CharOutfit>().UpdateOutfit(1);
            SledOutfit.Instance.SetPlayerAndReady( new GameObject[] { GameData.currentPlayerModel, GameData.currentPlayerSubModel } );
            break;
        case DCGameMode.Luge:
            GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(2);
            SledOutfit.Instance.SetPlayerAndReady( new GameObject[] { GameData.currentPlayerModel } );
            break;
        case DCGameMode.Skeleton:
            GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(3);
            SledOutfit.Instance.SetPlayerAndReady( new GameObject[] { GameData.currentPlayerModel } );
            break;
        }

        if(GameData.selectedGameType == DCGameType.VS) {
            VSControl.Instance.GameReady();
        }
    }

    /// <summary>
    /// Same music and ready position as GameReady, but the main player gets outfit 4 in every mode
    /// and the sled camera is not touched. Only a bobsleigh sub rider gets outfit 1.
    /// </summary>
    public void GameVRReady () {
        AudioClip audioClip = null;
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            audioClip = AppData.Instance.gameBGM[0];
            break;
        case DCGameMode.Luge:
            audioClip = AppData.Instance.gameBGM[1];
            break;
        case DCGameMode.Skeleton:
            audioClip = AppData.Instance.gameBGM[2];
            break;
        }
        MusicManager.play (audioClip, 0.5f, 0f);
        MusicManager.masterVolume = 0.3f;
        MusicManager.setVolume(SettingData.Instance.musicVolume == 0f ? 0f : 0.5f, 0f);

        TrackSpecControl.Instance.CloseCamEvent();
        PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackReadyPtg );

        GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(4);

        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            GameData.currentPlayerSubModel.GetComponent<CharOutfit>().UpdateOutfit(1);
            SledOutfit.Instance.SetPlayerAndReady( new GameObject[] { GameData.currentPlayerModel, GameData.currentPlayerSubModel } );
            break;
        case DCGameMode.Luge:
        case DCGameMode.Skeleton:
            SledOutfit.Instance.SetPlayerAndReady( new GameObject[] { GameData.currentPlayerModel } );
            break;
        }

        // Transform.Find returns null when the model has no "char-head" child, and the next line
        // would then throw.
        Transform head = GameData.currentPlayerModel.transform.Find("char-head");
        head.gameObject.SetActive(false);

        if(GameData.selectedGameType == DCGameType.VS) {
            VSControl.Instance.GameReady();
        }
    }

    /// <summary>
    /// Outside VR the camera moves to point 2 over one second. The animation speed is reset to 1
    /// before the start clips play. GameData.startTime is set here, and every split and VS record
    /// time is measured from it.
    /// </summary>
    public void GameGo () {
        if(!SceneManager.GetActiveScene().name.Equals("vrMode")) {
            CamControl.Instance.AnimTo(2, 1f);
        }

        char01Anim.SetFloat("runMultiplier", 1f);

        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            char01Anim.Play("b-start-1", 0, 0f);
            char02Anim.Play("b-start-2", 0, 0f);
            char02Anim.SetFloat("runMultiplier", 1f);
            break;
        case DCGameMode.Luge:
            (SledOutfit.Instance as LugeOutfit).ReleaseStand();
            // 리플레이 씬에서는 기본준비자세를 준비시간과 같이 움직인다.
            if(SceneManager.GetActiveScene().name.Equals("replay")) {
                char01Anim.Play("l-run", 0, 0f);
            }
            break;
        case DCGameMode.Skeleton:
            char01Anim.Play("s-start", 0, 0f);
            break;
        }
        GameData.startTime = Time.time;

        // PathMoveControl is started only after startTime is recorded.
        PathMoveControl.Instance.GameGo ();
        if(GameData.selectedGameType == DCGameType.VS) {
            VSControl.Instance.GameGo();
        }
    }

    /// <summary>
    /// Runs the normal push, then shows the position markers for the game type: a medal marker for
    /// Single, rank and rival markers for VS, and a ranker marker for ChampionCup.
    /// </summary>
    public void ReplayPush () {
        GamePush();

        switch(GameData.selectedGameType) {
        case DCGameType.Single:
            GameObjectProvider.Instance.StartupObject("medalPos", null);
            break;
        case DCGameType.VS:
            GameObjectProvider.Instance.StartupObject("rank-replay", null);
            GameObjectProvider.Instance.StartupObject("vsRivalPos", null);
            break;
        case DCGameType.ChampionCup:
            GameObjectProvider.Instance.StartupObject("rankerPos", null);
            break;
        }
    }

    /// <summary>
    /// Top speed reached by the hot push, from the equipped sled's startSpeedValue. It stays 0
    /// until GamePush runs, so an earlier PushHotSetAcc lerps toward 0.
    /// </summary>
    float startMaxSpeed = 0f;
    /// <summary>
    /// Reads the sled equipped for the current mode, so that item must exist. It sets acceleration
    /// to 1 and the starting speed and cap per mode (luge 2 and 3, the others 1 and 1). It then
    /// enters Push, which lets PushAction act and Update track the push.
    /// </summary>
    public void GamePush () {
        DCUtility.soundPopAtOrigin("start", false);

        UserData userData = DataClass.Instance.userData;

        ItemStatic sledStatic = userData.GetEquipmentOfGameMode(GameData.selectedGameMode);

        startMaxSpeed = AppData.Instance.GetStartSpeed(sledStatic.startSpeedValue);

        PathMoveControl.Instance.SetAcceleration(1f);
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            PathMoveControl.Instance.currentSpeed = 1f;
            PathMoveControl.Instance.maxSpeed = 1f;
            break;
        case DCGameMode.Luge:
            PathMoveControl.Instance.currentSpeed = 2f;
            PathMoveControl.Instance.maxSpeed = 3f;
            break;
        case DCGameMode.Skeleton:
            PathMoveControl.Instance.currentSpeed = 1f;
            PathMoveControl.Instance.maxSpeed = 1f;
            break;
        }

        runState = RunState.Push;
        OnRunStateChange.doAction(RunState.Push);
    }

    /// <summary>
    /// Input outside the Push state is ignored. Rates 0 to 2 play sounds g1 to g3. Rate -1 lowers
    /// the cap by 0.5, clamped to 0.5 and startPushMaxSpeed. Any other rate raises it by 0.07 ×
    /// rate up to the normal or auto-push cap; for example 1.0 with rate 2 gives 1.14.
    /// </summary>
    public void PushAction(int rate) {
        if(runState != RunState.Push)    return;
        
        switch(rate) {
        case 0:
            DCUtility.soundPopAtOrigin("g1", false);
            break;
        case 1:
            DCUtility.soundPopAtOrigin("g2", false);
            break;
        case 2:
            DCUtility.soundPopAtOrigin("g3", false);
            break;
        }

        if(rate == -1) {
            // The lower bound applies only on -1; from 0.8 this gives 0.5, never less. Auto-push
            // mode does not change the ceiling used here.
            PathMoveControl.Instance.maxSpeed = Mathf.Clamp(PathMoveControl.Instance.maxSpeed - 0.5f, 0.5f, AppData.Instance.startPushMaxSpeed);
        } else {
            PathMoveControl.Instance.maxSpeed = Mathf.Min(PathMoveControl.Instance.maxSpeed + 0.07f * rate, (GameData.IsAutoPushMode ? AppData.Instance.startPushAutoMaxSpeed : AppData.Instance.startPushMaxSpeed));
        }
    }

    /// <summary>
    /// Mathf.Lerp clamps accPercent to the range 0 to 1. Acceleration goes from 0.5 to 2 and the
    /// cap from 2 to startMaxSpeed, both ×1.1 in auto-push mode. Example: 0.5 with startMaxSpeed 10
    /// gives acceleration 1.25 and cap 6, or 1.375 and 6.6 with auto push.
    /// </summary>
    public void PushHotSetAcc(float accPercent) {
        PathMoveControl.Instance.acceleration = Mathf.Lerp(0.5f, 2f, accPercent) * (GameData.IsAutoPushMode ? 1.1f : 1f);
        PathMoveControl.Instance.maxSpeed =  Mathf.Lerp(2f, startMaxSpeed, accPercent) * (GameData.IsAutoPushMode ? 1.1f : 1f);
    }
    /// <summary>
    /// Bonus push with fixed ranges: acceleration 0.5 to 5 and cap 2 to 15. For example 0.5 gives
    /// 2.75 and 8.5, before the auto-push ×1.1.
    /// </summary>
    public void PushBonusSetAcc(float accPercent) {
        PathMoveControl.Instance.acceleration = Mathf.Lerp(0.5f, 5f, accPercent) * (GameData.IsAutoPushMode ? 1.1f : 1f);
        PathMoveControl.Instance.maxSpeed =  Mathf.Lerp(2f, 15f, accPercent) * (GameData.IsAutoPushMode ? 1.1f : 1f);
    }

    /// <summary>
    /// Plays the "on" clips from frame 0, hands movement to PathMoveControl and raises Run.
    /// runState itself was already set by Update when the sled crossed trackOnPtg.
    /// </summary>
    public void GameOn () {
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            char01Anim.Play("b-on-1", 0, 0f);
            char02Anim.Play("b-on-2", 0, 0f);
            break;
        case DCGameMode.Luge:
            char01Anim.Play("l-on", 0, 0f);
            break;
        case DCGameMode.Skeleton:
            char01Anim.Play("s-on", 0, 0f);
            break;
        }
        PathMoveControl.Instance.GameIsPlay ();

        // Camera points from 3 up are chosen by the player's favourite setting; camFavoritNum 2
        // animates to point 5 over two seconds.
        CamControl.Instance.AnimTo( 3 + SettingData.Instance.camFavoritNum, 2f );
        
        OnRunStateChange.doAction(RunState.Run);
    }

    public void GameReplayOn () {
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            char01Anim.Play("b-on-1", 0, 0f);
            char02Anim.Play("b-on-2", 0, 0f);
            break;
        case DCGameMode.Luge:
            char01Anim.Play("l-on", 0, 0f);
            break;
        case DCGameMode.Skeleton:
            char01Anim.Play("s-on", 0, 0f);
            break;
        }
        PathMoveControl.Instance.GameIsPlay ();

        // Replays use their own stored camera preference instead of camFavoritNum.
        CamControl.Instance.AnimTo( 3 + SettingData.Instance.camReplayFavoritNum, 2f );
        
        OnRunStateChange.doAction(RunState.Run);
    }

    /// <summary>
    /// Tweens in local space over 0.5 s with sine easing, so the offsets passed in are relative to
    /// the target's parent.
    /// </summary>
    void MoveTo (GameObject target, Vector3 pos) {
        iTween.MoveTo(target, iTween.Hash(
            "islocal", true,
            "position", pos,
            "time", 0.5f,
            "easeType", iTween.EaseType.easeInOutSine
        ));
    }

    /// <summary>
    /// Same rider clips as GameOn, but instead of a camera point the first child of the character's
    /// VR mount is tweened to a per-mode local offset.
    /// </summary>
    public void GameVROn () {
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            char01Anim.Play("b-on-1", 0, 0f);
            char02Anim.Play("b-on-2", 0, 0f);
            MoveTo( GameData.currentPlayerModel.GetComponent<CharOutfit>().vrCamMountAnchor.GetChild(0).gameObject,
                new Vector3( 0f, 0.274f, -0.216f )
            );
            break;
        case DCGameMode.Luge:
            char01Anim.Play("l-on", 0, 0f);
            MoveTo( GameData.currentPlayerModel.GetComponent<CharOutfit>().vrCamMountAnchor.GetChild(0).gameObject,
                new Vector3( 0f, 0.108f, 0.195f )
            );
            break;
        case DCGameMode.Skeleton:
            char01Anim.Play("s-on", 0, 0f);
            MoveTo( GameData.currentPlayerModel.GetComponent<CharOutfit>().vrCamMountAnchor.GetChild(0).gameObject,
                new Vector3( 0f, 0.0739f, -0.3201f )
            );
            break;
        }
        PathMoveControl.Instance.GameIsPlay ();
        
        OnRunStateChange.doAction(RunState.Run);
    }

    /// <summary>
    /// Bonus runs use BonusGameIsPlay and always camera point 3, ignoring the player's favourite.
    /// </summary>
    public void BonusGameOn () {
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            char01Anim.Play("b-on-1", 0, 0f);
            char02Anim.Play("b-on-2", 0, 0f);
            break;
        case DCGameMode.Luge:
            char01Anim.Play("l-on", 0, 0f);
            break;
        case DCGameMode.Skeleton:
            char01Anim.Play("s-on", 0, 0f);
            break;
        }
        PathMoveControl.Instance.BonusGameIsPlay ();

        CamControl.Instance.AnimTo( 3, 2f );
        
        OnRunStateChange.doAction(RunState.Run);
    }

    /// <summary>
    /// Plays finish sounds and end clips, zeroes GameData.horAxis and stops the sled path, then
    /// records endTime. In the "vsGame" scene it also reports the player's record to VSControl with
    /// id 4. Goal is raised last, after the break particles.
    /// </summary>
    public void GameGoal () {
        DCUtility.soundPopAtOrigin("finish", false);
        DCUtility.soundPopAtOrigin("break", false);

        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            char01Anim.Play("b-end-1", 0, 0f);
            char02Anim.Play("b-end-2", 0, 0f);
            break;
        case DCGameMode.Luge:
            char01Anim.Play("l-end", 0, 0f);
            break;
        case DCGameMode.Skeleton:
            char01Anim.Play("s-end", 0, 0f);
            break;
        }
        GameData.horAxis = 0f;
        PathMoveControl.Instance.GameGoal ();

        CamControl.Instance.AnimTo(8, 2f);

        GameData.endTime = Time.time;

        if(SceneManager.GetActiveScene().name.Equals("vsGame")) {
            VSControl.Instance.GameGoal(4, GameData.GetGameRecord());
        }

        SledOutfit.Instance.PopBreakPtc();

        OnRunStateChange.doAction(RunState.Goal);
    }

    /// <summary>
    /// VR goal tweens the VR mount child to an end offset per mode; it skips the camera point and
    /// the VS report.
    /// </summary>
    public void GameVRGoal () {
        DCUtility.soundPopAtOrigin("finish", false);
        DCUtility.soundPopAtOrigin("break", false);
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            char01Anim.Play("b-end-1", 0, 0f);
            char02Anim.Play("b-end-2", 0, 0f);
            MoveTo( GameData.currentPlayerModel.GetComponent<CharOutfit>().vrCamMountAnchor.GetChild(0).gameObject,
                new Vector3( 0f, 0.171f, -0.096f )
            );
            break;
        case DCGameMode.Luge:
            char01Anim.Play("l-end", 0, 0f);
            MoveTo( GameData.currentPlayerModel.GetComponent<CharOutfit>().vrCamMountAnchor.GetChild(0).gameObject,
                new Vector3( 0f, 0.124f, -0.106f )
            );
            break;
        case DCGameMode.Skeleton:
            char01Anim.Play("s-end", 0, 0f);
            MoveTo( GameData.currentPlayerModel.GetComponent<CharOutfit>().vrCamMountAnchor.GetChild(0).gameObject,
                new Vector3( 0f, 0.141f, -0.21f )
            );
            break;
        }

        GameData.horAxis = 0f;
        PathMoveControl.Instance.GameGoal ();

        GameData.endTime = Time.time;
        SledOutfit.Instance.PopBreakPtc();

        OnRunStateChange.doAction(RunState.Goal);
    }

    /// <summary>
    /// The VS record is computed from the current time, so the call must come at the moment that
    /// rider finishes.
    /// </summary>
    public void VSPlayerGameGoal (int vsID) {
        VSControl.Instance.GameGoal( vsID, GameData.GetVSGameRecord(Time.time) );
    }

    /// <summary>
    /// Not used in "vrMode". It puts the riders back in outfit 0 and detaches them from the sled,
    /// so moving the sled no longer carries them. It then parks the path at trackEndCamPtg with
    /// zero speed. The end pose gets whether any medal was won (medalColor &gt; 0), and user data
    /// is saved last.
    /// </summary>
    public void GameEnd () {
        if(SceneManager.GetActiveScene().name.Equals("vrMode")) return;

        GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(0);
        GameData.currentPlayerModel.transform.SetParent(null);
        if( GameData.selectedGameMode == DCGameMode.Bobsleigh )
            GameData.currentPlayerSubModel.transform.SetParent(null);

        PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackEndCamPtg );
        PathMoveControl.Instance.acceleration = 0f;
        PathMoveControl.Instance.currentSpeed = 0f;

        int medalColor = GameData.GetMedalColor();
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            TrackSpecControl.Instance.BobsleighEndPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel, medalColor > 0 );
            break;
        case DCGameMode.Luge:
            TrackSpecControl.Instance.LugeEndPlayer( GameData.currentPlayerModel, medalColor > 0 );
            break;
        case DCGameMode.Skeleton:
            TrackSpecControl.Instance.SkeletonEndPlayer( GameData.currentPlayerModel, medalColor > 0 );
            break;            
        }
        TrackSpecControl.Instance.CamEnd();

        PathMoveControl.Instance.GameEnd ();

        DataClass.Instance.SaveUserData ();
    }
    
    /// <summary>
    /// Same teardown as GameEnd without the VR check; the win flag is playerRank == 1 instead of a
    /// medal.
    /// </summary>
    public void GameVSEnd () {
        GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(0);
        GameData.currentPlayerModel.transform.SetParent(null);
        if( GameData.selectedGameMode == DCGameMode.Bobsleigh )
            GameData.currentPlayerSubModel.transform.SetParent(null);

        PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackEndCamPtg );
        PathMoveControl.Instance.acceleration = 0f;
        PathMoveControl.Instance.currentSpeed = 0f;

        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            TrackSpecControl.Instance.BobsleighEndPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel, VSControl.Instance.playerRank == 1);
            break;
        case DCGameMode.Luge:
            TrackSpecControl.Instance.LugeEndPlayer( GameData.currentPlayerModel, VSControl.Instance.playerRank == 1);
            break;
        case DCGameMode.Skeleton:
            TrackSpecControl.Instance.SkeletonEndPlayer( GameData.currentPlayerModel, VSControl.Instance.playerRank == 1 );
            break;            
        }
        TrackSpecControl.Instance.CamEnd();

        PathMoveControl.Instance.GameEnd ();

        DataClass.Instance.SaveUserData ();
    }

    /// <summary>
    /// Replays pick the win flag by game type: medal for Single, first place for VS, always true
    /// for ChampionCup. User data is not saved here.
    /// </summary>
    public void GameReplayEnd () {
        GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(0);
        GameData.currentPlayerModel.transform.SetParent(null);
        if( GameData.selectedGameMode == DCGameMode.Bobsleigh )
            GameData.currentPlayerSubModel.transform.SetParent(null);

        PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackEndCamPtg );
        PathMoveControl.Instance.acceleration = 0f;
        PathMoveControl.Instance.currentSpeed = 0f;
        
        int medalColor = GameData.GetMedalColor();
        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            switch(GameData.selectedGameType) {
            case DCGameType.Single:
                TrackSpecControl.Instance.BobsleighEndPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel, medalColor > 0 );
                break;
            case DCGameType.VS:
                TrackSpecControl.Instance.BobsleighEndPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel, VSControl.Instance.playerRank == 1);
                break;
            case DCGameType.ChampionCup:
                TrackSpecControl.Instance.BobsleighEndPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel, true);
                break;
            }
            break;
        case DCGameMode.Luge:
            switch(GameData.selectedGameType) {
            case DCGameType.Single:
                TrackSpecControl.Instance.LugeEndPlayer( GameData.currentPlayerModel, medalColor > 0 );
                break;
            case DCGameType.VS:
                TrackSpecControl.Instance.LugeEndPlayer( GameData.currentPlayerModel, VSControl.Instance.playerRank == 1);
                break;
            case DCGameType.ChampionCup:
                TrackSpecControl.Instance.LugeEndPlayer( GameData.currentPlayerModel, true );
                break;            
            } 
            break;
        case DCGameMode.Skeleton:
            switch(GameData.selectedGameType) {
            case DCGameType.Single:
                TrackSpecControl.Instance.SkeletonEndPlayer( GameData.currentPlayerModel, medalColor > 0 );
                break;
            case DCGameType.VS:
                TrackSpecControl.Instance.SkeletonEndPlayer( GameData.currentPlayerModel, VSControl.Instance.playerRank == 1 );
                break;
            case DCGameType.ChampionCup:
                TrackSpecControl.Instance.SkeletonEndPlayer( GameData.currentPlayerModel, true );
                break;            
            }
            break;            
        }
        TrackSpecControl.Instance.CamEnd();

        PathMoveControl.Instance.GameEnd ();
    }

    /// <summary>
    /// The bonus-run end counts as a win when at least one coin was collected; user data is saved.
    /// </summary>
    public void GameBonusEnd () {
        GameData.currentPlayerModel.GetComponent<CharOutfit>().UpdateOutfit(0);
        GameData.currentPlayerModel.transform.SetParent(null);
        if( GameData.selectedGameMode == DCGameMode.Bobsleigh )
            GameData.currentPlayerSubModel.transform.SetParent(null);

        PathMoveControl.Instance.SetPercentage( TrackSpecControl.Instance.trackEndCamPtg );
        PathMoveControl.Instance.acceleration = 0f;
        PathMoveControl.Instance.currentSpeed = 0f;

        switch(GameData.selectedGameMode) {
        case DCGameMode.Bobsleigh:
            TrackSpecControl.Instance.BobsleighEndPlayer(GameData.currentPlayerModel, GameData.currentPlayerSubModel, GameData.BonusCoin > 0 );
            break;
        case DCGameMode.Luge:
            TrackSpecControl.Instance.LugeEndPlayer( GameData.currentPlayerModel, GameData.BonusCoin > 0 );
            break;
        case DCGameMode.Skeleton:
            TrackSpecControl.Instance.SkeletonEndPlayer( GameData.currentPlayerModel, GameData.BonusCoin > 0 );
            break;            
        }
        TrackSpecControl.Instance.CamEnd();

        PathMoveControl.Instance.GameEnd ();

        DataClass.Instance.SaveUserData ();
    }

    /// <summary>
    /// Silently does nothing when the scene has no CamControl.
    /// </summary>
    public void TreeFaceToSledCam () {
        if(CamControl.Instance != null) {
            CamControl.Instance.TreeToCam();
        }
    }

    /// <summary>
    /// Waits for TrackSpecControl to exist. Each transition changes runState before sending its
    /// event, so "ON" and "GOAL" go out once per run. A frame that passes both thresholds moves
    /// Push to Run and then to Goal in the same call.
    /// </summary>
    void Update () {
        if(TrackSpecControl.Instance == null)   return;

        if(runState == RunState.Push) {
            if(PathMoveControl.Instance.percentage >= TrackSpecControl.Instance.trackOnPtg) {

                runState = RunState.Run;
                fsm.SendEvent ("ON");

            } else {

                // Rider animation speeds up with sled speed: currentSpeed 5 gives a multiplier of
                // 5 / 10 + 1 = 1.5.
                char01Anim.SetFloat(runMultiplierHash, PathMoveControl.Instance.currentSpeed / 10f + 1f);
                if(GameData.selectedGameMode == DCGameMode.Bobsleigh && char02Anim != null) {
                    char02Anim.SetFloat(runMultiplierHash, PathMoveControl.Instance.currentSpeed / 10f + 1f);
                }
            }

        }
        if(runState == RunState.Run && PathMoveControl.Instance.percentage >= TrackSpecControl.Instance.trackEndPtg) {
            runState = RunState.Goal;
            fsm.SendEvent("GOAL");
        }
    }

    /// <summary>
    /// The result dialogs share one pattern: when there is nothing to show, "NEXT" is sent to the
    /// fsm at once; otherwise a dialog is created under "UIAnchor" and no event is sent here. For
    /// this one an id of 0 means nothing new, and any other id is used directly as an index into
    /// ItemStatic.listUniform.
    /// </summary>
    public void PopItemUnlockDlg() {
        int itemID = DataClass.Instance.GetNewItemUnlockNum();
        if(itemID == 0) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }

        List<ItemStatic> itemList = ItemStatic.listUniform;

        DlgUnlock unlockDlg = PrefabProvider.Instance.InstancePrefab("unlockDlg", null, "UIAnchor").GetComponent<DlgUnlock>();
        unlockDlg.Init (itemList[itemID].itemName, itemList[itemID].showcaseSprite);
    }

    public void PopNewLevelDlg () {
        if(!DataClass.Instance.IsNewLevel ()) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }

        NewLevelDlg newLevelDlg = PrefabProvider.Instance.InstancePrefab("newLevelDlg", null, "UIAnchor").GetComponent<NewLevelDlg> ();
        newLevelDlg.Init (DataClass.Instance.userData.Level);
    }

    public void PopNewRecordDlg () {
        if(!DataClass.Instance.IsNewRecord ()) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }

        NewRecordDlg newRecordDlg = PrefabProvider.Instance.InstancePrefab("newRecordDlg", null, "UIAnchor").GetComponent<NewRecordDlg> ();
        // Shows the just-finished record beside GameData.oldRecord.
        newRecordDlg.Init (GameData.GetGameRecord (), GameData.oldRecord);
    }

    public void PopNewChampionRecordDlg () {
        if(!DataClass.Instance.IsNewRecord ()) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }

        NewRecordDlg newRecordDlg = PrefabProvider.Instance.InstancePrefab("newRecordDlg", null, "UIAnchor").GetComponent<NewRecordDlg> ();
        // Champion cups show the player's summed time from the current heat data (SumOfTime(3))
        // rather than GameData.GetGameRecord.
        newRecordDlg.Init (GameData.currentTrackHeatData.GetPlayerRecord().SumOfTime(3), GameData.oldRecord);
    }

    public void PopNewBonusRecordDlg () {
        if(!DataClass.Instance.IsNewRecord ()) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }

        // Bonus runs use their own prefab, and the record shown is the coin count.
        NewRecordDlg newRecordDlg = PrefabProvider.Instance.InstancePrefab("newBonusRecordDlg", null, "UIAnchor").GetComponent<NewRecordDlg> ();
        newRecordDlg.Init (GameData.BonusCoin, GameData.oldRecord);
    }

    public void PopNewGoldRewardDlg () {
        if(!DataClass.Instance.IsNewGoldMedal ()) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }

        // The amount comes from the current season's firstGoldBucksReward, with 0 as the second
        // value.
        BucksRewardDlg rewardDlg = PrefabProvider.Instance.InstancePrefab("bucksRewardDlg", null, "UIAnchor").GetComponent<BucksRewardDlg>();
        rewardDlg.Init (
                        Localization.Get("goldReward"),
            GameData.GetCurrentSeasonStatic ().firstGoldBucksReward,
            0);
    }

    public void PopChampionBonusRewardDlg () {
        if(!DataClass.Instance.IsNewChampionBonusReward()) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }

        ChampionRewardDlg rewardDlg = PrefabProvider.Instance.InstancePrefab("championBonusRewardDlg", null, "UIAnchor").GetComponent<ChampionRewardDlg>();

        // The heat list is sorted first, then the player's rankNum from that data is passed to the
        // dialog.
        GameData.currentTrackHeatData.SortingListByRankingOrder(3);

        rewardDlg.Init (GameData.currentTrackHeatData.GetPlayerRecord().rankNum);
    }

    public void PopTrackAllClearRewardDlg () {
        if(!DataClass.Instance.IsTrackAllClear ()) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }

        BucksRewardDlg rewardDlg = PrefabProvider.Instance.InstancePrefab("coinExpRewardDlg", null, "UIAnchor").GetComponent<BucksRewardDlg>();
        // Track all-clear passes fixed amounts of 500 and 500.
        rewardDlg.Init (
                        Localization.Get("allClearReward"),
            500, 500);
    }

    public void PopTrackAllGoldRewardDlg () {
        if(!DataClass.Instance.IsTrackAllGold ()) {
            if(Instance != null) {
                Instance.fsm.SendEvent ("NEXT");
            }
            return;
        }
        
        BucksRewardDlg rewardDlg = PrefabProvider.Instance.InstancePrefab("bucksExpRewardDlg", null, "UIAnchor").GetComponent<BucksRewardDlg>();
        // Track all-gold passes fixed amounts of 50 and 1000.
        rewardDlg.Init (
                        Localization.Get("allGoldReward"),
            50, 1000);
    }

    /// <summary>
    /// Split-time check at a phase gate. Last and best are read before SetPhaseTime writes the new
    /// time, so the comparison uses the earlier records. Stage records are used when the stage's
    /// lastTime is above 0, season records otherwise. The time is written into both.
    /// </summary>
    public void PlayerPassPhaseTrigger() {

        float lastTime = (currentStageData.lastTime > 0f) ? (currentStageData.GetLastPhaseTime(GameData.currentPhaseNum))
            : (currentSeasonData.GetLastPhaseTime(GameData.currentPhaseNum));
        float bestTime = (currentStageData.lastTime > 0f) ? (currentStageData.GetBestPhaseTime(GameData.currentPhaseNum))
            : (currentSeasonData.GetBestPhaseTime(GameData.currentPhaseNum));

        // Seconds since GameGo recorded GameData.startTime.
        float nowTime = Time.time - GameData.startTime;
        int resultToStage = currentStageData.SetPhaseTime(GameData.currentPhaseNum, nowTime, PathMoveControl.Instance.percentage);
        int resultToSeason = currentSeasonData.SetPhaseTime(GameData.currentPhaseNum, nowTime, PathMoveControl.Instance.percentage);
        int result = (currentStageData.lastTime > 0f) ? (resultToStage) : (resultToSeason);
        float diff = 0f;
        // Result 0 compares to the last time, or shows 0 when there is none; 1 compares to the
        // last time; 2 compares to the best. For example nowTime 42.3 against best 41.0 gives
        // +1.3.
        switch(result) {
        case 0:
            if(lastTime == 0f) {
                diff = 0f; 
                // 이전 기록이 없으면 0
            } else {
                diff = nowTime - lastTime;
            }
            break;
        case 1:
            diff = nowTime - lastTime;
            break;
        case 2:
            diff = nowTime - bestTime;
            break;
        }

        GameObject phaseTimeUI = GameObjectProvider.Instance.GetObject("phaseTime");
        if(phaseTimeUI != null) {
            // Switching the object off and on again triggers its OnDisable and OnEnable, so the
            // popup restarts even when it is already showing.
            phaseTimeUI.SetActive( false );
            phaseTimeUI.SetActive( true );
            phaseTimeUI.GetComponent<PhaseTimeUI>().Init(result, (Time.time - GameData.startTime), diff);
        }

        // The phase number advances after the UI so this gate's index is used above.
        GameData.currentPhaseNum++;
    }
    
    /// <summary>
    /// VS splits compare against the rider ahead, or the one behind if there is none. With no rival
    /// at all it returns before incrementing the phase number.
    /// </summary>
    public void PlayerPassPhaseTriggerVS() {
        
        VSPlayerManager highRanker = VSControl.Instance.GetHighRanker();
        if(highRanker == null) {
            highRanker = VSControl.Instance.GetLowRanker();
        }

        if(highRanker == null)  return;

        int result;
        // Rank equal to or past the number of rivals plus one (last place) gives result 0, first
        // place gives 2, anything between gives 1.
        if(VSControl.Instance.playerRank >= (GameData.currentVSPlayerCount + 1)) {
            result = 0;
        } else if(VSControl.Instance.playerRank == 1) {
            result = 2;
        } else {
            result = 1;
        }

        float diff = 0f;
        if(highRanker.phaseTime[GameData.currentPhaseNum] == 0f) {
            // If the rival has no time for this phase yet, the gap is estimated from progress:
            // elapsed 30 s at 0.4 against their 0.5 gives 30 × (1 − 0.8) = 6.
            diff = (Time.time - GameData.startTime) * (1f - (PathMoveControl.Instance.percentage / highRanker.percentage));
        } else {
            diff = (Time.time - GameData.startTime) - highRanker.phaseTime[GameData.currentPhaseNum];
        }

        GameObject phaseTimeUI = GameObjectProvider.Instance.GetObject("phaseTime-vs");
        if(phaseTimeUI != null) {
            phaseTimeUI.SetActive( false );
            phaseTimeUI.SetActive( true );
            phaseTimeUI.GetComponent<PhaseTimeVSUI>().Init(result, (Time.time - GameData.startTime), diff);
        }

        GameData.currentPhaseNum++;
    }

    /// <summary>
    /// The target is the top champion time × the season's corner ratio for this phase, for example
    /// 60 × 0.25 = 15 s. With no usable top time the target stays 0, the result is 1 and the
    /// difference is 0. The phase number advances even when the UI object is absent.
    /// </summary>
    public void PlayerPassPhaseTriggerChamp() {
        GameObject phaseTimeUI = GameObjectProvider.Instance.GetObject("phaseTime-champ");

        float targetTime = 0f;
        if(GameData.championCupTopTime != null && GameData.championCupTopTime.Count > 0
            && GameData.championCupTopTime[0] > 0f) {
            targetTime = GameData.championCupTopTime[0] * GameData.GetCurrentSeasonStatic().cornerTimeRatio[GameData.currentPhaseNum];
        }

        if(phaseTimeUI != null) {
            float nowTime = Time.time - GameData.startTime;

            phaseTimeUI.SetActive( false );
            phaseTimeUI.SetActive( true );
            PhaseTimeUI phaseModule = phaseTimeUI.GetComponent<PhaseTimeUI>();
            int phaseResult;
            if(targetTime == 0f || nowTime < targetTime) {
                phaseResult = 1;
            } else {
                phaseResult = 0;
            }

            phaseModule.Init(phaseResult, nowTime, targetTime == 0f ? 0f : (nowTime - targetTime));
        }

        GameData.currentPhaseNum++;
    }
    
    public void SledCamEnable () {
        CamControl.Instance.CamEnable();
    }
    public void SledCamDisable () {
        CamControl.Instance.CamDisable();
    }


    /// <summary>
    /// Always clears destinationPoint first. Success needs a sled angle beyond 30 degrees with the
    /// control axis exactly at the opposite end: angle 35 with axis -1 succeeds, angle 35 with axis
    /// 1 does not.
    /// </summary>
    public void CheckCurveAccelSuccess() {
        GameData.destinationPoint = -1f;
        if(Mathf.Abs(GameData.sledAngle) > 30f && ( (GameData.sledAngle > 0f && GameData.controlAxis == -1f) || (GameData.sledAngle < 0f && GameData.controlAxis == 1f) )) {
            if(SledAccFx.Instance != null) {
                SledAccFx.Instance.PopFx();
            }
            if(TurnAccelIndicator.Instance != null) {
                TurnAccelIndicator.Instance.PopFx();
            }
            DCUtility.soundPopAtOrigin("start", false);
        }
    }
    
    /// <summary>
    /// Found by InitBlockHitGodAnim; it may stay null, and SledHitBlock checks for that.
    /// </summary>
    private SledGodModAnimation gAnimControl;

    /// <summary>
    /// Must run before block hits if the hit animation should play.
    /// </summary>
    public void InitBlockHitGodAnim() {
        gAnimControl = FindObjectOfType<SledGodModAnimation>();
        if(gAnimControl != null) {
            gAnimControl.Init();
        }
    }

    /// <summary>
    /// Time of the last block hit that cost a heart; it starts at 0.
    /// </summary>
    private float lastBlockHit;

    /// <summary>
    /// Particles and a sound play on every hit. A heart is lost at most once per second: hits
    /// within one second of lastBlockHit only make effects. At zero hearts, while the fsm is in
    /// "run", the progress is stored and "GOAL" ends the bonus run.
    /// </summary>
    public void SledHitBlock(GameObject block) {
        // Spawn block getting PTC
        PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("ptc-getBlock"), block.transform.position, Quaternion.identity, null);

        // Random.Range with ints excludes the maximum, so the sound is collision1, collision2 or
        // collision3.
        DCUtility.soundPopAtOrigin("collision" + UnityEngine.Random.Range(1, 4), false);

        if(Time.time > lastBlockHit + 1f) {
            if(gAnimControl != null) {
                gAnimControl.StartAnim();
            }
            // Hearts stay within 0 to 3, so further hits at 0 do not go negative.
            GameData.BonusHeart = Mathf.Clamp(GameData.BonusHeart - 1, 0, 3);
            if(GameData.BonusHeart == 0 && fsm.ActiveStateName == "run") {
                GameData.bonusProgress = PathMoveControl.Instance.percentage;
                fsm.SendEvent("GOAL");
            }
            // Updated only when a heart is lost, which starts the next one-second window.
            lastBlockHit = Time.time;
        }
    }

    /// <summary>
    /// Each coin is destroyed on pickup, so it is counted once.
    /// </summary>
    public void SledHitCoin(GameObject coin) {
        PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("ptc-getCoin"), coin.transform.position, Quaternion.identity, null);
        DCUtility.soundPopAtOrigin("newRecord", false);
        
        Destroy(coin);
        GameData.BonusCoin++;
    }

    /// <summary>
    /// Refunds every boost level bought: level 2 adds back boostCost[0] and boostCost[1]. A level
    /// above the length of the cost list would throw.
    /// </summary>
    public void ReturnBoostCost () {
        for(int i  = 0; i < BoostStatic.list.Count; i++) {
            int boostLevel = GameData.GetBoostLevel(BoostStatic.list[i].itemId);
            for(int j = 0; j < boostLevel; j++) {
                DataClass.Instance.userData.AddCost( BoostStatic.list[i].boostCost[j] );
            }
        }
    }

    /// <summary>
    /// Shows the auto-push notice only in auto-push mode and only while AutoPushActiveUI.isViewed
    /// is false.
    /// </summary>
    public void PopAutoPushBonusAtived () {
        if(GameData.IsAutoPushMode && !AutoPushActiveUI.isViewed) {
            GameObjectProvider.Instance.StartupObject("autoPushActive", null);
        }
    }
}
