/*
 * Plays rounds in the loaded round scene, using flicks and swipes or the messages the game sends
 * its controllers. It then checks the resulting texts, saved preferences and log lines. RoundTests
 * follows whole jobs end to end: a bullseye, the end of a round with its menu, the ten-cup mode, a
 * TNT blast and the wind. RoundRulesTests checks single rules on their own, often by placing the
 * ragdoll buddy straight into a zone with Drop and Move instead of throwing it. Both classes rely
 * on the shared scene base for collect, wind, mainCamera and Body, and on the engine host's clock,
 * so most checks come after Step or Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The round from its start in the example's round scene: scoring, the end of a round, modes, TNT and wind.</summary>
    public class RoundTests : InRoundScene
    {
        /// <summary>The default flick, without wind, lands near the island's centre.</summary>
        Round.Outcome Bullseye()
        {
            // Zero wind makes the default flick repeatable, so Bullseye works as a known first
            // scoring throw.
            mainCamera.SendMessage("adjustWind", "0");
            return Round.Flick(0, 180);
        }

        [Fact]
        public void ScoreJob_ABodyAtRestInTheBullseyeCountsUpFiveAndResetsThePlayer()
        {
            var player = GameObject.Find("Player");
            // A bullseye ends the throw with a reset: the player object is gone and the point
            // camera is off at once. The score text counts up over the next two seconds.
            Assert.Equal(Round.Outcome.Reset, Bullseye());
            Assert.False(player);
            Assert.False(GameObject.Find("PointCamera").GetComponent<Camera>().enabled);
            EngineHost.Run(2);
            Assert.Equal("5", Round.TextOf("PointsTXT"));
            Assert.Equal("BULLSEYE 1X", Round.TextOf("PointsEffectTXT"));
            Assert.True(Logged("GameCenterBT: bullseyeAchievement"));
            Assert.True(Logged("Coroutine for reset stopped"));
        }

        [Fact]
        public void EndRoundJob_ARestOnTheRimEndsTheRoundWithHighScoreLeaderboardAndCredits()
        {
            // Scores a first bullseye of 5 points, so the following rim landing ends the round
            // with 5 as the high score.
            Bullseye();
            var outcome = Round.Flick(0, 37);
            Assert.Equal(Round.Outcome.GameOver, outcome);
            EngineHost.Run(3);
            Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
            Assert.Equal("HI 5", Round.TextOf("HighScore"));
            Assert.True(Logged("GameCenterBT: updateLeaderBoard 5"));
            // 5 points pay 2 credits.
            Assert.Equal(2, PlayerPrefs.GetInt("myCredits"));
            Assert.Equal("2", Round.TextOf("Credits UI"));
            Assert.True(Logged("Ads_Handler: cacheAd") && Logged("Ads_Taltaren: cacheAd") && Logged("Ads_Taltaren: loadInterstitial"));

            // The end-of-round menu moves its panels to their end positions and plays five
            // one-shots. scaleupPicture and resetMenu1 are then checked one at a time.
            var menu = GameObject.Find("Script_Controller").GetComponent<popButton>();
            Assert.Equal(menu.go1EndPosition, menu.myGameObject1.localPosition);
            Assert.Equal(menu.goSettingsPos, menu.myGameObjectSettings.localPosition);
            Assert.Equal(5, menu.GetComponent<AudioSource>().oneShots.Count);
            menu.SendMessage("scaleupPicture");
            EngineHost.Run(1);
            Assert.Equal(menu.goPicturePos, menu.myPicture.localPosition);
            menu.SendMessage("resetMenu1");
            // resetMenu1 moves the panel and the picture back off screen to fixed positions.
            Assert.Equal(new Vector3(-800, 300, 0), menu.myGameObject1.localPosition);
            Assert.Equal(new Vector3(0, 800, 0), menu.myPicture.localPosition);
        }

        [Fact]
        public void ModeJob_TheTenCupRoundRunsOnTheStoppedGreenIslandUntilTheTenthCup()
        {
            var island = GameObject.Find("islandmesh");
            // Mode 2 gives the ten-cup round: green island material, cups present and ten left.
            collect.SendMessage("whichMode", 2);
            Assert.Equal("Green", island.GetComponent<MeshRenderer>().materials[0].name);
            Assert.NotNull(GameObject.Find("KegCups"));
            Assert.Equal(": 10", Round.TextOf("CupsLeftTXT"));
            collect.SendMessage("cupScored");
            // resetKegCups puts the count back to ten after a scored cup.
            collect.SendMessage("resetKegCups");
            Assert.Equal(": 10", Round.TextOf("CupsLeftTXT"));
            float heading = island.transform.eulerAngles.y;
            // Quarter-second frames over 75.5 s check that the island does not turn in this mode
            // and that the timer shows the elapsed time.
            EngineHost.FrameTime = 0.25f;
            EngineHost.Run(75.5f);
            Assert.Equal(heading, island.transform.eulerAngles.y);
            Assert.Equal("01:15:05", Round.TextOf("TimeTXT"));

            // Nine more cups leave one and the round goes on. The tenth cup ends it and records
            // its time as the high score.
            for (int cup = 1; cup < 10; cup++) collect.SendMessage("cupScored");
            Assert.Equal(": 1", Round.TextOf("CupsLeftTXT"));
            Assert.False(Round.GameIsOver);
            collect.SendMessage("cupScored");
            Assert.True(Round.GameIsOver);
            Assert.Equal("HI 01:15:05", Round.TextOf("TimeHighScore"));
        }

        [Fact]
        public void TntJob_TheBuddyLandingOnABarrelBlowsItUpOnce()
        {
            // Level mode with TNT on. A spread of 2 gives three barrels, and the first is moved
            // 2.6 units from the centre along z, into the landing path.
            collect.SendMessage("whichMode", 1);
            mainCamera.SendMessage("enableTNTMode");
            var tnt = GameObject.Find("TNT");
            tnt.SendMessage("tntSizeStart", 2);
            tnt.SendMessage("resetTNT");
            var barrels = GameObject.FindGameObjectsWithTag("tnt_Destroy");
            Assert.Equal(3, barrels.Length);
            barrels[0].transform.position = RoundScene.IslandCentre + new Vector3(0, 0, 2.6f);

            Round.Swipe(Round.PixelOf(Body.transform.position), 0, 180);
            var body = Body;
            // Steps at most 300 frames, stopping when the barrel's renderer turns off, which marks
            // the explosion.
            for (int frame = 0; frame < 300 && barrels[0].GetComponent<MeshRenderer>().enabled; frame++) EngineHost.Step();
            Assert.False(barrels[0].GetComponent<MeshRenderer>().enabled);
            Assert.True(Logged("GameCenterBT: tntAchievement"));
            // Single asserts that the explosion is logged exactly once, although the buddy stays
            // on the barrel.
            Assert.Single(EngineHost.Log, l => l == "EXPLODE!!!");
            EngineHost.Step(3);
            // Three frames later the blast has pushed the body upward and destroyed the barrel
            // object, leaving one BigBoom effect.
            Assert.True(body.velocity.y > 1);
            Assert.False(barrels[0]);
            Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "BigBoom");
        }

        [Fact]
        public void WindJob_TheWindBlowsTheThrownBuddyAndTurnsTheArrow()
        {
            var windDirection = GameObject.Find("Wind").transform;
            // The wind blows along one axis only, at a heading of 90 or 270 degrees.
            Assert.Contains(System.Math.Round(windDirection.eulerAngles.y), new[] { 90.0, 270.0 });
            Assert.Equal(wind.windMPH + " MPH", Round.TextOf("WindTxt"));
            var arrow = GameObject.Find("WindUI");
            EngineHost.Run(1.3f);
            // After 1.3 s the arrow's z rotation matches the wind heading to one decimal.
            Assert.Equal(windDirection.eulerAngles.y, arrow.transform.localEulerAngles.z, 1);
            // animateArrow moves the arrow and its text to fixed positions and plays the arrow's
            // sound once.
            arrow.SendMessage("animateArrow");
            EngineHost.Run(1.3f);
            Assert.Equal(new Vector3(0, -85, 0), arrow.transform.localPosition);
            Assert.Equal(new Vector3(0, -15, 0), GameObject.Find("WindTxt").transform.localPosition);
            Assert.Equal(1, arrow.GetComponent<AudioSource>().plays);

            var body = Body;
            Round.Swipe(Round.PixelOf(body.transform.position), 0, 180);
            EngineHost.Run(1);
            // The velocity along the wind after one second should be windSpeed times windMPH over
            // the mass. Both sides are rounded to whole units, so windSpeed 2, 5 MPH and mass 10
            // expect 1.
            float expected = PlayerPrefs.GetFloat("windSpeed") * wind.windMPH / body.mass;
            Assert.Equal(expected, Vector3.Dot(body.velocity, windDirection.forward), 0);
        }
    }
}

namespace Game.Tests
{
    /// <summary>The rules of the round: zones, streaks, credits, time bands, modes, barrels and wind.</summary>
    public class RoundRulesTests : InRoundScene
    {
        pointsCollect score => collect.GetComponent<pointsCollect>();

        /// <summary>The buddy made physical, as a grab does, and put at a point, falling as if thrown there.</summary>
        Rigidbody Drop(Vector3 at)
        {
            mainCamera.SendMessage("enablingRagdoll");
            return Move(Body, at);
        }

        /// <summary>
        /// Sets a slow fall of 3 units per second, so entering a zone looks like a landing, while
        /// gravity is left as it is.
        /// </summary>
        static Rigidbody Move(Rigidbody body, Vector3 at)
        {
            body.transform.position = at;
            body.velocity = new Vector3(0, -3, 0);
            return body;
        }

        /// <summary>
        /// Reads the name of the glow texture set on the body's points material, which tells which
        /// zone lit it.
        /// </summary>
        static string GlowOf(Rigidbody body) => ((Texture)body.GetComponent<points>().fgMaterial.properties["_MKGlowTex"]).name;

        [Fact]
        public void ZonesAddUpAndLeavingOneTakesItsShareBack()
        {
            // Enters the centre first and then moves 20 units out. The final score of 1 shows that
            // the bullseye's share was taken back when the body left it.
            var body = Drop(RoundScene.IslandCentre + new Vector3(0, 4, 0));
            EngineHost.Step(2);
            Move(body, RoundScene.IslandCentre + new Vector3(0, 4, 20));
            EngineHost.Run(4);
            Assert.Equal("1", Round.TextOf("PointsTXT"));
            Assert.False(GameObject.Find("PointCamera").GetComponent<Camera>().enabled);
        }

        [Fact]
        public void FieldGoalCountsTheFirstZoneOnlyAndLightsItsOwnSide()
        {
            collect.SendMessage("whichMode", -1);
            var goal = GameObject.Find("FieldGoal").transform;
            // The left three-point zone comes first, then the five-point zone. Only the first zone
            // counts, so the glow is left yellow and the score is 3.
            var body = Drop(goal.Find("3-Points_Left").position);
            EngineHost.Step(2);
            Move(body, goal.Find("5-Points").position);
            EngineHost.Step(2);
            Assert.Equal("LeftYellowEmit", GlowOf(body));
            EngineHost.Run(6);
            Assert.Equal("3", Round.TextOf("PointsTXT"));

            foreach (var side in new[] { "Left", "Right" })
            {
                // On a fresh buddy, each side's one-point zone lights that side's red glow.
                mainCamera.SendMessage("resetPlayer");
                EngineHost.Step();
                body = Drop(goal.Find("1-Point_" + side).position);
                EngineHost.Step(2);
                Assert.Equal(side + "RedEmit", GlowOf(body));
            }
        }

        [Fact]
        public void ACupCatchesTheBuddyOnLevelTwo()
        {
            collect.SendMessage("whichMode", 2);
            var cup = GameObject.Find("KegCups").transform.GetChild(0);
            var player = GameObject.Find("Player");
            // A buddy dropped into the first cup's inside makes the cup's mesh collider non-convex
            // and then shows IN THE CUP. A second later the cup and the player are destroyed and
            // the cup is counted.
            Drop(cup.Find("CupInside").position);
            EngineHost.Step(2);
            Assert.False(cup.GetComponent<MeshCollider>().convex);
            EngineHost.Run(0.7f);
            Assert.Equal("IN THE CUP", Round.TextOf("PointsEffectTXT"));
            EngineHost.Run(1);
            Assert.False(cup);
            Assert.Equal(": 9", Round.TextOf("CupsLeftTXT"));
            Assert.False(player);
        }

        [Fact]
        public void BullseyesInARowMultiplyAndAnyOtherScoreEndsTheStreak()
        {
            collect.SendMessage("resetPoints");
            // Points are sent directly. Bullseyes in a row score 5, 10 and 15, the 3 ends the
            // streak, and the next 5 starts again at 5, making 38 in all.
            foreach (int zonePoints in new[] { 5, 5, 5, 3, 5 }) collect.SendMessage("receivePoints", zonePoints);
            Assert.Equal(5 + 10 + 15 + 3 + 5, pointsCollect.staticPoints);
            EngineHost.Run(6);
            Assert.Equal("38", Round.TextOf("PointsTXT"));
            // Three bullseyes log only one bullseye achievement. 38 passes the 25-point
            // achievement but not the 55-point one.
            Assert.Single(EngineHost.Log, l => l == "GameCenterBT: bullseyeAchievement");
            Assert.True(Logged("GameCenterBT: twentyfivepointAchievement"));
            Assert.False(Logged("GameCenterBT: fiftyfivepointAchievement"));

            // After resetPoints a bullseye is worth 5 again, so a streak does not carry across a
            // reset.
            collect.SendMessage("resetPoints");
            collect.SendMessage("receivePoints", 5);
            Assert.Equal(5, pointsCollect.staticPoints);
        }

        [Fact]
        public void LevelModeRaisesTheLevelBannerWithEachScore()
        {
            collect.SendMessage("whichMode", 1);
            // Eleven scores of one raise the banner to level 12 and log that level's achievement
            // once.
            for (int i = 0; i < 11; i++) collect.SendMessage("receivePoints", 1);
            Assert.Equal("LEVEL 12", Round.TextOf("LevelTXT"));
            Assert.Single(EngineHost.Log, l => l == "GameCenterBT: Level12");
        }

        /// <summary>
        /// Zeroes the credits, sets the score and ends the round, then waits three seconds for the
        /// payout to be saved.
        /// </summary>
        int CreditsFor(int points)
        {
            PlayerPrefs.SetInt("myCredits", 0);
            score.points = points;
            collect.SendMessage("gameOver");
            EngineHost.Run(3);
            return PlayerPrefs.GetInt("myCredits");
        }

        [Fact]
        public void CreditsArePointsOverTheDividerTimesTwoAtLeastOneAndNoneForNoPoints()
        {
            // 23 points pay 8, 3 points pay the minimum of one, and 0 points pay nothing. With
            // preference 53 set, mode 0 doubles the payout for 23 points to 16.
            Assert.Equal(8, CreditsFor(23));
            Assert.Equal("8", Round.TextOf("Credits UI"));
            Assert.Equal(1, CreditsFor(3));
            Assert.Equal(0, CreditsFor(0));
            PlayerPrefs.SetInt("53", 1);
            collect.SendMessage("whichMode", 0);
            Assert.Equal(16, CreditsFor(23));
        }

        /// <summary>
        /// Runs a ten-cup round for the given seconds in half-second frames and ends it by
        /// releasing J. It then lets the ending play out for eight seconds in short frames.
        /// </summary>
        int CupRoundCredits(float seconds)
        {
            PlayerPrefs.SetInt("myCredits", 0);
            collect.SendMessage("whichMode", 2);
            EngineHost.FrameTime = 0.5f;
            EngineHost.Run(seconds);
            EngineHost.ReleaseKey(KeyCode.J);
            EngineHost.Step();
            EngineHost.FrameTime = 0.05f;
            EngineHost.Run(8);
            return PlayerPrefs.GetInt("myCredits");
        }

        [Fact]
        public void TheTenCupRoundPaysByTimeBand()
        {
            // A round under two minutes pays 100 and sets the time high score. 150 s pays 60 and
            // 320 s pays 20, and these slower rounds leave the fastest time as the high score.
            Assert.Equal(100, CupRoundCredits(100));
            Assert.True(Logged("GameCenterBT: tenCupsUnderTwoMinutes"));
            Assert.Equal("HI 01:40:05", Round.TextOf("TimeHighScore"));
            Assert.Equal(60, CupRoundCredits(150));
            Assert.Equal(20, CupRoundCredits(320));
            Assert.Equal("HI 01:40:05", Round.TextOf("TimeHighScore"));

            // J ends only a running ten-cup round: once it is over, or in another mode, it pays nothing.
            EngineHost.ReleaseKey(KeyCode.J);
            EngineHost.Step();
            collect.SendMessage("whichMode", 0);
            EngineHost.ReleaseKey(KeyCode.J);
            EngineHost.Run(8);
            Assert.Equal(20, PlayerPrefs.GetInt("myCredits"));
        }

        [Fact]
        public void SwitchingModesSwapsIslandAndCupsAndEachCupCounts()
        {
            var island = GameObject.Find("islandmesh");
            collect.SendMessage("whichMode", 2);
            // One cup is scored, then mode 0 is selected. The cups are gone by the next frame, the
            // island takes the bullseye material again and starts turning.
            collect.SendMessage("cupScored");
            Assert.Equal(": 9", Round.TextOf("CupsLeftTXT"));
            collect.SendMessage("whichMode", 0);
            EngineHost.Step();
            Assert.Null(GameObject.Find("KegCups"));
            Assert.Equal("Bullseye", island.GetComponent<MeshRenderer>().materials[0].name);
            float heading = island.transform.eulerAngles.y;
            EngineHost.Run(1);
            Assert.NotEqual(heading, island.transform.eulerAngles.y);

            // A new ten-cup round counts its ten cups afresh.
            collect.SendMessage("whichMode", 2);
            Assert.Equal(": 10", Round.TextOf("CupsLeftTXT"));
        }

        [Fact]
        public void NewBadgeShowsUntilDisabledAndResetLevelReloadsTheScene()
        {
            // The field-goal new badge starts visible and disableNew hides it. After resetLevel
            // the old island is destroyed, a new one exists and the badge is not found.
            var badge = GameObject.Find("FieldGoalNew");
            Assert.True(badge.activeSelf);
            badge.SendMessage("disableNew");
            Assert.False(badge.activeSelf);

            var oldIsland = GameObject.Find("islandmesh");
            GameObject.Find("LevelLoader").SendMessage("resetLevel", 0);
            EngineHost.Step();
            Assert.False(oldIsland);
            Assert.NotNull(GameObject.Find("islandmesh"));
            Assert.Null(GameObject.Find("FieldGoalNew"));
        }

        [Fact]
        public void BarrelsNumberOneToThirteenAndScaleWithTheSpread()
        {
            var tnt = GameObject.Find("TNT");
            collect.SendMessage("whichMode", 1);
            mainCamera.SendMessage("enableTNTMode");
            // A spread of -5 still gives one barrel and 40 gives thirteen, so the count stays
            // between one and thirteen.
            tnt.SendMessage("tntSizeStart", -5);
            tnt.SendMessage("resetTNT");
            EngineHost.Step();
            Assert.Single(GameObject.FindGameObjectsWithTag("tnt_Destroy"));

            tnt.SendMessage("tntSizeStart", 40);
            // scaleExp 0.5 sets each barrel's scale to 0.5 × 13.73725 and keeps each barrel within
            // 26.2 × 0.5 + 1.1 of the TNT object.
            tnt.SendMessage("scaleExp", "0.5");
            tnt.SendMessage("resetTNT");
            EngineHost.Step();
            var barrels = GameObject.FindGameObjectsWithTag("tnt_Destroy");
            Assert.Equal(13, barrels.Length);
            Assert.All(barrels, b => Assert.Equal(0.5f * 13.73725f, b.transform.localScale.x, 3));
            Assert.All(barrels, b => Assert.True(Vector3.Distance(b.transform.position, tnt.transform.position) <= 26.2f * 0.5f + 1.1f));

            // With TNT mode off, a reset leaves no barrels.
            mainCamera.SendMessage("disableTNTMode");
            tnt.SendMessage("resetTNT");
            EngineHost.Step();
            Assert.Empty(GameObject.FindGameObjectsWithTag("tnt_Destroy"));
        }

        [Fact]
        public void WindSpeedRangeDependsOnTheLevelAndItBlowsOnlyWhereItShould()
        {
            // highest is not cleared between the two loops. The second range check therefore needs
            // at least one level-1 reset to reach 11 or more.
            int highest = 0;
            for (int i = 0; i < 40; i++)
            {
                mainCamera.SendMessage("resetPlayer");
                highest = System.Math.Max(highest, wind.windMPH);
            }
            Assert.InRange(highest, 1, 10);
            PlayerPrefs.SetInt("selectedLevel", 1);
            for (int i = 0; i < 40; i++)
            {
                mainCamera.SendMessage("resetPlayer");
                highest = System.Math.Max(highest, wind.windMPH);
            }
            Assert.InRange(highest, 11, 16);

            // The body feels no wind until activateWind is sent: its sideways velocity is exactly
            // zero before the message and non-zero after it.
            EngineHost.Step();
            var body = Drop(new Vector3(0, 20, 30));
            body.useGravity = false;
            EngineHost.Run(0.5f);
            Assert.Equal(0f, body.velocity.x);
            body.SendMessage("activateWind");
            EngineHost.Run(0.5f);
            Assert.NotEqual(0f, body.velocity.x);
        }

        [Fact]
        public void FlagsFollowTheWind()
        {
            // Starts from a fresh host and loads the round scene for basketballThrow, then runs
            // one frame so the flag's cloth can be read.
            EngineHost.Reset(echoLog: false);
            RoundScene.Load(typeof(basketballThrow));
            EngineHost.Step();
            var cloth = GameObject.Find("Flag").GetComponent<Cloth>();
            // The cloth's external acceleration should be the wind's forward direction times 10
            // times windMPH, within 0.001. Its random x acceleration should stay within 0 to 14.
            Vector3 expected = GameObject.Find("Wind").transform.forward * 10 * wind.windMPH;
            Assert.True((cloth.externalAcceleration - expected).magnitude < 1e-3f);
            Assert.InRange(cloth.randomAcceleration.x, 0, 14);
        }
    }
}
