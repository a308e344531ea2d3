/*
 * Builds by hand a scene containing the objects the free-item give-away script finds by name, then
 * drives its spins with messages and the engine host's clock. The camera's first four children are
 * the character, hand, shoe and hat previews, in that order, and Shown relies on that order to
 * tell which prize is displayed. Roll reads the script's private roll through reflection, and Band
 * maps it to the preview that roll should select. This lets a test check any frame of a spin
 * against its roll. Prizes are saved as preference keys: a bare index for characters, and hand,
 * shoe or hat plus an index for items.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The free-item give-away on a scene set up the way randomItemGiveAway looks things up.</summary>
    public class GiveAwayTests
    {
        readonly randomItemGiveAway giveAway;
        readonly GameObject badge, menuButton;

        /// <summary>
        /// With worldPositionStays set to false, the child keeps its local zero transform and so
        /// sits at its parent's origin.
        /// </summary>
        static GameObject Make(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Each button gets an inner child with its own Button and Image, in addition to the outer
        /// ones.
        /// </summary>
        static RectTransform Button(string name)
        {
            var button = Make(name, null, typeof(RectTransform), typeof(Button), typeof(Image));
            Make("Inner", button.transform, typeof(RectTransform), typeof(Button), typeof(Image));
            return (RectTransform)button.transform;
        }

        /// <summary>
        /// Creates count objects named prefix plus index. For example, Named&lt;Mesh&gt;("HatMesh",
        /// 13) gives HatMesh0 to HatMesh12, so a chosen entry can be matched by identity.
        /// </summary>
        static T[] Named<T>(string prefix, int count) where T : UnityEngine.Object, new() =>
            Enumerable.Range(0, count).Select(i => new T { name = prefix + i }).ToArray();

        public GiveAwayTests()
        {
            // Every test starts from a freshly reset engine host, with log echoing off.
            EngineHost.Reset(echoLog: false);
            var camera = new GameObject("FreeItemCamera", typeof(Camera), typeof(AudioSource));
            // The previews must be created in this order, because Shown maps child index 0 to 3 to
            // character, hand, shoe and hat.
            foreach (var preview in new[] { "Character", "Hand", "Shoe", "Hat" })
                Make(preview, camera.transform, typeof(MeshFilter), typeof(MeshRenderer));
            Make("Hat_F", new GameObject("Hat_jnt_F").transform, typeof(MeshRenderer));
            Make("Hood_F", new GameObject("RequiredBody_F").transform, typeof(SkinnedMeshRenderer), typeof(Cloth));
            Make("Mask_F", new GameObject("RequiredHead_F").transform, typeof(MeshRenderer));
            giveAway = camera.AddComponent<randomItemGiveAway>();
            var g = giveAway;
            // Each name array has the same length as its texture or mesh array (6, 13, 2, 13). So
            // an index found from a displayed name also picks out the matching texture or mesh.
            g.characterTextures = Named<Texture>("Buddy", 6);
            g.freecharacterName = Enumerable.Range(0, 6).Select(i => "Buddy " + i).ToArray();
            (g.handMesh, g.shoeMesh, g.hatMesh) = (Named<Mesh>("HandMesh", 13), Named<Mesh>("ShoeMesh", 2), Named<Mesh>("HatMesh", 13));
            g.freehandName = Enumerable.Range(0, 13).Select(i => "Hand " + i).ToArray();
            g.freefeetName = new[] { "Shoe 0", "Shoe 1" };
            g.freehatName = Enumerable.Range(0, 13).Select(i => "Hat " + i).ToArray();
            g.propsMaterial = Named<Material>("Props", 1);
            (g.handmetalMaterial, g.saberMaterial, g.saberBlueMaterial, g.crownMaterial, g.hawkMaterial) =
                (Named<Material>("Metal", 1), Named<Material>("Saber", 1), Named<Material>("SaberBlue", 1), Named<Material>("Crown", 1), Named<Material>("Hawk", 1));
            (g.darkhelmetMaterial, g.knightsMaterial, g.gasMaterial, g.patriotShieldMaterial) =
                (Named<Material>("DarkHelmet", 1), Named<Material>("Knights", 1), Named<Material>("Gas", 1), Named<Material>("Shield", 1));
            (g.FreeCharacterMaterial, g.capeMaterial, g.cycleAudio) = (new Material(), new Material(), new AudioClip());
            (g.numberOfCycles, g.cycleSpeed) = (12, 0.1f);
            (g.playBttn, g.closeBttn, g.congratsTXT) = (Button("Play"), Button("Close"), (RectTransform)new GameObject("Congrats", typeof(RectTransform)).transform);
            g.NameTxt = new GameObject("NameTXT", typeof(Text)).GetComponent<Text>();
            g.creditsTXT = new GameObject("CreditsTXT", typeof(Text)).GetComponent<Text>();
            badge = g.isItNewGameObject = new GameObject("IsItNew");
            (g.pointsGift, g.characterName, g.FreeItemCamUI, g.FreeItem_UI) = (new GameObject("PointsGift"), new GameObject("CharacterName"), new GameObject("CamUI"), new GameObject("ItemUI"));
            menuButton = g.inMenuGiveAwayBttn = new GameObject("GiveAwayButton");
            g.inMenuShareBttn = new GameObject("ShareButton");
            // One step lets the newly added component run its first frame before any test sends it
            // messages.
            EngineHost.Step();
        }

        /// <summary>Which preview the spin shows: 0 character, 1 hand, 2 shoe, 3 hat.</summary>
        int Shown() => Enumerable.Range(0, 4).Single(i => giveAway.transform.GetChild(i).gameObject.activeSelf);

        /// <summary>
        /// Maps a roll to its preview: below 70 gives the character, 70 to 80 the hand, 81 to 90
        /// the shoe, and anything higher the hat. For example, 69 gives 0, 70 gives 1 and 91 gives
        /// 3.
        /// </summary>
        static int Band(int roll) => roll < 70 ? 0 : roll <= 80 ? 1 : roll <= 90 ? 2 : 3;

        /// <summary>
        /// Reads the private randPerc field by reflection. If the field is renamed, GetField
        /// returns null and every test that uses Roll throws.
        /// </summary>
        int Roll() => (int)typeof(randomItemGiveAway).GetField("randPerc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(giveAway);

        [Fact]
        public void GiveAwayJob_TheFinalSpinShowsSavesAndChargesThePrize()
        {
            // A final spin costs 100 of the 150 credits, leaving 50. That is too few for another
            // spin, so the in-menu give-away button is expected to be hidden.
            PlayerPrefs.SetInt("myCredits", 150);
            giveAway.SendMessage("randomFreeItemFinal");
            EngineHost.Run(1.5f);
            int shown = Shown();
            string name = giveAway.NameTxt.text;
            // Turns the displayed name back into its preference key, using the name's index in the
            // array for the shown preview.
            string key = shown switch
            {
                0 => Array.IndexOf(giveAway.freecharacterName, name).ToString(),
                1 => "hand" + Array.IndexOf(giveAway.freehandName, name),
                2 => "shoe" + Array.IndexOf(giveAway.freefeetName, name),
                _ => "hat" + Array.IndexOf(giveAway.freehatName, name),
            };
            Assert.Equal(1, PlayerPrefs.GetInt(key));
            Assert.True(badge.activeSelf);
            Assert.Equal(50, PlayerPrefs.GetInt("myCredits"));
            Assert.Equal("50", giveAway.creditsTXT.text);
            Assert.False(menuButton.activeSelf);
            Assert.Equal(new Vector3(0, 80.7f, 0), giveAway.playBttn.localPosition);
            Assert.True(giveAway.GetComponent<Camera>().enabled);

            // resetUIPos moves the congratulations text and the play button off screen. animateGUI
            // then slides the close button into place within half a second.
            giveAway.SendMessage("resetUIPos");
            Assert.Equal(-800, giveAway.congratsTXT.localPosition.x);
            Assert.Equal(-260, giveAway.playBttn.position.y);
            giveAway.SendMessage("animateGUI");
            EngineHost.Run(0.5f);
            Assert.Equal(new Vector3(14.5f, -12.2f, 0), giveAway.closeBttn.localPosition);
        }

        [Fact]
        public void EachBandShowsItsPrizeUnderItsKeyAndOnlyANewPrizeGetsTheBadge()
        {
            PlayerPrefs.SetInt("myCredits", 100000);
            var bands = new bool[4];
            // Tries up to 300 seeds and stops once all four bands have been seen. Seeding each
            // pass keeps the run repeatable.
            for (int seed = 0; seed < 300 && bands.Contains(false); seed++)
            {
                UnityEngine.Random.InitState(seed);
                // Records which prize keys were already saved before this spin. The badge should
                // then show only when the won key is new.
                var before = new System.Collections.Generic.HashSet<string>(new[] { "0", "1", "2", "3", "4", "5" }
                    .Concat(Enumerable.Range(0, 13).Select(i => "hand" + i)).Concat(new[] { "shoe0", "shoe1" })
                    .Concat(Enumerable.Range(0, 13).Select(i => "hat" + i)).Where(PlayerPrefs.HasKey));
                giveAway.SendMessage("randomFreeItemFinal");
                // 1.1 s is taken to be enough for a final spin to settle on its prize.
                EngineHost.Run(1.1f);
                int band = Band(Roll());
                Assert.Equal(band, Shown());
                bands[band] = true;
                string name = giveAway.NameTxt.text;
                var preview = giveAway.transform.GetChild(band);
                string key;
                if (band == 0)
                {
                    int i = Array.IndexOf(giveAway.freecharacterName, name);
                    // Character prizes are expected only at indices 2 to 4, and the character
                    // material takes that character's texture.
                    Assert.InRange(i, 2, 4);
                    Assert.Same(giveAway.characterTextures[i], giveAway.FreeCharacterMaterial.mainTexture);
                    key = i.ToString();
                    // activateCharacter is expected to store the won character's index as the
                    // selected Character.
                    giveAway.SendMessage("activateCharacter");
                    Assert.Equal(i, PlayerPrefs.GetInt("Character"));
                }
                else
                {
                    var (names, meshes, prefix) = band == 1 ? (giveAway.freehandName, giveAway.handMesh, "hand")
                        : band == 2 ? (giveAway.freefeetName, giveAway.shoeMesh, "shoe") : (giveAway.freehatName, giveAway.hatMesh, "hat");
                    int i = Array.IndexOf(names, name);
                    // For items, the preview's mesh must be the very object at the name's index in
                    // the matching mesh array.
                    Assert.Same(meshes[i], preview.GetComponent<MeshFilter>().mesh);
                    key = prefix + i;
                }
                Assert.Equal(1, PlayerPrefs.GetInt(key));
                Assert.Equal(!before.Contains(key), badge.activeSelf);
            }
            Assert.DoesNotContain(false, bands);
        }

        [Fact]
        public void EverySpinShowsTheItemOfItsRollIncludingSeventy()
        {
            PlayerPrefs.SetInt("myCredits", 100000);
            bool seventy = false;
            // Runs up to 20 spins and stops once a roll of exactly 70 has been seen, the boundary
            // that Band puts in the hand band.
            for (int run = 0; run < 20 && !seventy; run++)
            {
                giveAway.SendMessage("randomFreeItem");
                // Every one of 370 frames is checked, so each roll during the spin must show its
                // own preview, not only the last one.
                for (int frame = 0; frame < 370; frame++)
                {
                    EngineHost.Step();
                    seventy |= Roll() == 70;
                    Assert.Equal(Band(Roll()), Shown());
                }
            }
            Assert.True(seventy);
        }

        [Fact]
        public void SpinsCostAHundredCreditsAndNeedThemFirst()
        {
            // A normal spin is charged only at its end: credits are still 250 after 5 s and 150
            // after 6.5 s.
            PlayerPrefs.SetInt("myCredits", 250);
            giveAway.SendMessage("randomFreeItem");
            EngineHost.Run(5);
            Assert.Equal(250, PlayerPrefs.GetInt("myCredits"));
            EngineHost.Run(1.5f);
            Assert.Equal(150, PlayerPrefs.GetInt("myCredits"));
            Assert.Equal("150", giveAway.creditsTXT.text);

            giveAway.SendMessage("randomFreeItemFinal");
            EngineHost.Run(1.5f);
            Assert.Equal(50, PlayerPrefs.GetInt("myCredits"));
            Assert.False(menuButton.activeSelf);

            // With 50 credits a spin charges nothing, even after 7 s. After a top-up to 300, a
            // final spin leaves 200, enough for another, so the menu button shows.
            giveAway.SendMessage("randomFreeItem");
            EngineHost.Run(7);
            Assert.Equal(50, PlayerPrefs.GetInt("myCredits"));
            PlayerPrefs.SetInt("myCredits", 300);
            giveAway.SendMessage("randomFreeItemFinal");
            EngineHost.Run(1.5f);
            Assert.True(menuButton.activeSelf);
        }
    }
}
