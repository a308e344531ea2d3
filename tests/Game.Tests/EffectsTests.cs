/*
 * Drives the round scene through the engine host to check the sounds and visual effects the game
 * produces. It covers landings on the island and in the water, the goal zones and goal posts, and
 * several small effect scripts built on bare objects. Launch and NewBuddy set up each landing by
 * writing position and velocity directly instead of using a swipe. The tests then advance time
 * with Step or Run and read the audio sources' recorded one-shots and plays. Wind is set to zero
 * before each test so a launched body keeps the velocity the test gives it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The sounds and effects of a landing, the goal posts and the small effect scripts.</summary>
    public class EffectsTests : InRoundScene
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this zero-wind message runs before every
        /// test.
        /// </summary>
        public EffectsTests() => mainCamera.SendMessage("adjustWind", "0");

        /// <summary>
        /// Grunts are expected on this joint's audio source, not the body's source that plays
        /// impact sounds. The lookup runs on each read, so it finds the joint again after a reset.
        /// </summary>
        static AudioSource Voice => GameObject.Find("Spine_jnt").GetComponent<AudioSource>();

        /// <summary>The buddy made physical and sent from a point with a velocity.</summary>
        Rigidbody Launch(Vector3 at, Vector3 velocity)
        {
            // Sent first so the buddy is physical before position and velocity are written.
            // Writing them directly lets each test pick the exact impact speed.
            mainCamera.SendMessage("enablingRagdoll");
            var body = Body;
            body.transform.position = at;
            body.velocity = velocity;
            return body;
        }

        void NewBuddy()
        {
            mainCamera.SendMessage("resetPlayer");
            // One step lets the reset take effect before the next Launch reads Body.
            EngineHost.Step();
        }

        [Fact]
        public void EffectsJob_AHardLandingOnTheIslandPunchesGruntsAndLeavesAnImpact()
        {
            var body = Body;
            var sound = body.GetComponent<AudioSource>();
            // A swipe from the buddy's own screen pixel, using the same arguments as the round
            // tests' default flick, throws it hard onto the island.
            Round.Swipe(Round.PixelOf(body.transform.position), 0, 180);
            while (sound.oneShots.Count == 0) EngineHost.Step();
            // Only the first one-shot is checked, so later sounds from the same landing do not
            // matter here. The pitch is only range-checked.
            Assert.Equal(("Punch", 0.75f), (sound.oneShots[0].clip.name, sound.oneShots[0].volume));
            Assert.InRange(sound.pitch, 0.75f, 1.5f);
            var island = GameObject.Find("islandmesh").transform;
            // Single needs exactly one child named ImpactEffect under the island, so a second
            // impact effect from one landing fails.
            var impact = Enumerable.Range(0, island.childCount).Select(island.GetChild).Single(c => c.name == "ImpactEffect");
            Assert.Equal(-4.75f, impact.position.y, 3);

            // Counts log lines for a newScreen message with no receiver, taken before time moves
            // on, so the later check sees exactly one new send.
            int screens = EngineHost.Log.Count(l => l == "SendMessage newScreen has no receiver!");
            // The grunt is delayed: there is none 0.1 s after the punch and exactly one by 0.25 s.
            EngineHost.Run(0.1f);
            Assert.Empty(Voice.oneShots);
            EngineHost.Run(0.15f);
            Assert.StartsWith("Grunt", Assert.Single(Voice.oneShots).clip.name);
            Assert.Equal(screens + 1, EngineHost.Log.Count(l => l == "SendMessage newScreen has no receiver!"));
        }

        [Fact]
        public void ImpactSoundsFollowTheSpeedAndStopAfterTheWater()
        {
            // This is a soft landing at 3 units per second from just above the island centre.
            // Gravity is turned off next so the impact speed stays 3.
            var soft = Launch(RoundScene.IslandCentre + new Vector3(0, 1.3f, 0), new Vector3(0, -3, 0));
            soft.useGravity = false;
            var sound = soft.GetComponent<AudioSource>();
            EngineHost.Run(0.5f);
            var (clip, volume) = Assert.Single(sound.oneShots);
            Assert.Equal("CrashSoft", clip.name);
            // Volume follows impact speed: 3 units per second times 0.2 gives 0.6, checked to two
            // decimals.
            Assert.Equal(3 * 0.2f, volume, 2);
            EngineHost.Run(0.5f);
            // A soft landing neither grunts nor leaves an impact effect, so the island keeps only
            // its four other children.
            Assert.Empty(Voice.oneShots);
            Assert.Equal(0, GameObject.Find("islandmesh").transform.childCount - 4);

            NewBuddy();
            // Hard landing at 15 units per second. The same body is then lifted and dropped again
            // at the same speed.
            var body = Launch(RoundScene.IslandCentre + new Vector3(0, 1.4f, 5), new Vector3(0, -15, 0));
            EngineHost.Run(0.5f);
            body.transform.position = RoundScene.IslandCentre + new Vector3(0, 3, 5);
            body.velocity = new Vector3(0, -15, 0);
            EngineHost.Run(0.5f);
            sound = body.GetComponent<AudioSource>();
            // Both landings punch, but the voice grunts once and only one impact effect is added
            // for this buddy.
            Assert.Equal(new[] { "Punch", "Punch" }, sound.oneShots.Select(s => s.clip.name));
            Assert.Single(Voice.oneShots);
            Assert.Equal(1, GameObject.Find("islandmesh").transform.childCount - 4);

            NewBuddy();
            // Dropped well away from the island, so it lands in the water.
            body = Launch(new Vector3(0, -20, 30), new Vector3(0, -5, 0));
            EngineHost.Run(0.5f);
            sound = body.GetComponent<AudioSource>();
            (clip, volume) = Assert.Single(sound.oneShots);
            // The splash plays at volume 0.5 and leaves the pitch at 1, unlike the ranged punch
            // pitch.
            Assert.Equal(("Splash", 0.5f, 1f), (clip.name, volume, sound.pitch));
            var splash = GameObject.FindGameObjectsWithTag("Untagged").Single(o => o.name == "WaterSplash");
            Assert.Equal(-21.286f, splash.transform.position.y, 3);
            // The same body is then thrown hard onto the island, yet only the splash stays
            // recorded: impact sounds stop once the body has been in the water.
            body.transform.position = RoundScene.IslandCentre + new Vector3(0, 1.4f, 0);
            body.velocity = new Vector3(0, -15, 0);
            EngineHost.Run(0.5f);
            Assert.Single(sound.oneShots);
        }

        [Fact]
        public void FieldGoalZonesSoundOnceWithTheirPitch()
        {
            var goal = GameObject.Find("FieldGoal").transform;
            // The body hangs still, with zero velocity and no gravity, in the five-point zone and
            // is then moved into the left three-point zone. Two steps each give the trigger events
            // time to happen.
            var body = Launch(goal.Find("5-Points").position, Vector3.zero);
            body.useGravity = false;
            EngineHost.Step(2);
            body.transform.position = goal.Find("3-Points_Left").position;
            EngineHost.Step(2);
            var sound = body.GetComponent<AudioSource>();
            // Entering a second zone plays no second sound, and the pitch stays 1.
            Assert.Equal("FieldGoal", Assert.Single(sound.oneShots).clip.name);
            Assert.Equal(1f, sound.pitch);

            NewBuddy();
            // A fresh buddy entering the right three-point zone gets pitch 0.9.
            body = Launch(goal.Find("3-Points_Right").position, Vector3.zero);
            EngineHost.Step(2);
            Assert.Equal(0.9f, body.GetComponent<AudioSource>().pitch);
        }

        [Fact]
        public void GoalPostsRingWithTheHitOnceASecond()
        {
            var post = GameObject.FindGameObjectsWithTag("Untagged").First(o => o.name == "GoalPost");
            var sound = post.GetComponent<AudioSource>();
            mainCamera.SendMessage("enablingRagdoll");
            var head = GameObject.Find("Head").GetComponent<Rigidbody>();
            // Each hit puts the head one unit left of the post, moving at it at 20 units per
            // second with gravity off. Four steps allow for the contact.
            void Hit()
            {
                head.transform.position = post.transform.position + new Vector3(-1, 0, 0);
                head.velocity = new Vector3(20, 0, 0);
                head.useGravity = false;
                EngineHost.Step(4);
            }
            Hit();
            // The post's own source plays once at volume 0.6 with a pitch from 0.6 to 1, and the
            // hit is stored under the upright preference.
            Assert.Equal(1, sound.plays);
            Assert.Equal(0.6f, sound.volume, 3);
            Assert.InRange(sound.pitch, 0.6f, 1f);
            Assert.Equal(1, PlayerPrefs.GetInt("upright"));
            // An immediate second hit plays nothing. After a full second a third hit plays again,
            // so the post rings at most once a second.
            Hit();
            Assert.Equal(1, sound.plays);
            EngineHost.Run(1);
            Hit();
            Assert.Equal(2, sound.plays);
        }

        [Fact]
        public void EffectScriptsSetWhatTheyComputeAtTheirTimes()
        {
            var music = GameObject.Find("Music");
            // One second of fading out leaves the music between 0.2 and 0.5. Ten seconds of fading
            // in bring it to just under 0.8.
            music.SendMessage("fadeOutAudio");
            EngineHost.Run(1);
            float faded = music.GetComponent<AudioSource>().volume;
            Assert.InRange(faded, 0.2f, 0.5f);
            music.SendMessage("fadeInAudio");
            EngineHost.Run(10);
            Assert.InRange(music.GetComponent<AudioSource>().volume, 0.79f, 0.8f);

            // Each script sits on a bare object that has only the components it reads. The single
            // Step below runs all their first frames together.
            var spark = new GameObject("Spark", typeof(Light)).AddComponent<randomLightSpark>();
            spark.twinklespeed = 0.5f;
            var outline = new GameObject("Outlined", typeof(Outline)).AddComponent<flickerColorOutline>();
            (outline.theOutline, outline.speed) = (outline.GetComponent<Outline>(), 1000);
            outline.randColor = new[] { Color.red, Color.green, Color.blue, Color.white, Color.black };
            var blink = new GameObject("Play", typeof(Button), typeof(Image), typeof(blinkButton)).GetComponent<Image>();
            var font = new GameObject("Title").AddComponent<gradiantFont>();
            font.g = new Gradient();
            var sparks = new GameObject("Sparks", typeof(ParticleSystem), typeof(MeshRenderer)).AddComponent<particleSortLayer>();
            sparks.someOrder = 7;
            EngineHost.Step();
            float intensity = spark.GetComponent<Light>().intensity;
            Assert.InRange(intensity, 0.1f, 5f);
            // After the first frame the blinking image shows the tint. By 0.35 s it is white, and
            // by 0.65 s it is tinted again.
            Assert.Equal(new Color(1, 0.5f, 0.5f), blink.color);
            Assert.Equal(Color.red, font.g.colorKeys[0].color);
            Assert.Equal(0f, font.g.alphaKeys[1].alpha);
            Assert.Equal(7, sparks.GetComponent<Renderer>().sortingOrder);
            // The outline colour always equals the array entry its index points at. The index is
            // kept so it can be compared after time passes.
            Assert.Equal(outline.randColor[outline.colorint], outline.theOutline.effectColor);
            int colour = outline.colorint;

            EngineHost.Run(0.35f);
            Assert.Equal(Color.white, blink.color);
            // The spark keeps its intensity at 0.35 s and has changed by 0.65 s.
            Assert.Equal(intensity, spark.GetComponent<Light>().intensity);
            // With five colours the index wraps around: if it starts at 3 it is expected at 1,
            // since (3 + 3) % 5 = 1.
            Assert.Equal((colour + 3) % 5, outline.colorint);
            EngineHost.Run(0.3f);
            Assert.NotEqual(intensity, spark.GetComponent<Light>().intensity);
            Assert.Equal(new Color(1, 0.5f, 0.5f), blink.color);

            var effect = EngineHost.MakePrefab(new GameObject("Feathers"));
            var pop = new GameObject("PopIn");
            pop.AddComponent<BoxCollider>().isTrigger = true;
            pop.AddComponent<poIn>().thPo = effect;
            pop.transform.position = new Vector3(50, 50, 50);
            // Two kinematic hitters overlap the trigger at the same moment. After two steps the
            // trigger object is destroyed and exactly one effect exists, so the second overlap
            // spawns nothing.
            foreach (var name in new[] { "A", "B" })
            {
                var hitter = new GameObject(name, typeof(SphereCollider), typeof(Rigidbody));
                hitter.GetComponent<Rigidbody>().isKinematic = true;
                hitter.transform.position = pop.transform.position;
            }
            EngineHost.Step(2);
            Assert.False(pop);
            var feathers = Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Feathers");
            // The spawned effect sits 0.5 above the trigger and is turned to 270 degrees about x.
            Assert.Equal(new Vector3(50, 50.5f, 50), feathers.transform.position);
            Assert.Equal(270, feathers.transform.eulerAngles.x, 2);
        }
    }
}
