/*
 * Tests for the stage-select screen, league-based stage loading, nation sprite names, the sound
 * option and fade-out, stage progress saving, point sums, the file helper and purchase callbacks.
 * Each test first clears saved data, either through Fresh or through TestKit.Start. It then drives
 * a scene with the returned Runner (Click, Wait) or calls the singletons directly. State is shared
 * through PlayerPrefs and the BaseSingleton and Instance objects, so data must be set before the
 * scene or call that reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using _KW_;
using Example;
using TELRINIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issue 5: the stage list, the scene moves, the stage progress, the data rules and the sound.</summary>
    public class SelectTests
    {
        /// <summary>A fresh engine and data folder, for the rules that need no scene.</summary>
        static void Fresh()
        {
            // Clears saved data and then resets the engine, so singletons and PlayerPrefs start
            // empty without loading any scene.
            TestKit.FreshData();
            Engine.Reset();
        }

        [Theory]
        [InlineData(-1, 0)]
        [InlineData(3, 3)]
        public void StageButtons_UnlockUpToSavedProgress_AndOnlyUnlockedOnesMoveOn(int savedStep, int maxStep)
        {
            TestKit.FreshData();
            // A savedStep of -1 leaves the "playStep" key unset, so that case checks that with
            // nothing saved only stage 0 is unlocked.
            if (savedStep >= 0)
                PlayerPrefs.SetInt("playStep", savedStep);
            // The assertions below depend on the scene reading the progress set just above.
            Runner runner = TestKit.Start("Select", null, false);

            // With maxStep 3, buttons 0 to 3 are enabled with a red channel of 255 on child 1, and
            // buttons 4 to 9 are disabled with 0.
            for (int i = 0; i < 10; i++)
            {
                UIButton button = Runner.Find<UIButton>("GameStep(Clone)", i);
                Assert.Equal(i <= maxStep, button.enabled);
                Assert.Equal(i <= maxStep ? 255f : 0f, button.transform.GetChild(1).GetComponent<UISprite>().color.r);
            }
            // There are exactly ten stage buttons, so index 10 finds nothing.
            Assert.Null(Runner.Find<UIButton>("GameStep(Clone)", 10));
            // The first run saves the progress it starts from.
            Assert.Equal(maxStep, PlayerPrefs.GetInt("playStep", -1));

            // Clicking the first locked button, for example index 4 when maxStep is 3, must leave
            // the scene on Select and the current step at 0.
            runner.Click("GameStep(Clone)", maxStep + 1);
            runner.Wait(0.5f);
            Assert.Equal("Select", Engine.sceneName);
            Assert.Equal(0, GameStepSystem.Instance.GetCurrentGameStep());

            // Clicking the highest unlocked button loads Main within 0.2 seconds and makes that
            // stage the current step.
            runner.Click("GameStep(Clone)", maxStep);
            runner.Wait(0.2f);
            Assert.Equal("Main", Engine.sceneName);
            Assert.Equal(maxStep, GameStepSystem.Instance.GetCurrentGameStep());
        }

        /// <summary>
        /// Each boundary is tested from both sides: below 100 points is FRESHMEN, 100 to 499 is
        /// SOPHOMORE, 500 to 1999 is JUNIOR and 2000 or more is SENIOR, each loading its own
        /// Stage0N scene.
        /// </summary>
        [Theory]
        [InlineData(99, ENUM_LEAGUE.eLEAGUE_FRESHMEN, "FRESHMEN", "Stage00")]
        [InlineData(100, ENUM_LEAGUE.eLEAGUE_SOPHOMORE, "SOPHOMORE", "Stage01")]
        [InlineData(499, ENUM_LEAGUE.eLEAGUE_SOPHOMORE, "SOPHOMORE", "Stage01")]
        [InlineData(500, ENUM_LEAGUE.eLEAGUE_JUNIOR, "JUNIOR", "Stage02")]
        [InlineData(1999, ENUM_LEAGUE.eLEAGUE_JUNIOR, "JUNIOR", "Stage02")]
        [InlineData(2000, ENUM_LEAGUE.eLEAGUE_SENIOR, "SENIOR", "Stage03")]
        public void MainPlayButton_LoadsTheStageOfTheUsersLeague(int points, ENUM_LEAGUE league, string name, string stage)
        {
            Runner runner = TestKit.Start("Main");
            Mng_Data data = BaseSingleton<Mng_Data>.instance;
            // The points are set after Main starts, so the PlayButton click must read the league
            // from the current points.
            data.m_UserHandle.m_nPoint = points;

            Assert.Equal(league, data.GetLeague());
            Assert.Equal(name, data.GetLeagueName(league));
            Assert.Equal(name, data.GetLeagueNameByUser());

            runner.Click("PlayButton", 0);
            runner.Wait(0.2f);
            Assert.Equal(stage, Engine.sceneName);
        }

        [Fact]
        public void NationSprites_KnownCodesHaveTheirOwn_OthersGetOP()
        {
            Fresh();
            Mng_Data data = BaseSingleton<Mng_Data>.instance;
            foreach (string code in "AR AU BR CA CN DE ES FR GB HK ID IN IT JP KR MY PH PK RU TH TR US VN TW".Split(' '))
                Assert.Equal("Nation_" + code, data.GetNationSpriteName(code));
            // Matching is case sensitive, so "kr" falls back to Nation_OP just like an unknown,
            // empty or null code.
            foreach (string code in new string[] { "kr", "XX", "", null })
                Assert.Equal("Nation_OP", data.GetNationSpriteName(code));
            // Fresh data leaves the user's own nation unset, which gives the fallback sprite until
            // m_szNation is assigned.
            Assert.Equal("Nation_OP", data.GetMyNationSpriteName());
            data.m_szNation = "JP";
            Assert.Equal("Nation_JP", data.GetMyNationSpriteName());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SoundOption_IsSavedAndReadBack_AndClicksPlayOnlyWhileOn(bool on)
        {
            TestKit.Start("Select");
            // With no saved option the sound is on.
            Assert.True(BaseSingleton<Mng_Data>.instance.m_bSoundOn);
            // The second start below must still see this value, so SetSoundState has to persist
            // the option.
            BaseSingleton<Mng_Data>.instance.SetSoundState(on);

            Runner runner = TestKit.Start("Select", null, false);
            Assert.Equal(on, BaseSingleton<Mng_Data>.instance.m_bSoundOn);
            // Waiting-room background music plays only while the sound is on.
            AudioSource music = GameSound.Instance.BgAudioSources[(int)GameSound.BG_SOUND_TYPE.WaitRoomBG];
            Assert.Equal(on, music.isPlaying);

            // One click on stage 0 plays BtnClick exactly once when the sound is on, and plays
            // nothing when it is off.
            runner.Click("GameStep(Clone)", 0);
            AudioSource click = GameSound.Instance.EffectAudioSources[(int)GameSound.EFFECT_SOUND_TYPE.BtnClick];
            Assert.Equal(on ? 1 : 0, click.playCount);
            Assert.Equal(on ? "BtnClick" : null, click.lastPlayed?.name);
        }

        [Fact]
        public void PlayEffectSoundExitVolum_FadesTheClipOut_UntilItEnds()
        {
            Runner runner = TestKit.Start("Select");
            BaseSingleton<Mng_Data>.instance.SetSoundState(true);
            GameSound sound = GameSound.Instance;
            AudioSource cheer = sound.EffectAudioSources[(int)GameSound.EFFECT_SOUND_TYPE.Cheer2];

            sound.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.Cheer2);
            // Starting the fade right after play means that 0.5 seconds later the clip is still
            // playing at roughly half volume.
            sound.PlayEffectSoundExitVolum(GameSound.EFFECT_SOUND_TYPE.Cheer2);
            runner.Wait(0.5f);
            Assert.True(cheer.isPlaying);
            Assert.InRange(cheer.volume, 0.4f, 0.6f);

            // Once the clip has ended the fade lets go: the next play is at full volume and stays there.
            runner.Wait(1f);
            sound.PlayEffectSound(GameSound.EFFECT_SOUND_TYPE.Cheer2);
            runner.Wait(0.5f);
            Assert.Equal(1f, cheer.volume);
        }

        [Theory]
        [InlineData(9, 10, 10)]
        [InlineData(10, 3, 10)]
        public void GameEndStepUpate_SetsTheMaximumUntilItReachesTen_AndPlayEndSavesIt(int max, int step, int expected)
        {
            Fresh();
            GameStepSystem steps = GameStepSystem.Instance;
            steps.possibleMaxGameStep = max;
            steps.GameEndStepUpate(step);
            Assert.Equal(expected, steps.possibleMaxGameStep);
            // GameEndStepUpate alone writes nothing; only PlayEnd stores the maximum under
            // "playStep".
            Assert.False(PlayerPrefs.HasKey("playStep"));
            steps.PlayEnd();
            Assert.Equal(expected, PlayerPrefs.GetInt("playStep"));
        }

        [Theory]
        [InlineData(0.5f, 2, 1, 1, 1, 240)]
        [InlineData(0.25f, 0, 0, 0, 1, 2)]
        public void CaculatePoint_WeighsMatchesSwingsAndScoresByStep_Truncated(float late, int step, int matchGap, int swings, int scores, int expected)
        {
            Fresh();
            // These cases pin exact results, so any change to the weights or to the rounding of
            // CaculatePoint shows up here.
            Assert.Equal(expected, GamePointSys.Instance.CaculatePoint(late, step, matchGap, swings, scores));
        }

        [Fact]
        public void StepOverPoints_AddUpEachStepsPoints_FromZero()
        {
            Fresh();
            GamePointSys points = GamePointSys.Instance;
            // Entry 0 is 0 and each later entry adds CaculatePoint(0.7, i, 3, 33, 33) to the one
            // before, so entry 1 being 3192 means step 1 alone is worth 3192.
            points.initPointOpenStep();
            Assert.Equal(0, points.stepOverPoints[0]);
            for (int i = 1; i < 10; i++)
                Assert.Equal(points.stepOverPoints[i - 1] + points.CaculatePoint(0.7f, i, 3, 33, 33), points.stepOverPoints[i]);
            Assert.Equal(3192, points.stepOverPoints[1]);
        }

        [Fact]
        public void BaseFile_WritesReadsTheFirstLine_AndAMissingFileReadsNull()
        {
            Fresh();
            // A missing file reads as null rather than throwing.
            Assert.False(BaseFile.Exists("option.txt"));
            Assert.Null(BaseFile.Read("option.txt"));

            BaseFile.Write("option.txt", "first\nsecond");
            // The second write replaces the first, and Read returns only the first line, "again".
            BaseFile.Write("option.txt", "again\nmore");
            Assert.True(BaseFile.Exists("option.txt"));
            Assert.Equal("again", BaseFile.Read("option.txt"));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "option.txt")));
        }

        [Fact]
        public void Purchase_IsAnsweredUnpaid_AndAResultWithoutAKeyThrows()
        {
            Fresh();
            Mng_Android android = BaseSingleton<Mng_Android>.instance;
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured here because the purchase calls report their outcome only
            // as log lines.
            Console.SetOut(log);
            try
            {
                android.Buy("ball_pack", "payload");
                android.PurchaseIabHelperInfo("-1005");
            }
            finally
            {
                // The console is restored in the finally block so that a throwing call cannot
                // leave later tests writing into this log.
                Console.SetOut(console);
            }
            Assert.Contains("InAppBuyItem Failed", log.ToString());
            Assert.Contains("InAppBuyItem Cancel", log.ToString());

            android.PurchaseResultInfo("{\"Result\":\"0\",\"OrderId\":\"o1\",\"Sku\":\"ball_pack\",\"purchaseData\":\"d\",\"signature\":\"s\"}");
            // The same result without the "signature" field throws KeyNotFoundException, while the
            // full result above is accepted.
            Assert.Throws<KeyNotFoundException>(() => android.PurchaseResultInfo("{\"Result\":\"0\",\"OrderId\":\"o1\",\"Sku\":\"ball_pack\",\"purchaseData\":\"d\"}"));
        }
    }
}
