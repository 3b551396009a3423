/*
 * Builds a scene of separate developer views side by side: stroke and camera-turn inputs, touch
 * and mouse tests, an Animator test, a ball run along spline paths, and a rally ball with one play
 * side of lines. Shape makes each spline path as a new MegaShape holding one spline with the given
 * knots. Watch ties a label to a function that a Show component evaluates every Update, and the
 * Screen prints the label whenever its text changes.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The developer views: the debug labels with the stroke and camera-turn cursors, TouchTest,
    /// testmouse, playertest with its test1 state, the ball run along four spline paths, and the
    /// first rally view. The labels named ...At show what a view would draw, as it changes.
    /// </summary>
    public static class TestScene
    {
        public static void Build()
        {
            // The cursors' camera; the camera-turn cursor sets its turn every frame.
            Kit.Obj("Main Camera").AddComponent<Camera>();

            DebugLabelPross debug = Kit.Obj("DebugLabelList").AddComponent<DebugLabelPross>();
            // Three debug labels, made under the list object.
            debug.debugLabel = new UILabel[3];
            for (int i = 0; i < debug.debugLabel.Length; i++)
                debug.debugLabel[i] = Kit.Label("DebugLabel" + i, debug.transform);

            InputTouchStrokeCtrl stroke = Kit.Obj("StrokeInput").AddComponent<InputTouchStrokeCtrl>();
            stroke.strokeCursor = Kit.Sprite("StrokeCursor", stroke.transform);
            // The stroke button is wired to press, release and click; the camera-turn button below
            // only to press and release.
            Kit.Button("StrokeButton", stroke.transform, stroke.BTOnPress, stroke.BTOnRelease, stroke.BTOnClick);
            InputTouchCameraRotateCtrl turn = Kit.Obj("CameraTurnInput").AddComponent<InputTouchCameraRotateCtrl>();
            turn.moveCursor = Kit.Sprite("CameraTurnCursor", turn.transform);
            Kit.Button("CameraTurnButton", turn.transform, turn.BTOnPress, turn.BTOnRelease);

            GameObject touchTest = Kit.Obj("TouchTest");
            touchTest.AddComponent<TouchEvent>();
            // TouchTest's output label is a child of its own object.
            touchTest.AddComponent<TouchTest>().output = Kit.Label("TouchTestOutput", touchTest.transform);
            GameObject mouse = Kit.Obj("testmouse");
            mouse.AddComponent<MouseMoveProcess>();
            mouse.AddComponent<testmouse>();

            // The trigger, set now, takes test1 on once it has run half a second, as a clip's end would.
            GameObject player = Kit.Obj("PlayerTest");
            Animator anim = player.AddComponent<Animator>();
            anim.runtimeAnimatorController = new RuntimeAnimatorController()
                .AddState("test1", new test1())
                .AddState("test2")
                .AddTransition("test1", "Next", "test2", 0.5f);
            anim.SetTrigger("Next");
            playertest test = player.AddComponent<playertest>();

            // A serve: the toss, the hit down, over the net, and on to the far end.
            GameObject splineBall = Kit.Obj("SplineBall");
            BallTranslateCtrl run = splineBall.AddComponent<BallTranslateCtrl>();
            run.rotateBallSpline = splineBall.AddComponent<RotateBallSpline>();
            // Each path starts where the previous one ends: (0, 8, 14) to (0, 12, 14) to (0, 8, 7)
            // to (0, 11, 0) to (0, 8, -7) to (0, 10, -14); only path 2 has three knots.
            run.path = new MegaShape[]
            {
                Shape("SplinePath0", new Vector3(0f, 8f, 14f), new Vector3(0f, 12f, 14f)),
                Shape("SplinePath1", new Vector3(0f, 12f, 14f), new Vector3(0f, 8f, 7f)),
                Shape("SplinePath2", new Vector3(0f, 8f, 7f), new Vector3(0f, 11f, 0f), new Vector3(0f, 8f, -7f)),
                Shape("SplinePath3", new Vector3(0f, 8f, -7f), new Vector3(0f, 10f, -14f)),
            };

            // The first rally view: the ball on the stroke line of side 0.
            MegaShape line = Shape("LineStroke", new Vector3(0f, 9f, -16f), new Vector3(0f, 8f, -7f));
            // Stroke, shot and out lines also chain end to start, running from z -16 to z 20.
            MegaShape shot = Shape("LineShot", new Vector3(0f, 8f, -7f), new Vector3(0f, 10f, 7f));
            MegaShape lineOut = Shape("LineOut", new Vector3(0f, 10f, 7f), new Vector3(0f, 6f, 20f));
            foreach (MegaShape shape in new MegaShape[] { line, shot, lineOut })
                shape.gameObject.AddComponent<LineShapeInfo>();
            // One play side with one line type, each list holding a single shape.
            StrokeTypeList side = new StrokeTypeList();
            side.lineType = new LineTypeList[] { new LineTypeList() };
            side.lineType[0].lineStroke = new MegaShape[] { line };
            side.lineType[0].lineShot = new MegaShape[] { shot };
            side.lineType[0].lineOut = new MegaShape[] { lineOut };
            side.serveLineList = new ServeTypeList();
            // The serve lists reuse the same three shapes, and toss and stroke share one array
            // instance.
            side.serveLineList.serveToss = side.serveLineList.serveStroke = new MegaShape[] { line };
            side.serveLineList.serveShot = new MegaShape[] { shot };
            side.serveLineList.serveOut = new MegaShape[] { lineOut };
            GameObject rallyBall = Kit.Obj("RallyBall");
            BallMoveController move = rallyBall.AddComponent<BallMoveController>();
            // The ball starts in the PlayerServe state, with this side as the only entry in
            // playSide.
            move.gameState = GameStatement.PlayerServe;
            move.ballLineInfo = new PlaySide();
            move.ballLineInfo.playSide = new StrokeTypeList[] { side };

            PlayManagerController playManager = Kit.Obj("PlayManager").AddComponent<PlayManagerController>();
            // The characters stand at the stage's ±18.5 in z, but at x 0.
            playManager.characterA = Kit.Obj("CharacterSideA", null, new Vector3(0f, 0f, -18.5f));
            playManager.characterB = Kit.Obj("CharacterSideB", null, new Vector3(0f, 0f, 18.5f));
            playManager.characterA.AddComponent<PinpongCharacterController>();
            playManager.characterB.AddComponent<PinpongCharacterController>();
            GameObject introCamera = Kit.Obj("IntroCamera", null, new Vector3(0f, 20f, 40f));
            introCamera.AddComponent<Camera>();
            introCamera.AddComponent<CameraIntroCtrl>();

            // Prints the current path number and the rounded position, e.g. "path 2 (0, 10, 1)".
            Watch("SplineBallAt", () => "path " + run.pathNum + " " + At(splineBall));
            Watch("PlayerTestAt", () => "k " + test.k);
            // Yaw rounded to whole degrees, in the 0 to 360 range that eulerAngles gives.
            Watch("IntroCameraAt", () => "turned " + Math.Round(introCamera.transform.rotation.eulerAngles.y) + "°");
            Watch("RallyBallAt", () => At(rallyBall));
        }

        static MegaShape Shape(string name, params Vector3[] points)
        {
            MegaShape shape = Kit.Obj(name).AddComponent<MegaShape>();
            MegaSpline spline = new MegaSpline();
            foreach (Vector3 p in points)
                spline.knots.Add(new MegaKnot(p));
            // One spline per shape, with its knots in the order given.
            shape.splines.Add(spline);
            return shape;
        }

        static string At(GameObject go)
        {
            Vector3 p = go.transform.position;
            // Rounded to whole units with the invariant culture, so (1.6, 8.4, -7.2) prints "(2,
            // 8, -7)".
            return string.Format(CultureInfo.InvariantCulture, "({0:F0}, {1:F0}, {2:F0})", p.x, p.y, p.z);
        }

        static void Watch(string name, Func<string> value)
        {
            // The label is made at top level, and Show is added to the label's own object.
            Kit.Label(name, null).gameObject.AddComponent<Show>().value = value;
        }

        /// <summary>Puts a value on its label every frame, after the views have run.</summary>
        class Show : MonoBehaviour
        {
            public Func<string> value;

            /// <summary>
            /// Reads the function every Update even when nothing changed; the Screen prints only
            /// when the text differs.
            /// </summary>
            void Update() { GetComponent<UILabel>().text = value(); }
        }
    }
}
