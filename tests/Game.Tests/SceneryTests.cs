/*
 * These tests drive the engine host step by step and check the scenery through the state it leaves
 * behind. They cover the island's yaw after timed runs, the gulls that SpawnBirds clones under a
 * parent, a bird dropping as a ragdoll when a body hits it, the accessories the player can lose,
 * and the play service's connect button. Flock and Thrown build the objects that the bird tests
 * need. Every check against the log goes through Logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The scenery, the accessories that fly off and the play service.</summary>
    public class SceneryTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test and
        /// clears the objects and log lines that an earlier test left behind.
        /// </summary>
        public SceneryTests() => EngineHost.Reset(echoLog: false);

        /// <summary>
        /// Linq's Contains on the log's entries compares whole lines, so a partial line never
        /// matches.
        /// </summary>
        static bool Logged(string line) => EngineHost.Log.Contains(line);

        /// <summary>A bird spawner with two spawn points, and a gull prefab with a wing part.</summary>
        static (SpawnBirds spawner, Transform birds) Flock()
        {
            // The achievement line checked later is logged under this object's name, so a test
            // that expects it must create this object first.
            new GameObject("GameCenterBT", typeof(GameCenterStandIn));
            // The spawner clones this prefab, and each clone starts with the Animator, kinematic
            // body and trigger capsule that a hit is later shown to turn off or remove.
            var gull = EngineHost.MakePrefab(new GameObject("Gull", typeof(Animator)));
            var body = gull.AddComponent<Rigidbody>();
            body.isKinematic = true;
            gull.AddComponent<CapsuleCollider>().isTrigger = true;
            // The wing is the only entry in rigidParts, so the tests watch its collider and body
            // to see whether the bird's parts went limp.
            var wing = new GameObject("Wing");
            wing.transform.SetParent(gull.transform, false);
            wing.AddComponent<BoxCollider>().isTrigger = true;
            wing.AddComponent<Rigidbody>().isKinematic = true;
            // At 0.05 a step, ten steps move a bird 0.5 along −x, which the first test checks.
            var fly = gull.AddComponent<bdFly>();
            (fly.speed, fly.rigidParts) = (0.05f, new[] { wing.GetComponent<Rigidbody>() });

            var spawner = new GameObject("BirdSpawner").AddComponent<SpawnBirds>();
            // There are two spawn points, 100 apart on x, both at a height of 50.
            foreach (var x in new[] { 100f, 200f })
            {
                var point = new GameObject("SpawnPoint").transform;
                point.SetParent(spawner.transform, false);
                point.position = new Vector3(x, 50, 0);
            }
            (spawner.gull, spawner.birdParent) = (gull, new GameObject("Birds"));
            return (spawner, spawner.birdParent.transform);
        }

        /// <summary>
        /// The tag decides how a bird reacts to this limb: "rigidbody" knocks it down, "cloud" does
        /// nothing, and "endGame" removes it. Gravity is off so the limb stays where it is placed.
        /// </summary>
        static Rigidbody Thrown(Vector3 at, string tag = "rigidbody")
        {
            var part = new GameObject("Limb") { tag = tag };
            part.AddComponent<BoxCollider>();
            var body = part.AddComponent<Rigidbody>();
            body.useGravity = false;
            part.transform.position = at;
            return body;
        }

        [Fact]
        public void SceneryJob_TheIslandTurnsAndBirdsSpawnFlyAndFallWhenHit()
        {
            RoundScene.Load();
            EngineHost.Step();
            var island = GameObject.Find("islandmesh").transform;
            EngineHost.Run(5);
            // A precision of 0 rounds both values to whole degrees, which allows about half a
            // degree of drift.
            Assert.Equal(90, island.eulerAngles.y, 0);

            var (spawner, birds) = Flock();
            EngineHost.Step();
            var bird = birds.GetChild(0);
            // A yaw of 270 points the bird along −x, the direction the next check measures.
            Assert.Equal(270, bird.eulerAngles.y, 1);
            float x = bird.position.x;
            EngineHost.Step(10);
            Assert.Equal(x - 0.5f, bird.position.x, 3);
            // After a minute, five birds sit under the parent, counting the first one.
            EngineHost.Run(60);
            Assert.Equal(5, birds.childCount);

            bird = birds.GetChild(2);
            Thrown(bird.position);
            // Placing the limb on the bird and running two steps is enough for the contact to
            // register.
            EngineHost.Step(2);
            Assert.Null(bird.GetComponent<CapsuleCollider>());
            Assert.False(bird.GetComponent<Rigidbody>().isKinematic);
            Assert.False(bird.GetComponent<Animator>().enabled);
            Assert.False(bird.Find("Wing").GetComponent<Collider>().isTrigger);
            Assert.True(Logged("GameCenterBT: birdacheivement"));
            // The bird still exists 2.9 s after the hit but is gone 0.2 s later, so it is
            // destroyed between 2.9 s and 3.1 s. Unity's bool conversion is false for a destroyed
            // object.
            EngineHost.Run(2.9f);
            Assert.True(bird);
            EngineHost.Run(0.2f);
            Assert.False(bird);
        }

        [Fact]
        public void BirdsFallOnlyIfTheFirstThingTheyMeetIsABodyOrTheDKey()
        {
            var (spawner, birds) = Flock();
            EngineHost.Step();
            var bird = birds.GetChild(0);
            // A disabled MonoBehaviour gets no Update calls, so no further birds appear while this
            // bird is probed.
            spawner.enabled = false;
            Thrown(bird.position, "cloud");
            EngineHost.Step(2);
            // This hit comes after the cloud hit, and it leaves the bird whole with no
            // achievement, so only the first thing the bird meets counts.
            Thrown(bird.position);
            EngineHost.Step(2);
            Assert.NotNull(bird.GetComponent<CapsuleCollider>());
            Assert.False(Logged("GameCenterBT: birdacheivement"));

            // Releasing D drops the bird as a ragdoll but logs no achievement, and the next check
            // shows it no longer moves along x.
            EngineHost.ReleaseKey(KeyCode.D);
            EngineHost.Step();
            Assert.False(bird.GetComponent<Animator>().enabled);
            Assert.False(bird.Find("Wing").GetComponent<Rigidbody>().isKinematic);
            float x = bird.position.x;
            EngineHost.Step(5);
            Assert.Equal(x, bird.position.x);
            Assert.False(Logged("GameCenterBT: birdacheivement"));

            // An endGame body destroys even a bird that has already fallen.
            Thrown(bird.position, "endGame");
            EngineHost.Step(2);
            Assert.False(bird);
        }

        [Fact]
        public void SpinStopsAndRestartsAndRotateYTurnsADegreeASecond()
        {
            var island = new GameObject("Island").AddComponent<rotateObj>();
            // With rotateSpeed 4 the island reaches 90 degrees in one second, and RotateY turns
            // the sky 1 degree in the same second.
            island.rotateSpeed = 4;
            var sky = new GameObject("Sky", typeof(RotateY));
            EngineHost.Run(1);
            Assert.Equal(90, island.transform.eulerAngles.y, 0);
            Assert.Equal(1, sky.transform.eulerAngles.y, 1);
            // Once stopped, the island holds 90 degrees, and restartRotate adds another 90 in the
            // next second.
            iTween.Stop(island.gameObject);
            EngineHost.Run(1);
            Assert.Equal(90, island.transform.eulerAngles.y, 0);
            island.SendMessage("restartRotate");
            EngineHost.Run(1);
            Assert.Equal(180, island.transform.eulerAngles.y, 0);
        }

        [Fact]
        public void AccessoriesJob_EnteringThePlayAreaReadiesEachAccessoryToFlyOff()
        {
            RoundScene.Load();
            EngineHost.Step(2);
            var player = GameObject.Find("Player").transform;
            Transform Item(string path) => player.Find("Root_jnt/Hips_jnt/" + path);
            const string Head = "Body_jnt/Spine_jnt/Head_jnt/Head";
            var leftGlove = Item("Body_jnt/Spine_jnt/UpperArm_Left_jnt/LowerArm_Left_jnt/Left_Hand_Acc/Glove");
            Assert.True(leftGlove.gameObject.activeSelf);
            // Before the player enters the play area, the glove has a mass of 0.001.
            Assert.Equal(0.001f, leftGlove.GetComponent<Rigidbody>().mass);

            // Each visit leaves to z 20 and then comes back to the spawn point. Doing it twice
            // checks that entering again adds no second joint, which the Single check confirms.
            for (int visit = 0; visit < 2; visit++)
            {
                player.position = new Vector3(0, 0, 20);
                EngineHost.Step(2);
                player.position = RoundScene.SpawnPoint;
                EngineHost.Step(2);
            }
            var hat = Item(Head + "/Hat_jnt");
            // Each accessory joint connects to the body of the bone it sits under: 40 for the hat
            // and cap on the head, 80 for the sneaker on the upper leg, and 30 for the glove's
            // CharacterJoint. The sneaker gets a mass of 1 and the glove a mass of 0.25.
            var hatJoint = Assert.Single(hat.gameObject.GetComponents<FixedJoint>());
            Assert.Equal(40, hatJoint.breakForce);
            Assert.Same(Item(Head).GetComponent<Rigidbody>(), hatJoint.connectedBody);
            Assert.False(hat.GetComponent<Collider>().isTrigger);
            var cap = Item(Head + "/Purchasable_Hats/Cap");
            Assert.Same(Item(Head).GetComponent<Rigidbody>(), cap.GetComponent<FixedJoint>().connectedBody);
            var sneaker = Item("UpperLeg_Right_jnt/LowerLeg_Right_jnt/Shoes_Right/Sneaker");
            Assert.Equal(80, sneaker.GetComponent<FixedJoint>().breakForce);
            Assert.Same(Item("UpperLeg_Right_jnt").GetComponent<Rigidbody>(), sneaker.GetComponent<FixedJoint>().connectedBody);
            Assert.Equal(1, sneaker.GetComponent<Rigidbody>().mass);
            Assert.Equal(30, leftGlove.GetComponent<CharacterJoint>().breakForce);
            Assert.Equal(0.25f, leftGlove.GetComponent<Rigidbody>().mass);
        }

        [Fact]
        public void AJointlessItemComesOffOnlyWhenTheFirstIslandHitIsHardEnough()
        {
            RoundScene.Load();
            EngineHost.Step();
            // The first round hits at 8 and the second at 3. In both rounds the second hit is
            // always 8, so the outcome shows that only the first island hit decides whether the
            // crown comes off.
            foreach (var speed in new[] { 8f, 3f })
            {
                // The crown is looked up again each round because resetPlayer can put a new player
                // in place.
                var crown = GameObject.Find("Player").transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/Head_jnt/Head/Purchasable_Hats/Crown");
                crown.gameObject.SetActive(true);
                GameObject.Find("Main Camera").SendMessage("enablingRagdoll");
                var body = crown.GetComponent<Rigidbody>();
                body.useGravity = false;
                for (int hit = 0; hit < 2; hit++)
                {
                    crown.position = RoundScene.IslandCentre + new Vector3(0, 2, 0);
                    body.velocity = new Vector3(0, -(hit == 0 ? speed : 8), 0);
                    EngineHost.Run(0.5f);
                }
                // A hit faster than 5 frees the crown, giving it a mass of 1 and turning gravity
                // on. A slower first hit leaves a mass of 0.001 and no gravity.
                Assert.Equal(speed > 5 ? 1 : 0.001f, body.mass);
                Assert.Equal(speed > 5, body.useGravity);
                GameObject.Find("Main Camera").SendMessage("resetPlayer");
                EngineHost.Step();
            }
        }

        [Fact]
        public void PlayServiceJob_TheConnectButtonGetsThePlayerConnected()
        {
            new GameObject("PlayService", typeof(JSUseExample), typeof(PlayServiceStandIn));
            // A press at x 300 connects nothing. The press at x 60 follows a release, and it logs
            // exactly one connected event.
            EngineHost.Pointer(300, Screen.height - 100, true);
            EngineHost.Step();
            Assert.False(Logged("Player Connected Event received"));
            EngineHost.Pointer(60, Screen.height - 100, false);
            EngineHost.Step();
            EngineHost.Pointer(60, Screen.height - 100, true);
            EngineHost.Step();
            Assert.Single(EngineHost.Log, l => l == "Player Connected Event received");
        }
    }
}
