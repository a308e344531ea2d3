using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Throwing the buddy with the other eight throwers, each put on Main Camera of the example's scene instead of basketballThrow_TouchY.</summary>
    public class ThrowersTests
    {
        const float YPower = 30000, ZPower = 20000, YClamp = 4;
        GameObject mainCamera;

        public ThrowersTests() => EngineHost.Reset(echoLog: false);

        /// <summary>The scene with the thrower, tuned through its hooks as the game's settings would.</summary>
        MonoBehaviour Load(Type thrower)
        {
            RoundScene.Load(thrower);
            // One physics step a frame.
            EngineHost.FrameTime = Time.fixedDeltaTime;
            EngineHost.Step();
            mainCamera = GameObject.Find("Main Camera");
            mainCamera.SendMessage("adjustY", YPower);
            mainCamera.SendMessage("adjustZ", ZPower);
            mainCamera.SendMessage("adjustSens", YClamp);
            mainCamera.SendMessage("adjustmaxVelocity", "2");
            return (MonoBehaviour)Round.Thrower;
        }

        static Rigidbody Part(string path) => GameObject.Find("Player").transform.Find(path).GetComponent<Rigidbody>();
        static Rigidbody Body => Part("Root_jnt/Hips_jnt/Body_jnt");

        /// <summary>A light ball held up beside the platform, for the plain thrower, which spawns no buddy.</summary>
        static Rigidbody Ball(Rigidbody ball)
        {
            if (!ball)
            {
                ball = new GameObject("Ball").AddComponent<Rigidbody>();
                ball.gameObject.AddComponent<SphereCollider>();
                ball.useGravity = false;
            }
            ball.transform.position = new Vector3(3, 1.5f, 0);
            ball.velocity = Vector3.zero;
            return ball;
        }

        /// <summary>A swipe up on the body; the velocity it has once the release has acted.</summary>
        static Vector3 Throw(Rigidbody body, float dy = 180)
        {
            Round.Swipe(Round.PixelOf(body.transform.position), 0, dy);
            EngineHost.Step(4);
            return body.velocity;
        }

        [Theory]
        [InlineData(typeof(basketballThrow))]
        [InlineData(typeof(basketballThrow_Touch))]
        [InlineData(typeof(basketballThrow_newTouch))]
        [InlineData(typeof(basketballThrow_spring))]
        [InlineData(typeof(basketballThrow_hinge))]
        [InlineData(typeof(basketballThrow_noSpring))]
        [InlineData(typeof(basketballThrow_noSpring_really))]
        [InlineData(typeof(@throw))]
        public void EachThrowerThrowsTwiceInARow(Type type)
        {
            var thrower = Load(type);
            if (thrower is basketballThrow_spring spring) (spring.spring, spring.damper) = (20000, 500);
            Rigidbody ball = null;
            for (int round = 0; round < 2; round++)
            {
                if (type == typeof(@throw)) ball = Ball(ball);
                var body = ball ?? (type == typeof(basketballThrow_noSpring_really) ? Part("Root_jnt/Hips_jnt") : Body);
                Vector3 v = Throw(body);
                Assert.True(v.y > 0.5f || v.z > 0.5f, type.Name + " threw at " + v);
                if (ball) continue;
                Assert.False(thrower.enabled);
                mainCamera.SendMessage("resetPlayer");
                EngineHost.Step();
                Assert.True(thrower.enabled);
                Assert.True(Body.isKinematic);
            }
        }

        [Fact]
        public void TouchThrowersReadTheTouch()
        {
            Load(typeof(basketballThrow_Touch));
            // The last touch movement, 30 pixels, clamped by the saved yClamp.
            Assert.Equal(YClamp * ZPower * Time.fixedDeltaTime / Body.mass, Throw(Body).z, 3);

            EngineHost.Reset(echoLog: false);
            Load(typeof(basketballThrow_newTouch));
            // From the touch's start to where it ended, in pixels a second: 180 over seven frames.
            float flick = 180 / (7 * Time.fixedDeltaTime);
            Assert.Equal(flick * ZPower * Time.fixedDeltaTime / Body.mass, Throw(Body).z, 0);
        }

        [Theory]
        [InlineData(typeof(basketballThrow_Touch))]
        [InlineData(typeof(basketballThrow_newTouch))]
        public void AFingerHeldOnTheBodyKeepsOneDragAtItsFirstDepth(Type type)
        {
            Load(type);
            Vector2 at = Round.PixelOf(Body.transform.position);
            EngineHost.Pointer(at.x, at.y, true);
            EngineHost.Step();
            var dragger = GameObject.Find("Rigidbody dragger").transform;
            float depth = Vector3.Distance(dragger.position, Camera.main.transform.position);
            EngineHost.Step(30);
            Assert.Equal(depth, Vector3.Distance(dragger.position, Camera.main.transform.position), 2);
        }

        [Fact]
        public void OlderThrowersClampTheSwipeByYClampAndScaleItByTheSavedPowers()
        {
            Load(typeof(basketballThrow_hinge));
            // Mouse Y is 3 a frame; with yClamp 2 it counts as 2.
            mainCamera.SendMessage("adjustSens", 2f);
            Vector3 v = Throw(Body);
            Assert.Equal(2 * ZPower * Time.fixedDeltaTime / Body.mass, v.z, 3);
            Assert.Equal("Throw Speed: 2.00", Round.TextOf("throwSpeed"));

            EngineHost.Reset(echoLog: false);
            Load(typeof(basketballThrow));
            // The upward speed adds up over the swipe, so it reaches the clamp.
            v = Throw(Body);
            Assert.Equal(YClamp * ZPower * Time.fixedDeltaTime / Body.mass, v.z, 3);
            Assert.Equal("Throw Speed: 4.00", Round.TextOf("throwSpeed"));

            // With no Sensitivity saved the speed counts as it is, under a clamp it does not reach.
            mainCamera.SendMessage("resetPlayer");
            EngineHost.Step();
            mainCamera.SendMessage("adjustSens", 10000f);
            Throw(Body);
            // Five frames of Mouse Y 3 over 0.02 s: about 750.
            Assert.InRange(float.Parse(Round.TextOf("throwSpeed").Substring(13), System.Globalization.CultureInfo.InvariantCulture), 740, 760);
        }

        [Fact]
        public void SpringThrowerCapsTheVelocityByMaxVelocity()
        {
            var spring = (basketballThrow_spring)Load(typeof(basketballThrow_spring));
            (spring.spring, spring.damper) = (20000, 500);
            var body = Body;
            // The press comes in a frame without a physics step.
            Vector2 at = Round.PixelOf(body.transform.position);
            EngineHost.FrameTime = Time.fixedDeltaTime / 2;
            EngineHost.Pointer(at.x, at.y, true);
            EngineHost.Step();
            EngineHost.FrameTime = Time.fixedDeltaTime;
            Round.Swipe(at, 0, 180);
            Assert.Equal(2f, body.velocity.y, 3);
            Assert.True(body.velocity.z <= 1.5f);
        }

        [Fact]
        public void SetWindSpeedReachesTheWindsSavedSpeed()
        {
            Load(typeof(basketballThrow_hinge));
            mainCamera.SendMessage("setWindSpeed", 7f);
            Assert.Equal(7f, PlayerPrefs.GetFloat("windSpeed"));

            EngineHost.Reset(echoLog: false);
            Load(typeof(basketballThrow_spring));
            mainCamera.SendMessage("setWindSpeed", "9");
            Assert.Equal(9f, PlayerPrefs.GetFloat("windSpeed"));
        }
    }
}
