using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The cameras that follow and switch during a throw.</summary>
    public class CameraTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one.
        /// EngineHost.Reset clears engine state but not the static fields of game scripts, so the
        /// two zoomcamera flags are cleared here.
        /// </summary>
        public CameraTests()
        {
            EngineHost.Reset(echoLog: false);
            zoomcamera.zoomCamBool = zoomcamera.zoomCamBoolFG = false;
        }

        static Camera Cam(string name) => GameObject.Find(name).GetComponent<Camera>();

        [Fact]
        public void CamerasJob_TheActionCameraTakesOverInFlightAndHandsBackOnReset()
        {
            RoundScene.Load();
            // Step calls Start only at the beginning of a frame, so one frame is needed before the
            // swipe for the loaded behaviours to have started.
            EngineHost.Step();
            var body = GameObject.Find("Body_jnt");
            Round.Swipe(Round.PixelOf(body.transform.position), 0, 180);
            Assert.True(GameObject.Find("Main Camera").GetComponent<camera_Lookat>().enabled);
            while (Cam("Main Camera").enabled) EngineHost.Step();
            var action = Cam("CameraAction");
            Assert.True(action.enabled);
            Assert.Equal(new Vector3(12, 4, 20), action.transform.position);
            // One more frame lets the action camera turn. A dot product above 0.999 means its
            // forward axis lies within about 2.6 degrees of the direction to the body.
            EngineHost.Step();
            Vector3 toBody = (body.transform.position - action.transform.position).normalized;
            Assert.True(Vector3.Dot(action.transform.forward, toBody) > 0.999f);

            while (!Round.Thrower.enabled) EngineHost.Step();
            Assert.True(Cam("Main Camera").enabled);
            Assert.False(action.enabled);
            Assert.Equal(60, action.fieldOfView);
            // Counting the log first limits the Contains check to lines written during the next
            // frame.
            int before = EngineHost.Log.Count;
            EngineHost.Step();
            Assert.Contains("SendMessage resetScriptStart has no receiver!", System.Linq.Enumerable.Skip(EngineHost.Log, before));
        }

        [Fact]
        public void SwitchCameraSwitchesOnceUntilReturnedAndHandsTheListenerBack()
        {
            GameObject camA = new GameObject("CamA", typeof(Camera), typeof(AudioListener));
            GameObject camB = new GameObject("CamB", typeof(Camera), typeof(AudioListener), typeof(camera_Lookat));
            // Camera B starts with its camera, listener and follower all off, so each switch shows
            // in their enabled flags.
            camB.GetComponent<Camera>().enabled = camB.GetComponent<AudioListener>().enabled = camB.GetComponent<camera_Lookat>().enabled = false;
            new GameObject("Body_jnt");
            var trigger = new GameObject("Switch");
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            var switcher = trigger.AddComponent<switchcamera>();
            (switcher.cam1, switcher.cam2, switcher.characterScript) = (camA, camB, new GameObject("CharacterPrefs"));
            var buddy = new GameObject("Buddy") { tag = "ragdoll" };
            buddy.AddComponent<BoxCollider>();
            buddy.AddComponent<Rigidbody>().isKinematic = true;
            // The buddy starts 10 units above the trigger at the origin. Three frames wake and
            // start everything before the buddy is moved onto the trigger.
            buddy.transform.position = new Vector3(0, 10, 0);
            EngineHost.Step(3);

            // Moving the kinematic buddy onto the trigger and stepping two frames must hand the
            // camera and listener from A to B and give B's follower a target.
            buddy.transform.position = Vector3.zero;
            EngineHost.Step(2);
            Assert.False(camA.GetComponent<Camera>().enabled || camA.GetComponent<AudioListener>().enabled);
            Assert.True(camB.GetComponent<Camera>().enabled && camB.GetComponent<AudioListener>().enabled);
            Assert.NotNull(camB.GetComponent<camera_Lookat>().target);

            // With A switched back on by hand, a second pass through the trigger must leave it on:
            // the switch does not repeat until returnCamera.
            camA.GetComponent<Camera>().enabled = true;
            buddy.transform.position = new Vector3(0, 10, 0);
            EngineHost.Step(2);
            buddy.transform.position = Vector3.zero;
            EngineHost.Step(2);
            Assert.True(camA.GetComponent<Camera>().enabled);

            // The asserts right after this show that returnCamera takes effect with no frame
            // stepped. After it, the next pass through the trigger switches to B again.
            trigger.SendMessage("returnCamera");
            Assert.True(camA.GetComponent<Camera>().enabled && camA.GetComponent<AudioListener>().enabled);
            Assert.False(camB.GetComponent<Camera>().enabled || camB.GetComponent<AudioListener>().enabled);
            buddy.transform.position = new Vector3(0, 10, 0);
            EngineHost.Step(2);
            buddy.transform.position = Vector3.zero;
            EngineHost.Step(2);
            Assert.True(camB.GetComponent<Camera>().enabled);
        }

        [Fact]
        public void FollowersTrackTheirTargetsAsTheyAreTold()
        {
            var target = new GameObject("Target").transform;
            target.position = new Vector3(10, 5, 40);

            var follower = new GameObject("Follower").AddComponent<followObj>();
            follower.transform.position = new Vector3(0, 3, 0);
            (follower.target, follower.smooth, follower.adjustments) = (target.gameObject, 6, new Vector3(0, 0, -5));
            var smooth = new GameObject("Smooth").AddComponent<Taltaren_SmoothFollow>();
            smooth.transform.position = new Vector3(1, 1, 1);
            (smooth.target, smooth.height, smooth.smoothingValue, smooth.xOffset, smooth.zOffset) = (target, 2, 60, 1, 10);
            var pitch = new GameObject("Lookout", typeof(camera_Lookat)).GetComponent<camera_Lookat>();
            (pitch.target, pitch.speed) = (target, 100);
            var action = new GameObject("CameraAction", typeof(camera_Lookat)).GetComponent<camera_Lookat>();
            action.target = target;

            // This is one frame of 1/60 s. followObj must take z straight to the target's 40 plus
            // the −5 adjustment and keep y at 3. It moves x by a smooth-scaled share of the gap:
            // 10 × 1/60 × 6 = 1.
            EngineHost.Step();
            Assert.Equal(35, follower.transform.position.z, 3);
            Assert.Equal(3, follower.transform.position.y);
            Assert.Equal(10 * EngineHost.FrameTime * 6, follower.transform.position.x, 3);
            // Taltaren_SmoothFollow must stay put until it gets the thrown message.
            Assert.Equal(new Vector3(1, 1, 1), smooth.transform.position);
            // CameraAction sits at the origin, so the normalized target position is the direction
            // to the target. A dot product above 0.9999 means it faces the target to within about
            // 0.8 degrees.
            Assert.True(Vector3.Dot(action.transform.forward, target.position.normalized) > 0.9999f);
            // The Lookout camera keeps a yaw of 0 even though the target lies off to the side at x
            // 10.
            Assert.Equal(0, pitch.transform.eulerAngles.y, 3);

            smooth.SendMessage("thrown");
            EngineHost.Step(2);
            // After thrown, two frames put it exactly at the target less its offsets: 10 − 1, 5 −
            // 2 and 40 − 10 give (9, 3, 30).
            Assert.Equal(new Vector3(9, 3, 30), smooth.transform.position);
        }

        [Fact]
        public void ZoomCameraChasesOnceTheBuddyPassesAndNarrowsOnFieldGoal()
        {
            RoundScene.Load();
            EngineHost.Step();
            var zoom = GameObject.Find("CameraZoom");
            var action = Cam("CameraAction");
            var body = GameObject.Find("Body_jnt").GetComponent<Rigidbody>();
            // The ragdoll is switched on through the main camera. Gravity on the body is turned
            // off so it stays wherever the test places it.
            GameObject.Find("Main Camera").SendMessage("enablingRagdoll");
            body.useGravity = false;
            body.transform.position = new Vector3(0, 2, 12);
            EngineHost.Step(2);
            // With the body at z 12 the action camera is on; the next check shows it then holds
            // one spot for five frames.
            Assert.True(action.enabled);
            Vector3 spot = action.transform.position;
            EngineHost.Step(5);
            Assert.Equal(spot, action.transform.position);

            // Moving the body on to z 25 must start the zoom camera's chase, so the action camera
            // leaves the spot it held.
            body.transform.position = new Vector3(0, 2, 25);
            EngineHost.Step(5);
            Assert.True(zoomcamera.zoomCamBool);
            Assert.NotEqual(spot, action.transform.position);

            zoom.SendMessage("returnCamera");
            // returnCamera clears the chase flag at once, with no frame stepped.
            Assert.False(zoomcamera.zoomCamBool);
            PlayerPrefs.SetInt("selectedLevel", -1);
            // With selectedLevel set to −1, about one second of frames at 1/60 s must raise
            // zoomCamBoolFG and narrow the action camera's field of view to between 30 and 60.
            EngineHost.Run(1);
            Assert.True(zoomcamera.zoomCamBoolFG);
            Assert.True(action.fieldOfView < 60 && action.fieldOfView > 30);
            // A second returnCamera must restore the 60-degree view and leave the main camera on.
            zoom.SendMessage("returnCamera");
            Assert.Equal(60, action.fieldOfView);
            Assert.True(Cam("Main Camera").enabled);
        }
    }
}
