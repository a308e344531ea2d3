using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J2-J6 from their start in the example's round scene: scoring, the end of a round, modes, TNT and wind.</summary>
    public class RoundTests
    {
        readonly GameObject mainCamera, collect;

        public RoundTests()
        {
            EngineHost.Reset(echoLog: false);
            basketballThrow_TouchY.TNTMode = false;
            RoundScene.Load();
            EngineHost.Step();
            mainCamera = GameObject.Find("Main Camera");
            collect = GameObject.Find("PointsCollect");
        }

        static Rigidbody Body => GameObject.Find("Body_jnt").GetComponent<Rigidbody>();
        static bool Logged(string line) => EngineHost.Log.Contains(line);

        /// <summary>The default flick, without wind, lands near the island's centre.</summary>
        Round.Outcome Bullseye()
        {
            mainCamera.SendMessage("adjustWind", "0");
            return Round.Flick(0, 180);
        }

        [Fact]
        public void ScoreJob_ABodyAtRestInTheBullseyeCountsUpFiveAndResetsThePlayer()
        {
            var player = GameObject.Find("Player");
            Assert.Equal(Round.Outcome.Reset, Bullseye());
            Assert.False(player);
            Assert.False(GameObject.Find("PointCamera").GetComponent<Camera>().enabled);
            EngineHost.Run(2);
            Assert.Equal("5", Round.TextOf("PointsTXT"));
            Assert.Equal("BULLSEYE 1X", Round.TextOf("PointsEffectTXT"));
            Assert.True(Logged("GameCenterBT: bullseyeAchievement"));
        }

        [Fact]
        public void EndRoundJob_ARestOnTheRimEndsTheRoundWithHighScoreLeaderboardAndCredits()
        {
            Bullseye();
            var outcome = Round.Flick(0, 37);
            Assert.Equal(Round.Outcome.GameOver, outcome);
            EngineHost.Run(3);
            Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
            Assert.Equal("HI 5", Round.TextOf("HighScore"));
            Assert.True(Logged("GameCenterBT: updateLeaderBoard 5"));
            Assert.Equal(2, PlayerPrefs.GetInt("myCredits"));
            Assert.Equal("2", Round.TextOf("Credits UI"));
            Assert.True(Logged("Ads_Handler: cacheAd") && Logged("Ads_Taltaren: cacheAd") && Logged("Ads_Taltaren: loadInterstitial"));

            var menu = GameObject.Find("Script_Controller").GetComponent<popButton>();
            Assert.Equal(menu.go1EndPosition, menu.myGameObject1.localPosition);
            Assert.Equal(menu.goSettingsPos, menu.myGameObjectSettings.localPosition);
            Assert.Equal(5, menu.GetComponent<AudioSource>().oneShots.Count);
            menu.SendMessage("resetMenu1");
            Assert.Equal(new Vector3(-800, 300, 0), menu.myGameObject1.localPosition);
        }

        [Fact]
        public void ModeJob_TheTenCupRoundRunsOnTheStoppedGreenIslandUntilTheTenthCup()
        {
            var island = GameObject.Find("islandmesh");
            collect.SendMessage("whichMode", 2);
            Assert.Equal("Green", island.GetComponent<MeshRenderer>().materials[0].name);
            Assert.NotNull(GameObject.Find("KegCups"));
            Assert.Equal(": 10", Round.TextOf("CupsLeftTXT"));
            float heading = island.transform.eulerAngles.y;
            EngineHost.FrameTime = 0.25f;
            EngineHost.Run(75.5f);
            Assert.Equal(heading, island.transform.eulerAngles.y);
            Assert.Equal("01:15:05", Round.TextOf("TimeTXT"));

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
            for (int frame = 0; frame < 300 && barrels[0].GetComponent<MeshRenderer>().enabled; frame++) EngineHost.Step();
            Assert.False(barrels[0].GetComponent<MeshRenderer>().enabled);
            Assert.True(Logged("GameCenterBT: tntAchievement"));
            Assert.Single(EngineHost.Log, l => l == "EXPLODE!!!");
            EngineHost.Step(3);
            Assert.True(body.velocity.y > 1);
            Assert.False(barrels[0]);
            Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "BigBoom");
        }

        [Fact]
        public void WindJob_TheWindBlowsTheThrownBuddyAndTurnsTheArrow()
        {
            var windDirection = GameObject.Find("Wind").transform;
            Assert.Contains(System.Math.Round(windDirection.eulerAngles.y), new[] { 90.0, 270.0 });
            Assert.Equal(wind.windMPH + " MPH", Round.TextOf("WindTxt"));
            EngineHost.Run(1.3f);
            Assert.Equal(windDirection.eulerAngles.y, GameObject.Find("WindUI").transform.localEulerAngles.z, 1);

            var body = Body;
            Round.Swipe(Round.PixelOf(body.transform.position), 0, 180);
            EngineHost.Run(1);
            float expected = PlayerPrefs.GetFloat("windSpeed") * wind.windMPH / body.mass;
            Assert.Equal(expected, Vector3.Dot(body.velocity, windDirection.forward), 0);
        }
    }
}
