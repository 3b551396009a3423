/*
 * Drives the Stage00 and Test scenes through a test runner and checks the animator states, camera
 * angles and labels that taps, mouse drags and cursor swipes lead to. ToToss taps past the intro
 * and the serve-ready state, so every serve test begins with the user's character mid-toss. The
 * swipe theory feeds GameInputMag pointer positions one frame at a time and then reads the
 * resulting animator state. The replay test checks that taps move GameController from AttackFail
 * to Gesture and then to SetServe. The Test scene tests read where the balls are after half a
 * second, and the debug labels a drag sets.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The keyboard and mouse input (GameInputMag with MouseMoveProcess) and the Test scene's views.</summary>
    public class InputTests
    {
        static bool IsIn(string name, string state)
        {
            // Only animator layer 0 is read, so a state on any other layer never matches.
            return TestKit.Find<Animator>(name).GetCurrentAnimatorStateInfo(0).IsName(state);
        }

        /// <summary>Past the intro to the user's toss, by taps.</summary>
        static Runner ToToss()
        {
            Runner runner = TestKit.Start("Stage00");
            runner.Tap(640, 360);
            // The first tap leaves the intro. The wait is asserted, so the test fails here if
            // ServeReady never comes, rather than going on to tap in the wrong state.
            Assert.True(TestKit.RunUntil(runner, () => IsIn("CharacterSideB", "ServeReady")));
            runner.Tap(640, 360);
            Assert.True(IsIn("CharacterSideB", "Toss"));
            return runner;
        }

        [Theory]
        [InlineData(640, 200, 640, 500, true)]
        [InlineData(640, 300, 640, 400, false)]
        [InlineData(640, 500, 640, 200, false)]
        public void MouseSwipeServesOnlyWhenLongAndUpward(float x1, float y1, float x2, float y2, bool serves)
        {
            Runner runner = ToToss();
            // Only the mouse input reads the drag, as UserCtrl would poll it during the toss.
            TestKit.Find<TouchEvent>("CharacterSideB").m_isCutInput = true;
            GameInputMag input = TestKit.Find<GameInputMag>("CharacterSideB");
            input.InitServeInput();
            // Seven samples, i from 0 to 6, walk the pointer linearly from the start point to the
            // end point. For 640,200 to 640,500 the y values are 200, 250, …, 500. Each sample
            // reaches ServeInputProcess before its frame runs.
            for (int i = 0; i <= 6; i++)
            {
                Input.SetMouse(true, new Vector3(x1 + (x2 - x1) * i / 6f, y1 + (y2 - y1) * i / 6f, 0f));
                input.ServeInputProcess();
                runner.Frame();
            }
            // Releasing at the end point ends the drag. Only the first row, 300 pixels with y
            // rising, is expected to serve. The 100-pixel drag and the falling one leave the
            // character in Toss.
            Input.SetMouse(false, new Vector3(x2, y2, 0f));
            runner.Frame();
            Assert.True(IsIn("CharacterSideB", serves ? "Serve" : "Toss"));
        }

        [Fact]
        public void TapSkipsReplayThenGestures()
        {
            Runner runner = ToToss();
            Assert.True(TestKit.RunUntil(runner, () => IsIn("GameController", "AttackFail")));
            runner.Wait(0.6f);
            // After the 0.6 s wait, a tap during the failed-attack replay is expected to move the
            // controller on to the Gesture shot.
            runner.Tap(640, 360);
            runner.Wait(0.1f);
            Assert.True(IsIn("GameController", "Gesture"));
            // The gesture shot's angles are degrees.
            Assert.Equal(new Vector3(5f, 233f, 358f), Round(TestKit.Find<Camera>("Main Camera").transform.rotation.eulerAngles));
            runner.Wait(0.6f);
            runner.Tap(640, 360);
            runner.Wait(0.1f);
            Assert.True(IsIn("GameController", "SetServe"));
        }

        static Vector3 Round(Vector3 v)
        {
            // Each Euler angle is rounded to a whole degree, so the exact camera comparison is not
            // upset by float noise.
            return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
        }

        [Fact]
        public void TestSceneBallsRunTheirPaths()
        {
            Runner runner = TestKit.Start("Test");
            BallMoveController rally = TestKit.Find<BallMoveController>("RallyBall");
            rally.gameState = GameStatement.Play;
            TestKit.Find<PlayManagerController>("PlayManager").gameState = GameStatement.Play;
            float hitTime = rally.lineTime;
            runner.Wait(0.5f);

            // The spline ball stops at its last path's end; the rally ball runs its stroke line as time goes.
            Assert.Equal("path 3 (0, 10, -14)", TestKit.Find<UILabel>("SplineBallAt").text);
            Assert.InRange(rally.transform.position.z, -11f, -10f);
            // lineTime counts down as the rally ball moves, so after 0.5 s it should sit about 0.5
            // below its starting value.
            Assert.InRange(hitTime - rally.lineTime, 0.49f, 0.51f);
        }

        [Theory]
        [InlineData(900, 360, "DebugLabel1", "Stroke: Right")]
        [InlineData(640, 600, "DebugLabel2", "Spin: Top")]
        public void StrokeCursorDragShowsOnDebugLabel(float x, float y, string label, string text)
        {
            Runner runner = TestKit.Start("Test");
            // A drag from screen centre to x 900 is expected to show a right stroke on the first
            // label. A drag up to y 600 is expected to show top spin on the second. Each label is
            // read after StrokeButton's click.
            runner.Swipe(640, 360, x, y);
            runner.Click("StrokeButton", 0);
            Assert.Equal(text, TestKit.Find<UILabel>(label).text);
        }
    }
}
