/*
 * Plays and scores matches in Stage00, both through a test runner and by calling GameController
 * and its score, stroke-path, collision and AI helpers directly. Each test gets a fresh runner and
 * controller from the field initializers. The exception count taken at construction lets a test
 * show that no engine exception was raised during it. PlayPoint drives one rally frame by frame
 * until the combined score grows. It serves by tap and swipe and, when asked, swings inside the
 * stroke window. The scoring tests call PlayerScoreAdd and OtherPlayerScoreAdd directly to reach
 * deuce, game end and match end. Stroke builds a serve or stroke path, so fault decisions, net and
 * table hits and timing windows can be checked without a rally.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A match on the example's Stage scene: the rally, the scoring, the flight and the AI.</summary>
    public class MatchTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts Stage00 afresh.
        /// Initializers run in text order, so the scene is loaded before Match searches it and
        /// before the exception baseline is read.
        /// </summary>
        Runner runner = TestKit.Start("Stage00");
        GameController game = Match();
        /// <summary>
        /// Baseline for the final check that a test raised no engine exceptions. It is read after
        /// the scene start, so exceptions during loading are not counted.
        /// </summary>
        readonly int errors = Engine.exceptionCount;

        /// <summary>
        /// xUnit calls this after every test, so engine state does not carry into the next
        /// instance.
        /// </summary>
        public void Dispose() { Engine.Reset(); }

        /// <summary>
        /// The as cast yields null if no GameController is found, and later member access would
        /// then throw.
        /// </summary>
        static GameController Match() { return UnityEngine.Object.FindObjectOfType(typeof(GameController)) as GameController; }

        bool In(PlayerCtrl player, string state)
        {
            return player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
        }

        string Label(string name) { return TestKit.Find<UILabel>(name).text; }

        /// <summary>
        /// Sum of both players' points in the current game. PlayPoint watches it to see when a
        /// point has been decided.
        /// </summary>
        int Points() { return game.infoui.playerNowScore + game.infoui.otherPlayerNowScore; }

        /// <summary>Plays one point: the user serves when it is the user's turn and swipes at the marked time only when returning.</summary>
        void PlayPoint(bool userReturns)
        {
            int before = Points();
            bool served = false;
            // The 3600-frame cap keeps a rally that never ends from hanging the test. Hitting the
            // cap leaves the sum unchanged, so the final assertion fails.
            for (int frame = 0; frame < 3600 && Points() == before; frame++)
            {
                // The served flag limits the user to one serve per call, even if ServeReady shows
                // again during the point.
                if (!served && In(game.userPlayer, "ServeReady"))
                {
                    // Tap, then wait 0.3 s for the toss, then make a 300-pixel upward swipe. This
                    // is the same drag that InputTests expects to serve.
                    runner.Tap(640, 300);
                    runner.Wait(0.3f);
                    runner.Swipe(640, 200, 640, 500);
                    served = true;
                }
                else if (userReturns && In(game.userPlayer, "ReadyAttack") && game.isUserStrockeEffectTime())
                    runner.Swipe(640, 200, 640, 500);
                else
                    runner.Frame();
            }
            // Exactly one point must have been added by the end of the rally.
            Assert.Equal(before + 1, Points());
        }

        [Fact]
        public void UserWinsAndLosesPointsAndTheLabelsFollow()
        {
            runner.Key(KeyCode.Space);
            Assert.Equal("0", Label("PlayerScore"));
            Assert.Equal("0", Label("AiScore"));

            // Returning every ball straight, the user wins a point once the AI misses.
            while (game.infoui.playerNowScore == 0)
                PlayPoint(true);
            Assert.Equal("1", Label("PlayerScore"));
            // PopupTop shows the user's points, a colon, then the AI's points.
            Assert.Equal("1 : " + game.infoui.otherPlayerNowScore, Label("PopupTop"));

            // Not swinging, the user loses the point when the AI's ball comes.
            int lost = game.infoui.otherPlayerNowScore;
            // Without a swing the user concedes, so the loop runs until the AI's score moves off
            // its value at the start.
            while (game.infoui.otherPlayerNowScore == lost)
                PlayPoint(false);
            Assert.Equal((lost + 1).ToString(), Label("AiScore"));
            Assert.Equal(game.infoui.playerNowScore + " : " + (lost + 1), Label("PopupTop"));
            Assert.Equal("AI Point", Label("PopupInfo"));
            // No engine exception may have been raised since the field baseline was taken.
            Assert.Equal(errors, Engine.exceptionCount);
        }
    
        [Fact]
        public void ServeChangesEveryTwoPointsThenEveryPointFromTenAll()
        {
            runner.Key(KeyCode.Space);
            GamePlayInfomationCtrl info = game.infoui;
            // Only the first 20 slots are filled; the rest stay false.
            bool[] turns = new bool[24];
            for (int i = 0; i < 20; i++)
            {
                // Even steps give the user a point and odd steps give the AI one, so after step 19
                // the score is 10:10.
                if (i % 2 == 0) info.PlayerScoreAdd(); else info.OtherPlayerScoreAdd();
                turns[i] = info.playerTurn;
            }
            // 1:0 user, 1:1 AI, 2:1 AI, 2:2 user ... 10:10 is deuce.
            Assert.Equal(new bool[] { true, false, false, true, true, false }, turns[0..6]);
            Assert.Equal("DUECE", Label("PopupTop"));
            // From deuce the serve changes after every point, so the 11:10 point is expected to
            // flip playerTurn while the game goes on with NO_END.
            bool atDeuce = info.playerTurn;
            info.PlayerScoreAdd();
            Assert.Equal("MATCH POINT", Label("PopupTop"));
            Assert.NotEqual(atDeuce, info.playerTurn);
            Assert.Equal(GamePlayInfomationCtrl.POINT_PROCESS_RESULT.NO_END, info.playGamePointResult);

            // Two clear points win the game; at two games all that is the match.
            info.PlayerScoreAdd();
            // 12:10 wins the game and ends the match. PlayerGames rises to 3 and PopupTop switches
            // to the games count, 3 : 2.
            Assert.Equal(GamePlayInfomationCtrl.POINT_PROCESS_RESULT.MATCH_END, info.playGamePointResult);
            Assert.Equal("3", Label("PlayerGames"));
            Assert.Equal("3 : 2", Label("PopupTop"));
        }

        [Fact]
        public void AGameWonBeforeTheMatchEndResetsThePoints()
        {
            GamePlayInfomationCtrl info = game.infoui;
            info.playerNowSetScore = 0;
            // Eleven AI points against none take the game 11:0. The expected result is SCROE_END,
            // and the AI's points go back to 0 for the next game.
            for (int i = 0; i < 11; i++)
                info.OtherPlayerScoreAdd();
            Assert.Equal(GamePlayInfomationCtrl.POINT_PROCESS_RESULT.SCROE_END, info.playGamePointResult);
            Assert.Equal("1", Label("AiGames"));
            Assert.Equal(0, info.otherPlayerNowScore);
            Assert.Equal("AI Game Win", Label("PopupInfo"));
        }

        [Fact]
        public void TheMatchEndsWithTheServersResultThenReplayMenuAndExitWork()
        {
            // Points the client's connection at the loopback address where the local GameServer
            // listens.
            Environment.SetEnvironmentVariable("GAME_SERVER_IP", "127.0.0.1");
            GameServer server = new GameServer();
            server.Start();
            try
            {
                // Replaces the field's runner with an Intro run, so the user registers with the
                // server before the match and the end-of-match result has an account to go to.
                runner = TestKit.Start("Intro");
                Assert.True(TestKit.RunUntil(runner, () => GameObject.Find("RegisterPanel")));
                runner.Type("Nickname", "Ace");
                runner.Click("RegisterButton", 0);
                Assert.True(TestKit.RunUntil(runner, () => Engine.sceneName == "Select"));
                // Loading Stage00 replaces the earlier scene's objects, so the controller is
                // looked up again after one frame.
                Application.LoadLevel("Stage00");
                runner.Wait(0.1f);
                game = Match();
                runner.Key(KeyCode.Space);
                // Ten user points make it 10:0, so one more user point wins the game. Rallies are
                // then played until a game ends the match.
                for (int i = 0; i < 10; i++)
                    game.infoui.PlayerScoreAdd();
                while (game.infoui.playGamePointResult != GamePlayInfomationCtrl.POINT_PROCESS_RESULT.MATCH_END)
                    PlayPoint(true);
                Assert.True(TestKit.RunUntil(runner, () => GameObject.Find("PlayEndDig")));
                // Three games means the user took the last game. Otherwise the AI did.
                bool won = game.infoui.playerNowSetScore == 3;
                Assert.Equal(won ? "YOU WIN" : "YOU LOSE", Label("WinLose"));
                Assert.Equal(won ? "EXP : +10" : "EXP : 0", Label("PlusPoint"));
                // A won match on stage 0 opens stage 1.
                Assert.Equal(won ? 1 : 0, PlayerPrefs.GetInt("playStep"));

                // Replay is expected to reopen the match with points at 0 and the user's games
                // back at 2.
                runner.Click("ReplayButton", 0);
                Assert.True(TestKit.RunUntil(runner, () => In(game.userPlayer, "ServeReady")));
                Assert.False(GameObject.Find("PlayEndDig"));
                Assert.Equal("0", Label("PlayerScore"));
                Assert.Equal("2", Label("PlayerGames"));

                // The pause menu stops time by setting timeScale to 0, and Resume sets it back to
                // 1.
                runner.Click("MenuButton", 0);
                Assert.Equal(0f, Time.timeScale);
                runner.Click("ResumeButton", 0);
                Assert.Equal(1f, Time.timeScale);
                runner.Click("MenuButton", 0);
                // Exiting from the pause menu is expected to end the match as a loss and show the
                // end dialog again.
                runner.Click("PauseExitButton", 0);
                Assert.True(TestKit.RunUntil(runner, () => GameObject.Find("PlayEndDig")));
                Assert.Equal("YOU LOSE", Label("WinLose"));
            }
            finally
            {
                // Runs even when an assertion fails, so no server or open socket is left for the
                // next test.
                server.Stop();
                _KW_.NetSocket.Instance.Disconnect();
            }
        }

        /// <summary>
        /// Builds a serve line, or a normal-power stroke line, from start in the given direction.
        /// It then returns the crosspath that ballaniCreater holds after that call.
        /// </summary>
        BallSimulPathINfo Stroke(Vector3 start, BallAniCtrl.DIRCTION_TYPE direction, bool serve)
        {
            if (serve)
                game.ballaniCreater.CreateServeLine(start, direction, true);
            else
                game.ballaniCreater.CreateStrokeLine(start, direction, BallAniCtrl.FOWER_TYPE.NORMAL, true);
            return game.ballaniCreater.crosspath;
        }

        [Theory]
        [InlineData(true, BallAniCtrl.DIRCTION_TYPE.CENTER, false, GameController.FAIL_BALL_TYPE.TIMING_FAIL)]
        [InlineData(true, BallAniCtrl.DIRCTION_TYPE.LEFT_2, true, GameController.FAIL_BALL_TYPE.OUT_FAIL)]
        [InlineData(false, BallAniCtrl.DIRCTION_TYPE.CENTER, false, GameController.FAIL_BALL_TYPE.TIMING_FAIL)]
        [InlineData(false, BallAniCtrl.DIRCTION_TYPE.RIGHT_2, true, GameController.FAIL_BALL_TYPE.OUT_FAIL)]
        public void ServesAndStrokesAreFaultsWhenTheyDoNotLandRight(bool serve, BallAniCtrl.DIRCTION_TYPE direction, bool fault, GameController.FAIL_BALL_TYPE kind)
        {
            // Serves start at (2, 10, 18.5) and strokes at (0, 10, 15). A CENTER shot is expected
            // to land, not be a fault, yet failBallType still reads TIMING_FAIL. LEFT_2 on a serve
            // and RIGHT_2 on a stroke are expected to go out.
            Stroke(serve ? new Vector3(2f, 10f, 18.5f) : new Vector3(0f, 10f, 15f), direction, serve);
            Assert.Equal(fault, game.DecisionAttackFailed(serve));
            Assert.Equal(kind, game.failBallType);
        }

        [Fact]
        public void AStrokeIsNoLegalServeNorAServeALegalStroke()
        {
            Stroke(new Vector3(0f, 10f, 15f), BallAniCtrl.DIRCTION_TYPE.CENTER, false);
            // The judgement depends on the serve flag. A stroke path judged as a serve fails, and
            // so does a serve path judged as a stroke.
            Assert.True(game.DecisionAttackFailed(true));
            Stroke(new Vector3(2f, 10f, 18.5f), BallAniCtrl.DIRCTION_TYPE.CENTER, true);
            Assert.True(game.DecisionAttackFailed(false));
        }

        [Fact]
        public void TheFlightBouncesOnTheTableStopsAtTheNetAndGoesOut()
        {
            BallCollisionChecker table = game.GetComponent<BallCollisionChecker>();
            bool zout = false, inTable = false;
            Vector3 pos = new Vector3(0f, 7.0f, -5f);
            // One 0.05 s step at velocity (0, -20, -10) would move the ball 1 down and 0.5 along
            // negative z. The checker is expected to report TABLE, push y above 7.6 and set
            // inTable.
            Assert.Equal(BallCollisionChecker.CollisionType.TABLE, table.CheckBall(ref pos, new Vector3(0f, -20f, -10f), 0.05f, ref zout, ref inTable));
            Assert.True(pos.y > 7.6f && inTable);

            pos = new Vector3(0f, 8.5f, -0.2f);
            // At height 8.5 the step is expected to be a NET hit that leaves the ball on the
            // positive-z side. At 9.5 the same step passes, so the net top lies between those
            // heights.
            Assert.Equal(BallCollisionChecker.CollisionType.NET, table.CheckBall(ref pos, new Vector3(0f, 0f, -10f), 0.05f, ref zout, ref inTable));
            Assert.True(pos.z > 0f);
            pos = new Vector3(0f, 9.5f, -0.2f);
            Assert.Equal(BallCollisionChecker.CollisionType.NONE, table.CheckBall(ref pos, new Vector3(0f, 0f, -10f), 0.05f, ref zout, ref inTable));

            // A flat, low shot goes into the net; one wide of the table never bounces on it.
            BallSimulPathINfo path = new BallSimulPathINfo();
            // A nearly flat direction from height 8.5 is expected to meet the net. A 0.3 rise
            // clears it.
            game.GetComponent<BallSimulPathCreater>().MakeSimulLine(new Vector3(0f, 8.5f, 15f), new Vector3(0f, 0.1f, -1f).normalized, 1500f, path);
            Assert.True(path.isNetCollision);
            // The same path made again over the net is clear of it.
            game.GetComponent<BallSimulPathCreater>().MakeSimulLine(new Vector3(0f, 8.5f, 15f), new Vector3(0f, 0.3f, -1f).normalized, 1500f, path);
            // The same path object is passed again, so this also expects MakeSimulLine to clear
            // the earlier net flag.
            Assert.False(path.isNetCollision);
            Stroke(new Vector3(6f, 10f, 15f), BallAniCtrl.DIRCTION_TYPE.LEFT_2, false);
            // From x 6 aimed LEFT_2, the stroke is expected to record no table-hit frames.
            Assert.Empty(game.ballaniCreater.crosspath.tableHitframeInfos);
        }

        [Fact]
        public void TheStrokeWindowOpensBeforeThePerfectTimeAndClosesAfter()
        {
            float perfect = Stroke(new Vector3(0f, 10f, 15f), BallAniCtrl.DIRCTION_TYPE.CENTER, false).perfectStrokeTime;
            // The waits below are measured from this call, so perfectStrokeTime is read as seconds
            // after the attacker changes.
            game.OnChangeAttacker();
            Assert.False(game.isUserInputStartTime());
            Assert.Equal(BallAniCtrl.FOWER_TYPE.ZERO, game.CheckTimePoint(3));

            // Half a second before the perfect time the window is open and the power is NORMAL. At
            // the perfect time it is PERFECT. 0.4 s later the input limit has passed and the power
            // is ZERO again.
            runner.Wait(perfect - 0.5f);
            Assert.True(game.isUserInputStartTime() && game.isUserStrockeEffectTime());
            Assert.Equal(BallAniCtrl.FOWER_TYPE.NORMAL, game.CheckTimePoint(3));
            runner.Wait(0.5f);
            Assert.Equal(BallAniCtrl.FOWER_TYPE.PERFECT, game.CheckTimePoint(3));
            Assert.False(game.isCheckInputLimitTime());
            runner.Wait(0.4f);
            Assert.True(game.isCheckInputLimitTime());
            Assert.Equal(BallAniCtrl.FOWER_TYPE.ZERO, game.CheckTimePoint(3));
        }

        [Theory]
        [InlineData(5f, 100f, 2, BallAniCtrl.DIRCTION_TYPE.RIGHT_2)]
        [InlineData(-5f, 100f, 2, BallAniCtrl.DIRCTION_TYPE.LEFT_2)]
        [InlineData(9f, 100f, 2, BallAniCtrl.DIRCTION_TYPE.RIGHT_2)]
        [InlineData(5f, 0f, 2, BallAniCtrl.DIRCTION_TYPE.LEFT_1)]
        public void TheAiAimsAwayFromTheUserOrMissesByItsRate(float ballX, float rate, int level, BallAniCtrl.DIRCTION_TYPE expected)
        {
            StrokeDirectionAi ai = game.aiPlayer.strokedirectionAi;
            // With rate 100 the AI is expected to pick by ball side: x 5 and 9 give RIGHT_2 and x
            // -5 gives LEFT_2. With rate 0 from x 5 it should pick LEFT_1 or LEFT_2.
            BallAniCtrl.DIRCTION_TYPE dir = ai.GetAiStrocke(rate, ballX, 1f, 0f, level);
            if (rate > 0f)
                Assert.Equal(expected, dir);
            else
                Assert.Contains(dir, new[] { BallAniCtrl.DIRCTION_TYPE.LEFT_1, BallAniCtrl.DIRCTION_TYPE.LEFT_2 });
            // The chosen direction is stroked from the same x, and only the rate-0 choice should
            // be judged a failed stroke.
            Stroke(new Vector3(ballX, 10f, 15f), dir, false);
            Assert.Equal(rate == 0f, game.DecisionAttackFailed(false));
        }
    }
}
