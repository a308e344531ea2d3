/*
 * These tests load a scene registered as level 0 that holds the settings components, then drive
 * those components with SendMessage. They check PlayerPrefs, AudioListener.volume, the light's
 * shadows and which half of each toggle pair is active. The assembly attribute turns off parallel
 * runs, because every test resets and reads the same static engine state: the log, Time.timeScale,
 * Physics.gravity and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The settings: the saved sound, shadow and reminder choices, pause and the island's tuning hooks.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// The level builder reassigns these fields on every load, so after a reload they refer to
        /// the new objects.
        /// </summary>
        Light sun;
        GameObject mute, unMute, shadows, noShadows, reminders, noReminders;

        /// <summary>
        /// The reset runs before each test, so the first load in a test sees no saved choices.
        /// </summary>
        public SettingsTests() => EngineHost.Reset(echoLog: false);

        void LoadSettingsScene()
        {
            // Each toggle pair shares one component type, and both shadow toggles are given the
            // same sun.
            EngineHost.RegisterLevel(0, () =>
            {
                sun = new GameObject("Directional Light", typeof(Light), typeof(lightQuality)).GetComponent<Light>();
                mute = new GameObject("Mute", typeof(soundPrefs_Shadows));
                unMute = new GameObject("UnMute", typeof(soundPrefs_Shadows));
                shadows = new GameObject("Shadows", typeof(soundPrefs_Shadows));
                noShadows = new GameObject("NoShadows", typeof(soundPrefs_Shadows));
                shadows.GetComponent<soundPrefs_Shadows>().mainLight = sun;
                noShadows.GetComponent<soundPrefs_Shadows>().mainLight = sun;
                reminders = new GameObject("Reminders", typeof(reminders_Prefs));
                noReminders = new GameObject("NoReminders", typeof(reminders_Prefs));
                new GameObject("TimeReward");
                new GameObject("Settings", typeof(pauseGame));
            });
            // The step after loading lets the new components start before anything is checked.
            Application.LoadLevel(0);
            EngineHost.Step();
        }

        [Fact]
        public void SettingsJob_FirstRunShowsDefaultsAndTogglesAreSavedForTheNextLoad()
        {
            LoadSettingsScene();
            // With nothing saved, the scene starts with volume 1, hard shadows, and the first
            // object of each pair showing.
            Assert.Equal(1f, AudioListener.volume);
            Assert.Equal(LightShadows.Hard, sun.shadows);
            Assert.True(mute.activeSelf && shadows.activeSelf && reminders.activeSelf);
            Assert.False(unMute.activeSelf || noShadows.activeSelf || noReminders.activeSelf);

            // Turning reminders off sends CancelAll, and nothing in this scene receives it; the
            // log line checked below records that.
            mute.SendMessage("setVolumePrefs", 1);
            shadows.SendMessage("shadowsOnOff", 0);
            reminders.SendMessage("notificationsOnOff", 0);
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(LightShadows.None, sun.shadows);
            Assert.Contains("SendMessage CancelAll has no receiver!", EngineHost.Log);

            // Reloading restores the saved mute and shadow choices and shows the other half of
            // each pair.
            Application.LoadLevel(0);
            EngineHost.Step();
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(LightShadows.None, sun.shadows);
            Assert.True(unMute.activeSelf && noShadows.activeSelf && noReminders.activeSelf);
            Assert.False(mute.activeSelf || shadows.activeSelf || reminders.activeSelf);
        }

        [Fact]
        public void FirstRunSavesShadowsOnAndRemindersOn()
        {
            LoadSettingsScene();
            // On a first run, Shadows is saved as 1 and notifications as 0, which stands for
            // reminders on, while Volume stays unsaved.
            Assert.Equal(1, PlayerPrefs.GetInt("Shadows"));
            Assert.True(PlayerPrefs.HasKey("notifications"));
            Assert.Equal(0, PlayerPrefs.GetInt("notifications"));
            Assert.False(PlayerPrefs.HasKey("Volume"));
        }

        [Fact]
        public void TogglesFlipBackAndOnlyTurningRemindersOffCancelsThem()
        {
            LoadSettingsScene();
            // The argument 0 flips the current state, so two calls bring back Shadows 1 and hard
            // shadows.
            shadows.SendMessage("shadowsOnOff", 0);
            shadows.SendMessage("shadowsOnOff", 0);
            Assert.Equal(1, PlayerPrefs.GetInt("Shadows"));
            Assert.Equal(LightShadows.Hard, sun.shadows);

            // CancelAll is logged once, from the first call, which turned reminders off. The
            // second call turned them back on and cancelled nothing.
            reminders.SendMessage("notificationsOnOff", 0);
            reminders.SendMessage("notificationsOnOff", 0);
            Assert.Equal(0, PlayerPrefs.GetInt("notifications"));
            Assert.Single(EngineHost.Log, l => l == "SendMessage CancelAll has no receiver!");

            // The argument 1 mutes and 0 restores full volume.
            mute.SendMessage("setVolumePrefs", 1);
            mute.SendMessage("setVolumePrefs", 0);
            Assert.Equal(1f, AudioListener.volume);
        }

        [Fact]
        public void PauseStopsTimeAndUnPauseRestartsIt()
        {
            LoadSettingsScene();
            var settings = GameObject.Find("Settings");
            // A time scale of 0 keeps Time.time fixed across ten steps, and unPause lets it
            // advance again.
            settings.SendMessage("Pause");
            float before = Time.time;
            EngineHost.Step(10);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(before, Time.time);
            settings.SendMessage("unPause");
            EngineHost.Step(10);
            Assert.True(Time.time > before);
        }

        [Fact]
        public void IslandHooksSetScaleTimePlacementAndGravity()
        {
            var island = new GameObject("island", typeof(scaleIsland));
            island.transform.position = new Vector3(1, 2, 3);
            // The scale and time scale hooks take strings, the placement and gravity hooks take
            // floats. The placement sets z to 7 and placementY sets y to −4, while x keeps its 1.
            // Gravity is set on y alone.
            island.SendMessage("adjustScale", "1.5");
            island.SendMessage("adjustTimeScale", "0.5");
            island.SendMessage("adjustPlacement", 7f);
            island.SendMessage("adjustPlacementY", -4f);
            island.SendMessage("adjustGravity", -20f);
            Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), island.transform.localScale);
            Assert.Equal(0.5f, Time.timeScale);
            Assert.Equal(new Vector3(1, -4, 7), island.transform.position);
            Assert.Equal(new Vector3(0, -20, 0), Physics.gravity);

            // A string that is not a number leaves the scale NaN.
            island.SendMessage("adjustScale", "big");
            Assert.True(float.IsNaN(island.transform.localScale.x));
        }
    }
}
