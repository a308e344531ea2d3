/*
 * These tests throw the buddy with basketballThrow_TouchY in the round scene built by the
 * inherited InRoundScene. Each swipe starts on the body's screen pixel. Results are read from the
 * body's velocity, the throwSpeed label, and whether the thrower is enabled. Expected forward
 * speeds follow v.z = F × fixedDeltaTime / mass, the velocity a force F gives the body over one
 * fixed step.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Throwing the buddy with basketballThrow_TouchY in the example's round scene.</summary>
    public class ThrowTests : InRoundScene
    {        static Vector2 BodyPixel => Round.PixelOf(Body.transform.position);

        /// <summary>The body's velocity once the forces of the release have been applied.</summary>
        static Vector3 Launch(float dx, float dy)
        {
            // The body is taken before the swipe, so the velocity returned belongs to the body
            // that was grabbed.
            var body = Body;
            Round.Swipe(BodyPixel, dx, dy);
            EngineHost.Run(0.05f);
            return body.velocity;
        }

        [Fact]
        public void ThrowJob_SwipeUpOnTheBodyThrowsItAndTheThrowerWaitsForResetPlayer()
        {
            var body = Body;
            Vector3 start = body.transform.position;
            // A 180-pixel upward swipe lifts the body and carries it forward by more than 1 unit
            // each within half a second. The thrower then disables itself until resetPlayer.
            Round.Swipe(BodyPixel, 0, 180);
            EngineHost.Run(0.5f);
            Assert.True(body.transform.position.y > start.y + 1 && body.transform.position.z > start.z + 1);
            Assert.Equal("Throw Speed: (0.00, 1800.00)", Round.TextOf("throwSpeed"));
            Assert.False(Round.Thrower.enabled);

            GameObject.Find("Main Camera").SendMessage("resetPlayer");
            EngineHost.Step();
            Assert.True(Round.Thrower.enabled);
            // After a reset, Body refers to a new rigidbody.
            Assert.NotSame(body, Body);
        }

        [Fact]
        public void WithAttachToCenterOfMassTheSpringHoldsTheBodysCentreOfMass()
        {
            ((basketballThrow_TouchY)Round.Thrower).attachToCenterOfMass = true;
            // The thrower's camera turned from the body, so its transform would misplace the centre.
            mainCamera.transform.rotation = Quaternion.Euler(10, 20, 0);
            // The worked centre is position + rotation × (0, 0.2, 0.1), and the spring's world
            // anchor must land on it to within 0.001.
            var body = Body;
            body.centerOfMass = new Vector3(0, 0.2f, 0.1f);
            EngineHost.Pointer(BodyPixel.x, BodyPixel.y, true);
            EngineHost.Step();
            var joint = GameObject.Find("Rigidbody dragger").GetComponent<SpringJoint>();
            Vector3 centre = body.transform.position + body.transform.rotation * body.centerOfMass;
            Assert.Equal(0, Vector3.Distance(centre, joint.transform.TransformPoint(joint.anchor)), 3);
        }

        [Fact]
        public void PressOffTheBodyOrOnCamColliderGrabsNothing()
        {
            // A press at pixel (20, 20) misses the body, so it stays kinematic and the thrower
            // stays enabled.
            Round.Swipe(new Vector2(20, 20), 0, 200);
            Assert.True(Round.Thrower.enabled);
            Assert.True(Body.isKinematic);

            // The tagged camCollider box sits 2 units toward −z over the body's pixel, and a swipe
            // there still grabs nothing.
            var shield = new GameObject("camCollider") { tag = "camCollider" };
            shield.transform.position = Body.transform.position + new Vector3(0, 0, -2);
            shield.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.5f);
            shield.AddComponent<Rigidbody>().isKinematic = true;
            Round.Swipe(BodyPixel, 0, 200);
            Assert.True(Round.Thrower.enabled);
            Assert.True(Body.isKinematic);
        }

        [Fact]
        public void NoGrabWhileTimeIsStopped()
        {
            // With a time scale of 0, a swipe on the body grabs nothing.
            Time.timeScale = 0;
            Round.Swipe(BodyPixel, 0, 200);
            Assert.True(Round.Thrower.enabled);
            Assert.True(Body.isKinematic);
        }

        [Fact]
        public void DownwardSwipeGivesNoUpwardForce()
        {
            // A downward swipe shows 0 upward speed on the label and gives no forward push.
            Vector3 v = Launch(0, -200);
            Assert.Equal("Throw Speed: (0.00, 0.00)", Round.TextOf("throwSpeed"));
            Assert.True(v.y <= 0 && System.Math.Abs(v.z) < 1e-3f);
        }

        [Fact]
        public void AboveTwoThousandTheForwardForceIsTheStoredZPower()
        {
            // A 300-pixel swipe is recorded above 2000, so the forward force is the stored 30000.
            mainCamera.SendMessage("zPowerFunc", "30000");
            Vector3 fast = Launch(0, 300);
            Assert.Equal(30000 * Time.fixedDeltaTime / Body.mass, fast.z, 3);

            mainCamera.SendMessage("resetPlayer");
            EngineHost.Step();
            // A 180-pixel swipe records 1800, which stays under 2000, so the force is 1800 × 100.
            Vector3 slow = Launch(0, 180);
            Assert.Equal(1800f * 100 * Time.fixedDeltaTime / Body.mass, slow.z, 1);
        }

        [Fact]
        public void TuningHooksAreSavedAndTheNextThrowUsesThem()
        {
            // All the hooks take strings. The wind, start and forgiveness values are saved at
            // once, and the checks below show their stored values.
            mainCamera.SendMessage("adjustSensitivity", "50");
            mainCamera.SendMessage("adjustmaxVelocity", "600");
            mainCamera.SendMessage("adjustWind", "12.5");
            mainCamera.SendMessage("adjustStart", "2");
            mainCamera.SendMessage("adjustForgiveness", "0.5");
            Assert.Equal(12.5f, PlayerPrefs.GetFloat("windSpeed"));
            Assert.Equal(2f, PlayerPrefs.GetFloat("startPoFlick"));
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("forgiveness"));

            // The 200-pixel swipe is capped at the maximum velocity of 600, and the multiplier
            // becomes the sensitivity of 50 instead of 100.
            Vector3 v = Launch(0, 200);
            Assert.Equal("Throw Speed: (0.00, 600.00)", Round.TextOf("throwSpeed"));
            Assert.Equal(600 * 50 * Time.fixedDeltaTime / Body.mass, v.z, 3);
        }

        [Fact]
        public void ResetSpawnsANewBuddyAndGameOverResetShowsTheTutorial()
        {
            var oldPlayer = GameObject.Find("Player");
            Launch(0, 200);
            // resetPlayerGameOver destroys the old player and sets a new body, kinematic, as
            // ragdoll[1]. It also makes MiniPlatform solid and turns camera_Lookat off.
            mainCamera.SendMessage("resetPlayerGameOver");
            EngineHost.Step();
            Assert.False(oldPlayer);
            Assert.True(Body.isKinematic);
            Assert.Same(Body, ((basketballThrow_TouchY)Round.Thrower).ragdoll[1]);
            Assert.False(GameObject.Find("MiniPlatform").GetComponent<Collider>().isTrigger);
            Assert.False(mainCamera.GetComponent<camera_Lookat>().enabled);

            var tutorial = GameObject.Find("Tutorial").GetComponent<UnityEngine.UI.Image>();
            Assert.False(tutorial.enabled);
            // The tutorial image appears after 2.1 s, and any press hides it again.
            EngineHost.Run(2.1f);
            Assert.True(tutorial.enabled);
            EngineHost.Pointer(10, 10, true);
            EngineHost.Step();
            Assert.False(tutorial.enabled);

            // TNTMode is a static flag, so these messages change it for every thrower.
            mainCamera.SendMessage("enableTNTMode");
            Assert.True(basketballThrow_TouchY.TNTMode);
            mainCamera.SendMessage("disableTNTMode");
            Assert.False(basketballThrow_TouchY.TNTMode);
        }
    }
}
