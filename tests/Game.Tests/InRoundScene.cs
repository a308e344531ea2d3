/*
 * Gives each test a freshly loaded round scene: the constructor resets the engine without echoing
 * the log, clears TNT mode, loads the scene and steps one frame before finding Main Camera and
 * PointsCollect.
 */
using System.Linq;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Tests that start in the example's round scene, freshly loaded on a reset engine.</summary>
    public abstract class InRoundScene
    {
        protected readonly GameObject mainCamera, collect;

        protected InRoundScene()
        {
            EngineHost.Reset(echoLog: false);
            // TNTMode is static on the thrower type, so it is set here rather than on any object
            // of the loaded scene.
            basketballThrow_TouchY.TNTMode = false;
            RoundScene.Load();
            EngineHost.Step();
            mainCamera = GameObject.Find("Main Camera");
            collect = GameObject.Find("PointsCollect");
        }

        protected static Rigidbody Body => GameObject.Find("Body_jnt").GetComponent<Rigidbody>();
        protected static bool Logged(string line) => EngineHost.Log.Contains(line);
    }
}
