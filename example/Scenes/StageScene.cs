/*
 * Builds the match stage in code: table reference points, the ball, the game controller, both
 * players, the camera, the UI, and the Animator controllers that drive them. Build creates each
 * object through Kit and then wires components together by assigning their fields directly, so
 * each link is set here rather than looked up later. The final block hands the game controller its
 * collaborators after every object they name exists. The controllers are built by chaining
 * AddState and AddTransition; each transition names a source state, a trigger and a target, and
 * some pass null as the source.
 */
using UnityEngine;
using _KW_;
using TELRINIA;

namespace Example
{
    /// <summary>
    /// A match stage (Stage00 to Stage03): the table (real size times ten: 15.2 wide, 27.4 long,
    /// its top at 7.6), the user at +z, the AI at -z, the camera, the game's UI, and the three
    /// Animator controllers whose states carry the H*.cs behaviours.
    /// </summary>
    public static class StageScene
    {
        public static void Build()
        {
            // Started here directly, the stage gets the managers the Intro scene leaves behind:
            // Mng_Data reads the sound option, Mng_UI loads the sounds.
            _ = BaseSingleton<Mng_Data>.instance;
            _ = BaseSingleton<Mng_UI>.instance;

            // The corners are half the table sizes, x ±7.6 and z ±13.7, at the top height; the
            // collision checker gets both as objects.
            GameObject tableMin = Kit.Obj("TableMinPoint", null, new Vector3(-7.6f, 7.6f, -13.7f));
            GameObject tableMax = Kit.Obj("TableMaxPoint", null, new Vector3(7.6f, 7.6f, 13.7f));
            // Centre of the table top, which later becomes the camera controller's look target.
            GameObject tableCenter = Kit.Obj("TableCenter", null, new Vector3(0f, 7.6f, 0f));

            GameObject ball = Kit.Obj("Ball");
            ball.tag = "BALL";
            ball.AddComponent<MeshRenderer>();
            ball.AddComponent<TrailRenderer>();
            // This BallCtrl is assigned to the game controller's ballctrl below.
            BallCtrl ballCtrl = ball.AddComponent<BallCtrl>();

            GameObject controllerObj = Kit.Obj("GameController");
            // The match state machine from GameStates runs on this object, alongside the checker,
            // path creator, controller and BallAniCtrl.
            Animator gameAnimator = controllerObj.AddComponent<Animator>();
            gameAnimator.runtimeAnimatorController = GameStates();
            BallCollisionChecker checker = controllerObj.AddComponent<BallCollisionChecker>();
            checker.TableMinPoint = tableMin;
            checker.TableMaxPoint = tableMax;
            controllerObj.AddComponent<BallSimulPathCreater>();
            GameController game = controllerObj.AddComponent<GameController>();
            // The BallAniCtrl is added to the same object and assigned straight into the
            // controller's field.
            game.ballaniCreater = controllerObj.AddComponent<BallAniCtrl>();
            game.ballctrl = ballCtrl;

            // The user, CharacterSideB.
            GameObject serveB = Kit.Obj("ServePositionB", null, new Vector3(2f, 0f, 18.5f));
            // The user starts on its serve spot at (2, 0, 18.5), beyond the table's +z edge at
            // 13.7.
            GameObject sideB = Kit.Obj("CharacterSideB", null, serveB.transform.position);
            // Made under the user object with the vector (0, 14, 14).
            Kit.Obj("PlayerCameraFallowPoint", sideB.transform, new Vector3(0f, 14f, 14f));
            // Each player gets its own PlayerStates() result, so the two Animators never share one
            // controller object.
            sideB.AddComponent<Animator>().runtimeAnimatorController = PlayerStates();
            UserCtrl user = sideB.AddComponent<UserCtrl>();
            sideB.AddComponent<TouchCtrl>();
            TouchEvent touch = sideB.AddComponent<TouchEvent>();
            // inputMag receives its two test views and two switch buttons further down, before the
            // game controller is given it.
            GameInputMag inputMag = sideB.AddComponent<GameInputMag>();
            sideB.AddComponent<MouseMoveProcess>();
            // Only the user's player type is set here; the AI's field is left untouched.
            user.plyerType = GameController.PLAYER_TYPE.USER;

            // The AI, CharacterSideA.
            GameObject serveA = Kit.Obj("ServePositionA", null, new Vector3(-2f, 0f, -18.5f));
            // The AI's serve spot (-2, 0, -18.5) mirrors the user's through the table centre in
            // both x and z.
            GameObject sideA = Kit.Obj("CharacterSideA", null, serveA.transform.position);
            sideA.AddComponent<Animator>().runtimeAnimatorController = PlayerStates();
            AiCtrl ai = sideA.AddComponent<AiCtrl>();
            // The stroke-direction component sits on the AI's own object and is also referenced
            // from AiCtrl.
            ai.strokedirectionAi = sideA.AddComponent<StrokeDirectionAi>();

            // The camera, with a spot per fault kind and side.
            GameObject cam = Kit.Obj("Main Camera", null, new Vector3(0f, 20f, 40f));
            // The camera starts at (0, 20, 40), above and beyond the user's end of the table.
            cam.AddComponent<Camera>();
            cam.AddComponent<Animator>().runtimeAnimatorController = CameraStates();
            // The path follower is added but starts disabled.
            cam.AddComponent<MegaPathFollow>().enabled = false;
            GameCameraController camCtrl = cam.AddComponent<GameCameraController>();
            FailBallCameraSet failSet = cam.AddComponent<FailBallCameraSet>();
            // swinguserfail indices: 0 is a net fault by the user, 1 a net fault by the AI, 2 an
            // out by the user, 3 an out by the AI. Each AI spot mirrors the user's spot in x and
            // z.
            failSet.swinguserfail[0] = Kit.Obj("FailNetUser", null, new Vector3(12f, 12f, 4f));
            failSet.swinguserfail[1] = Kit.Obj("FailNetAI", null, new Vector3(-12f, 12f, -4f));
            failSet.swinguserfail[2] = Kit.Obj("FailOutUser", null, new Vector3(14f, 14f, -20f));
            failSet.swinguserfail[3] = Kit.Obj("FailOutAI", null, new Vector3(-14f, 14f, 20f));
            camCtrl.gamecontrl = game;
            camCtrl.failBallCameraSet = failSet;
            camCtrl.lookTarget = tableCenter.transform;

            // The play manager holds both characters and the camera controller.
            PlayManagerController playManager = Kit.Obj("PlayManager").AddComponent<PlayManagerController>();
            playManager.characterA = sideA;
            playManager.characterB = sideB;
            playManager.mainCameraCtrl = camCtrl;
            // An object named EasyTouchInput with no component added to it.
            Kit.Obj("EasyTouchInput");

            // BuildUi returns the info controller, which the game controller receives in the final
            // block.
            GamePlayInfomationCtrl info = BuildUi(game);

            // The timing button both players hide, and the user's timing mark with its hit effects.
            InputServeButtonCtrl timingButton = Kit.Obj("TimingButton").AddComponent<InputServeButtonCtrl>();
            // The UIPanel makes the Screen treat the button as UI, so its showing and hiding is
            // printed.
            timingButton.gameObject.AddComponent<UIPanel>();
            timingButton.progressBar = Kit.Sprite("ProgressBar", timingButton.transform);
            timingButton.hitPoint = Kit.Sprite("HitPoint", timingButton.transform);
            SwingTimingMark mark = Kit.Obj("SwingTimingMark").AddComponent<SwingTimingMark>();
            Kit.Tween("TimingRing", mark.transform);
            // Effects by index: 0 Miss, 1 Good, 2 Perfect. Each gets a label with the word in
            // capitals, so the Screen prints e.g. "PERFECT" when it shows.
            string[] hits = { "Miss", "Good", "Perfect" };
            for (int i = 0; i < hits.Length; i++)
            {
                mark.HitEffect[i] = Kit.Obj("HitEffect" + i);
                Kit.Tween(hits[i], mark.HitEffect[i].transform).gameObject.AddComponent<UILabel>().text = hits[i].ToUpper();
            }

            // Both players share the single game controller and the single timing button.
            foreach (PlayerCtrl player in new PlayerCtrl[] { user, ai })
            {
                player.gamecontrl = game;
                player.uiTimingBtn = timingButton;
            }
            // Each side's serve spot is the same object the character was placed at when it was
            // made.
            user.servePositionobj = serveB;
            user.swingTimeMark = mark;
            ai.servePositionobj = serveA;

            // The keyboard and mouse input with its two controller test views and their switches.
            for (int i = 0; i < 2; i++)
            {
                // Index 0 is the Aurora view and index 1 the Obar view, in that order in
                // inputMag.ctrls.
                ControllerUITestCtrl view = Kit.Obj(i == 0 ? "ControllerAurora" : "ControllerObar").AddComponent<ControllerUITestCtrl>();
                view.gameObject.AddComponent<UIPanel>();
                view.m_buttonSpriteUp = Kit.Sprite("ArrowUp", view.transform).gameObject;
                view.m_buttonSpriteDwn = Kit.Sprite("ArrowDown", view.transform).gameObject;
                view.m_TiltR = Kit.Sprite("TiltRight", view.transform).gameObject;
                view.m_TiltL = Kit.Sprite("TiltLeft", view.transform).gameObject;
                view.m_Center = Kit.Sprite("Center", view.transform).gameObject;
                // Of each view's five sprites, only the centre one starts hidden.
                view.m_Center.SetActive(false);
                inputMag.ctrls[i] = view;
            }
            // btns holds the Obar switch first and the Aurora switch second.
            inputMag.btns[0] = Kit.Button("ObarButton", null, inputMag.OnChangeOBar);
            inputMag.btns[1] = Kit.Button("AuroraButton", null, inputMag.OnChangeAuror);

            // These links are set last, after every object they name has been built.
            game.cameracontroller = camCtrl;
            game.infoui = info;
            game.playmang = playManager;
            game.gameInputProcess = inputMag;
            game.m_touchHandler = touch;
            game.userPlayer = user;
            game.aiPlayer = ai;
        }

        /// <summary>The intro and game panels, the point popup, the pause menu and the result dialog.</summary>
        static GamePlayInfomationCtrl BuildUi(GameController game)
        {
            GamePlayInfomationCtrl info = Kit.Obj("GamePlayInfomation").AddComponent<GamePlayInfomationCtrl>();
            info.m_gameController = game;

            // Intro panel: a fixed prompt and, for each side, a country label, flag and name,
            // given no text here.
            Transform intro = Kit.Panel("Panel_Intro").transform;
            Kit.Label("PressAnyKey", intro, "Press any key");
            info.playerIntroCountryLabel = Kit.Label("PlayerIntroCountry", intro);
            info.playerIntroFlagSprite = Kit.Sprite("PlayerIntroFlag", intro);
            info.playerIntroNameLabel = Kit.Label("PlayerIntroName", intro);
            info.otherPlayerIntroCountryLabel = Kit.Label("AiIntroCountry", intro);
            info.otherPlayerIntroFlagSprite = Kit.Sprite("AiIntroFlag", intro);
            info.otherPlayerIntroNameLabel = Kit.Label("AiIntroName", intro);

            // In-game panel: per side the same three fields plus a serve-turn marker, games and
            // score.
            Transform panel = Kit.Panel("Panel_Game").transform;
            info.playerCountryLabel = Kit.Label("PlayerCountry", panel);
            info.playerFlagSprite = Kit.Sprite("PlayerFlag", panel);
            info.playerNameLabel = Kit.Label("PlayerName", panel);
            info.playerServeTurn = Kit.Sprite("PlayerServeTurn", panel);
            info.playerSetScore = Kit.Label("PlayerGames", panel);
            info.playerScore = Kit.Label("PlayerScore", panel);
            info.otherPlayerCountryLabel = Kit.Label("AiCountry", panel);
            info.otherPlayerFlagSprite = Kit.Sprite("AiFlag", panel);
            info.otherPlayerNameLabel = Kit.Label("AiName", panel);
            info.otherPlayerServeTurn = Kit.Sprite("AiServeTurn", panel);
            info.otherPlayerSetScore = Kit.Label("AiGames", panel);
            info.otherPlayerScore = Kit.Label("AiScore", panel);

            // The popup is a panel under Panel_Game, so the Screen also treats it as hidden
            // whenever the game panel's alpha is 0, since Look checks every panel up the parents.
            UIPanel popup = Kit.Panel("PointPopup", panel);
            popup.gameObject.AddComponent<UIPanelAnimationCtrl>();
            // The popup is handed over twice: once as its UIPanel and once as its GameObject.
            info._pointPopup = popup;
            info.pointPopup = popup.gameObject;
            info.popupTop = Kit.Label("PopupTop", popup.transform);
            info.popupInfo = Kit.Label("PopupInfo", popup.transform);

            GamePlayMenuButton menu = Kit.Obj("GamePlayMenu").AddComponent<GamePlayMenuButton>();
            info.m_gameMenuButton = menu;
            // Resume and the in-game MenuButton both call OnClick_Menu; hideMenu gets the menu
            // button and unhideMenu the pause panel.
            Transform pause = Kit.Panel("PauseMenu").transform;
            Kit.Button("ResumeButton", pause, info.OnClick_Menu);
            Kit.Button("PauseExitButton", pause, info.OnClick_Exit);
            menu.hideMenu = new GameObject[] { Kit.Button("MenuButton", panel, info.OnClick_Menu).gameObject };
            menu.unhideMenu = new GameObject[] { pause.gameObject };

            // The result dialog is a panel whose replay and exit buttons call the info controller.
            PlayEndDig dialog = Kit.Obj("PlayEndDig").AddComponent<PlayEndDig>();
            dialog.gameObject.AddComponent<UIPanel>();
            info.m_laWinLose = Kit.Label("WinLose", dialog.transform);
            info.m_laPlusPoint = Kit.Label("PlusPoint", dialog.transform);
            Kit.Button("ReplayButton", dialog.transform, info.OnClick_ReplayGame);
            Kit.Button("ExitButton", dialog.transform, info.OnClick_Exit);
            // Set inactive after its children are made and wired, so they are hidden along with
            // it.
            dialog.gameObject.SetActive(false);
            info.PlayResultDig = dialog;

            // The hint label gets its text first and is then hidden.
            info.m_goShowExplain = Kit.Label("Explain", null, "Swipe up to hit the ball").gameObject;
            info.m_goShowExplain.SetActive(false);
            return info;
        }

        /// <summary>The match: the game controller's states, from the preview to the game end.</summary>
        static RuntimeAnimatorController GameStates()
        {
            // Match flow: PreView, GameStart, SetServe, ServeDecision, Observe. From Observe,
            // AttackDecision returns to Observe on AgainPlay. Faults pass through AttackFail and
            // Gesture, which leads to the next serve or to GameEnd, and RePlayGame goes back to
            // GameStart. Trigger names are strings separate from the state names, e.g.
            // ServDecision and NoToch.
            return new RuntimeAnimatorController()
                .AddState("PreView", new HGamePreView())
                .AddState("GameStart", new HGameStart())
                .AddState("SetServe", new HSetServe())
                .AddState("ServeDecision", new HserveDecision())
                .AddState("Observe", new HGameObserve())
                .AddState("AttackDecision", new HAttackDecision())
                .AddState("AttackFail", new HAttackFail())
                .AddState("Gesture", new HGameGestureTime())
                .AddState("GameEnd", new HGameEnd())
                .AddTransition("PreView", "StartGame", "GameStart")
                .AddTransition("GameStart", "UserGameReady", "SetServe")
                .AddTransition("SetServe", "ServDecision", "ServeDecision")
                .AddTransition("SetServe", "NoToch", "AttackFail")
                .AddTransition("ServeDecision", "Observe", "Observe")
                .AddTransition("ServeDecision", "AttackFail", "AttackFail")
                .AddTransition("Observe", "AttackDecision", "AttackDecision")
                .AddTransition("Observe", "NoToch", "AttackFail")
                .AddTransition("AttackDecision", "AgainPlay", "Observe")
                .AddTransition("AttackDecision", "AttackFail", "AttackFail")
                .AddTransition("AttackFail", "GoGesture", "Gesture")
                .AddTransition("Gesture", "NextServe", "SetServe")
                .AddTransition("Gesture", "GameEnd", "GameEnd")
                .AddTransition("GameEnd", "RePlayGame", "GameStart");
        }

        /// <summary>A player: to its place, the serve, the strokes, the replay and the gestures.</summary>
        static RuntimeAnimatorController PlayerStates()
        {
            // Idle, Stand and RePlayReady are given no behaviour.
            RuntimeAnimatorController states = new RuntimeAnimatorController()
                .AddState("Idle")
                .AddState("SetPosition", new HSetPosition())
                .AddState("Stand")
                .AddState("GoServePosition", new HGoServPosition())
                .AddState("ServeReady", new HServeReady())
                .AddState("Toss", new HToss())
                .AddState("Serve", new HServe())
                .AddState("ReadyAttack", new HReadyAttack())
                .AddState("Attack", new HAttack())
                .AddState("RePlayReady")
                .AddState("Win", new HWin())
                .AddState("Lose", new HLose());
            // MovePlayposition leads to SetPosition from each of these three states, and from Win
            // and Lose too, where it has the two-second exit time.
            foreach (string from in new string[] { "Idle", "Stand", "RePlayReady" })
                states.AddTransition(from, "MovePlayposition", "SetPosition");
            // A gesture plays two seconds before the player walks back.
            states.AddTransition("Win", "MovePlayposition", "SetPosition", 2f)
                .AddTransition("Lose", "MovePlayposition", "SetPosition", 2f)
                .AddTransition("SetPosition", "InStartPosition", "Stand")
                .AddTransition(null, "GoServePosition", "GoServePosition")
                .AddTransition("GoServePosition", "OnInServeposition", "ServeReady")
                .AddTransition("ServeReady", "StartToss", "Toss")
                .AddTransition("Toss", "StartServe", "Serve")
                .AddTransition(null, "StartOffend", "ReadyAttack")
                .AddTransition("ReadyAttack", "StrokeLeft", "Attack")
                .AddTransition("ReadyAttack", "StrokeRight", "Attack")
                .AddTransition("ReadyAttack", "StrokeCenter", "Attack")
                .AddTransition(null, "RePlayReady", "RePlayReady")
                .AddTransition(null, "Win", "Win")
                .AddTransition(null, "Lose", "Lose");
            return states;
        }

        static RuntimeAnimatorController CameraStates()
        {
            // Intro carries two behaviours, HCameraIntro and HCameraStand. Every camera transition
            // has a null source and its own Go trigger, one per state.
            return new RuntimeAnimatorController()
                .AddState("Intro", new HCameraIntro(), new HCameraStand())
                .AddState("Ready", new HCameraReady())
                .AddState("FollowUser", new HCameraFollowBall())
                .AddState("FailBall", new HFailBall())
                .AddState("Gesture", new HCameraCharGesture())
                .AddState("GameEnd", new HCameraGameEnd())
                .AddTransition(null, "GoIntro", "Intro")
                .AddTransition(null, "GoReady", "Ready")
                .AddTransition(null, "GoFollowUser", "FollowUser")
                .AddTransition(null, "GoFailBall", "FailBall")
                .AddTransition(null, "GoGesture", "Gesture")
                .AddTransition(null, "GoGameEnd", "GameEnd");
        }
    }
}
