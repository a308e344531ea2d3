/*
 * Builds in code the one scene the example loads. Load hands Build to EngineHost.RegisterLevel as
 * a delegate instead of calling it, then asks for level 0. Build creates its objects in an order
 * that matters: bare named objects first, so the closing GameObject.Find("Wind") succeeds; then
 * the platform, island, field goal, canvas labels, points collector, menu and cameras; and last
 * the thrower on Main Camera, whose public fields Wire fills from the objects made before. The
 * helpers return what they create, so their calls can nest. Several names here are the ones Round
 * and Program look up: Body_jnt, Main Camera, NewGameOverCanvas, Script_Controller, PointsCollect
 * and the text labels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shortest scene, built in code as Unity would load it, in which a round of the main game runs:
/// the platform, the ragdoll prefab, the spinning island with its zones, the cameras, texts and menus
/// that the round looks up. Art is blank: empty clips, textures and materials.
/// </summary>
public static class RoundScene
{
    /// <summary>
    /// MiniPlatform's box is centred at y 0.25 and is 0.5 tall, so its top is at y 0.5 and the
    /// spawn point is one unit above it.
    /// </summary>
    public static readonly Vector3 SpawnPoint = new Vector3(0, 1.5f, 0);
    /// <summary>
    /// The island's box is 2 tall around this centre, so its top face is at y -5. That is where the
    /// TNT and keg-cup spawn points go, at IslandCentre plus one.
    /// </summary>
    public static readonly Vector3 IslandCentre = new Vector3(0, -6, 32);

    /// <summary>Registers the scene as level 0, with basketballThrow_TouchY or another thrower on Main Camera, and loads it.</summary>
    public static void Load(Type thrower = null)
    {
        // The thrower type is fixed now, but Build runs only when the registered delegate is
        // invoked. A null type falls back to basketballThrow_TouchY.
        EngineHost.RegisterLevel(0, () => Build(thrower ?? typeof(basketballThrow_TouchY)));
        Application.LoadLevel(0);
    }

    /// <summary>Sets a thrower's field as the inspector would, where the thrower has it.</summary>
    static void Wire(Component c, string field, object value) => c.GetType().GetField(field)?.SetValue(c, value);

    /// <summary>
    /// Components in the list are added as the object is made. A parent is attached with
    /// worldPositionStays false, so the child keeps its identity local pose and sits on the
    /// parent's origin.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Returns the same object so the call can wrap Make. The position is local, so it is relative
    /// to the parent when Make gave one and a world position otherwise.
    /// </summary>
    static GameObject At(GameObject go, Vector3 localPosition)
    {
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// The tag is set on the whole object, not on the collider, and a null tag leaves the object's
    /// tag as it was. The size is the full extent: a y size of 2 reaches 1 above and 1 below the
    /// centre.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, string tag = null)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        if (tag != null) go.tag = tag;
        return box;
    }

    static Text Label(string name, Transform canvas, string text = "")
    {
        var t = Make(name, canvas, typeof(RectTransform)).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The listener is switched on and off with its camera, so of the three cameras Build makes,
    /// only Main Camera starts with both enabled.
    /// </summary>
    static Camera CameraObject(string name, Vector3 position, bool enabled)
    {
        var cam = At(Make(name), position).AddComponent<Camera>();
        cam.enabled = enabled;
        cam.gameObject.AddComponent<AudioListener>().enabled = enabled;
        return cam;
    }

    /// <summary>
    /// Every bone starts kinematic with gravity off, so physics does not move it as built. Bones
    /// are tagged rigidbody unless a tag is given; only Body_jnt is given mainBody.
    /// </summary>
    static Rigidbody Bone(string name, Transform parent, Vector3 localPosition, Vector3 size, float mass, string tag = "rigidbody")
    {
        var bone = At(Make(name, parent), localPosition);
        Box(bone, size, tag: tag);
        var body = bone.AddComponent<Rigidbody>();
        body.mass = mass;
        body.isKinematic = true;
        body.useGravity = false;
        return body;
    }

    /// <summary>An accessory on a kinematic body with a trigger collider, under its group.</summary>
    static GameObject Accessory(Transform group, string item, bool worn = true)
    {
        var piece = Make(item, group);
        piece.AddComponent<Rigidbody>().isKinematic = true;
        Box(piece, Vector3.one * 0.2f, trigger: true);
        // An unworn piece is still built and kept in the hierarchy, only inactive.
        piece.SetActive(worn);
        return piece;
    }

    /// <summary>A hand's accessory group: a glove on a breakable joint; the right one turns on the left's too.</summary>
    static void Hand(string side, Transform lowerArm)
    {
        // Both gloves get a joint and a break force of 30, but only the right glove starts worn;
        // the left one is built inactive.
        var glove = Accessory(Make(side + "_Hand_Acc", lowerArm).transform, "Glove", side == "Right");
        glove.AddComponent<CharacterJoint>();
        glove.AddComponent<yardSaleCollHandFeet>().theBreakForce = 30;
        if (side == "Right") glove.AddComponent<turnOnOtherHand>();
    }

    static Texture Blank(string name) => new Texture { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Effect(string name) => EngineHost.MakePrefab(Make(name, null, typeof(ParticleSystem)));

    /// <summary>
    /// Builds the chain Root_jnt, Hips_jnt, Body_jnt, Spine_jnt, Head_jnt, Head, with the arms
    /// under the spine and the legs under the hips. Offsets are local, so each adds to its
    /// parent's. Body_jnt carries 300 of the 356 mass units set on the twelve bones, plus the
    /// scoring, sound and wind scripts. Round.Flick finds Body_jnt by name to aim its swipe.
    /// </summary>
    static GameObject Ragdoll(Material glow)
    {
        var prefab = EngineHost.MakePrefab(Make("Buddy", null, typeof(Animator)));
        var root = Make("Root_jnt", prefab.transform).transform;
        var hips = Bone("Hips_jnt", root, Vector3.zero, new Vector3(0.5f, 0.3f, 0.3f), 20).transform;
        var body = Bone("Body_jnt", hips, new Vector3(0, 0.4f, 0), new Vector3(0.6f, 0.5f, 0.4f), 300, "mainBody");
        // The spine is not a bone. It has a trigger box tagged ragdoll and an AudioSource, but no
        // Rigidbody.
        var spine = At(Make("Spine_jnt", body.transform, typeof(AudioSource)), new Vector3(0, 0.3f, 0));
        Box(spine, new Vector3(0.4f, 0.3f, 0.3f), trigger: true, tag: "ragdoll");
        // Head is a bone at the origin of Head_jnt, so it sits 0.3 above the spine, which is
        // itself 0.3 above Body_jnt.
        var head = Bone("Head", At(Make("Head_jnt", spine.transform), new Vector3(0, 0.3f, 0)).transform, Vector3.zero, Vector3.one * 0.4f, 5).transform;
        var hat = Bone("Hat_jnt", head, new Vector3(0, 0.3f, 0), Vector3.one * 0.3f, 1).gameObject;
        // Bone gave the hat a solid box; it becomes a trigger only here.
        hat.GetComponent<Collider>().isTrigger = true;
        hat.AddComponent<yardSaleColl>().theBreakForce = 40;
        var hats = Make("Purchasable_Hats", head).transform;
        Accessory(hats, "Cap").AddComponent<yardSaleColl>().theBreakForce = 40;
        // The crown starts unworn. Unlike the other accessories it keeps a solid collider, and it
        // gets yardSaleNoJoint with a break force of 5 instead of 40.
        var crown = Accessory(hats, "Crown", false);
        crown.GetComponent<Collider>().isTrigger = false;
        crown.AddComponent<yardSaleNoJoint>().theBreakForce = 5;
        foreach (var side in new[] { "Left", "Right" })
        {
            // On the left side, for example, the upper arm is at x -0.45 under the spine and the
            // lower arm a further -0.27 (x times 0.6). The upper leg is at -0.18 (x times 0.4) and
            // 0.35 below the hips, and the lower leg is 0.4 below that.
            float x = side == "Left" ? -0.45f : 0.45f;
            var upperArm = Bone("UpperArm_" + side + "_jnt", spine.transform, new Vector3(x, 0.1f, 0), new Vector3(0.3f, 0.15f, 0.15f), 3).transform;
            var lowerArm = Bone("LowerArm_" + side + "_jnt", upperArm, new Vector3(x * 0.6f, 0, 0), new Vector3(0.25f, 0.12f, 0.12f), 2).transform;
            Hand(side, lowerArm);
            var upperLeg = Bone("UpperLeg_" + side + "_jnt", hips, new Vector3(x * 0.4f, -0.35f, 0), new Vector3(0.18f, 0.4f, 0.18f), 6).transform;
            var lowerLeg = Bone("LowerLeg_" + side + "_jnt", upperLeg, new Vector3(0, -0.4f, 0), new Vector3(0.15f, 0.4f, 0.15f), 4).transform;
            Accessory(Make("Shoes_" + side, lowerLeg).transform, "Sneaker").AddComponent<yardSaleColl>().theBreakForce = 40;
        }

        // Body_jnt already has its collider and Rigidbody from Bone. The scripts added here get
        // blank named textures and clips, and a Glow material passed in from Build.
        body.gameObject.AddComponent<AudioSource>();
        var scoring = body.gameObject.AddComponent<points>();
        (scoring.greenEmit, scoring.lYellowEmit, scoring.rYellowEmit, scoring.lRedEmit, scoring.rRedEmit) =
            (Blank("GreenEmit"), Blank("LeftYellowEmit"), Blank("RightYellowEmit"), Blank("LeftRedEmit"), Blank("RightRedEmit"));
        scoring.fgMaterial = glow;
        (scoring.singlePointSound, scoring.bullseyePointSound, scoring.cheerPointSound) = (Clip("SinglePoint"), Clip("BullseyePoint"), Clip("Cheer"));
        var sounds = body.gameObject.AddComponent<bouncy>();
        sounds.impact = Effect("ImpactEffect");
        sounds.waterImpact = Effect("WaterSplash");
        (sounds.punchClip, sounds.waterSound, sounds.fgSound, sounds.crashSoft, sounds.crashHard) =
            (Clip("Punch"), Clip("Splash"), Clip("FieldGoal"), Clip("CrashSoft"), Clip("CrashHard"));
        (sounds.gruntSoft, sounds.gruntHard, sounds.gruntMedium) = (Clip("GruntSoft"), Clip("GruntHard"), Clip("GruntMedium"));
        body.gameObject.AddComponent<wind>();
        return prefab;
    }

    /// <summary>
    /// The 60-wide island spins through rotateObj, and its zones are its children, so they turn
    /// with it. Each zone is centred at local y 3 and is 4 tall, covering local y 1 to 5, from the
    /// top face upward. The widest zone, 1point, is 50 across, which leaves a 5-unit rim on each
    /// side.
    /// </summary>
    static GameObject Island(Material bullseye)
    {
        var mesh = At(Make("islandmesh"), IslandCentre);
        Box(mesh, new Vector3(60, 2, 60), tag: "island");
        mesh.AddComponent<MeshRenderer>().materials = new[] { bullseye };
        mesh.AddComponent<rotateObj>().rotateSpeed = 20;
        // Nested zones standing on the island's top: the smaller the zone, the more it adds up to. The
        // island's rim, outside them all, scores nothing.
        foreach (var (tag, size) in new[] { ("1point", 50f), ("2point", 36f), ("3point", 22f), ("5point", 8f) })
            Box(At(Make(tag + "Zone", mesh.transform), new Vector3(0, 3, 0)), new Vector3(size, 4, size), trigger: true, tag: tag);
        // camCollider spans x -35 to 35, y -30 to 10 and z 2 to 70. It takes in the island and the
        // space around it, while the spawn point at z 0 stays outside.
        Box(At(Make("camCollider"), new Vector3(0, -10, 36)), new Vector3(70, 40, 68), trigger: true, tag: "camCollider");
        // The water is centred 16.5 below the island's top face, and endGame lies 8.5 lower still,
        // so a body falling past the island reaches waterTag before endGame.
        Box(At(Make("water"), new Vector3(0, -21.5f, 30)), new Vector3(200, 1, 200), trigger: true, tag: "waterTag");
        Box(At(Make("endGame"), new Vector3(0, -30, 30)), new Vector3(200, 2, 200), trigger: true, tag: "endGame");
        return mesh;
    }

    /// <summary>
    /// The cast holds because RectTransform is requested when the object is made; in Unity a
    /// RectTransform takes the place of the Transform.
    /// </summary>
    static RectTransform Panel(string name, Transform canvas, Vector3 localPosition) =>
        (RectTransform)At(Make(name, canvas, typeof(RectTransform)), localPosition).transform;

    /// <summary>The ten cups of level 2, each a solid cup with a trigger inside that cupConvex watches.</summary>
    static GameObject KegCups()
    {
        var cups = EngineHost.MakePrefab(Make("KegCupsSet"));
        for (int i = 0; i < 10; i++)
        {
            // Column i % 4 gives x -4.5, -1.5, 1.5 or 4.5, and row i / 4 gives z 0, 3 or 6, so the
            // rows hold 4, 4 and 2 cups. The tenth cup (i = 9) stands at (-1.5, 0.5, 6).
            var cup = At(Make("Cup" + (i + 1), cups.transform), new Vector3((i % 4) * 3 - 4.5f, 0.5f, (i / 4) * 3));
            cup.AddComponent<MeshCollider>().convex = true;
            cup.AddComponent<MeshRenderer>();
            // The cup's 1.2 scale in x and z also applies to its child, so the trigger inside is
            // 0.96 by 0.4 by 0.96 in world units.
            cup.transform.localScale = new Vector3(1.2f, 1, 1.2f);
            Box(At(Make("CupInside", cup.transform), new Vector3(0, 0.6f, 0)), new Vector3(0.8f, 0.4f, 0.8f), trigger: true, tag: "cup")
                .gameObject.AddComponent<cupConvex>();
        }
        return cups;
    }

    /// <summary>The field goal of level -1: the posts' zones, far beyond the island.</summary>
    static void FieldGoal()
    {
        // The zones are 6 wide and touch each other: 5 points covers x -3 to 3, the 3-point zones
        // 3 to 9 on each side, and the 1-point zones 9 to 15, all at height 10 and z 90. The posts
        // at x ±15.5 are half a unit wide, leaving a quarter-unit gap beyond each 1-point zone.
        var goal = At(Make("FieldGoal"), new Vector3(0, 10, 90)).transform;
        foreach (var (name, tag, x) in new[] { ("5-Points", "5pointfg", 0f), ("3-Points_Left", "3pointfg", -6f), ("3-Points_Right", "3pointfg", 6f),
            ("1-Point_Left", "1pointfg", -12f), ("1-Point_Right", "1pointfg", 12f) })
            Box(At(Make(name, goal), new Vector3(x, 0, 0)), new Vector3(6, 6, 1), trigger: true, tag: tag);
        foreach (var x in new[] { -15.5f, 15.5f })
        {
            // Each post is solid, not a trigger. Its 12-tall box reaches from y 4 to 16, and it is
            // built with its AudioSource and goalPostSound.
            var post = At(Make("GoalPost", goal, typeof(AudioSource), typeof(goalPostSound)), new Vector3(x, 0, 0));
            Box(post, new Vector3(0.5f, 12, 0.5f));
        }
    }

    static GameObject TNT(GameObject collect, Transform island, Material barrelSkin)
    {
        // The barrel prefab carries the tag tnt_Destroy and the explosion settings. The TNT_Level
        // object that holds it stands on the island's top face, but it is not made a child of the
        // island; the island is handed to it as islandParent.
        var barrel = EngineHost.MakePrefab(Make("TNTBarrel", null, typeof(MeshRenderer)));
        barrel.tag = "tnt_Destroy";
        barrel.GetComponent<MeshRenderer>().materials = new[] { barrelSkin };
        Box(barrel, new Vector3(0.15f, 0.2f, 0.15f), trigger: true);
        var blast = barrel.AddComponent<explosion>();
        (blast.Force, blast.upMod, blast.radius, blast.explosionScale) = (3000, 2, 8, 1);
        blast.thebigBoom = Effect("BigBoom");
        var tnt = At(Make("TNT"), IslandCentre + new Vector3(0, 1, 0)).AddComponent<TNT_Level>();
        tnt.tnt = barrel;
        tnt.pointsCollect = collect;
        tnt.islandParent = island;
        // Build wires this object into the thrower's tntScript field.
        return tnt.gameObject;
    }

    static void Build(Type throwerType)
    {
        // Bullseye is both the island's material and the collector's islandBullseye entry; Green
        // goes only to the collector.
        var bullseye = new Material { name = "Bullseye" };
        var green = new Material { name = "Green" };

        new GameObject("GameCenterBT", typeof(GameCenterStandIn));
        new GameObject("Ads_Handler", typeof(AdsStandIn));
        var adsTaltaren = new GameObject("Ads_Taltaren", typeof(AdsStandIn));
        // TimeReward, CharacterPrefs, Wind and CameraAction_Screenshot carry no components. Wind
        // must exist before the last Wire call, because GameObject.Find("Wind") gives null
        // otherwise and .transform would then throw.
        new GameObject("TimeReward");
        var characterPrefs = new GameObject("CharacterPrefs");
        new GameObject("Wind");
        new GameObject("CameraAction_Screenshot");
        var music = new GameObject("Music", typeof(AudioSource), typeof(fadeAudio)).GetComponent<fadeAudio>();
        (music.speedFade, music.maxVolume) = (1, 0.8f);

        var spawn = At(Make("SpawnPoint"), SpawnPoint);
        var platform = At(Make("MiniPlatform"), new Vector3(0, 0.25f, 0));
        Box(platform, new Vector3(3, 0.5f, 3));
        var island = Island(bullseye);
        FieldGoal();

        // Program reads throwSpeed, WindTxt, PointsTXT, HighScore and Credits UI through
        // Round.TextOf. That lookup needs the exact name and a Text component on the object.
        var canvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        Label("throwSpeed", canvas);
        Label("ClampMouseTXT", canvas);
        var windText = Label("WindTxt", canvas).gameObject;
        var arrow = Make("WindUI", canvas, typeof(RectTransform), typeof(AudioSource)).AddComponent<animateWindArrow>();
        arrow.textWind = windText;
        // The flag has a Cloth component but no parent and is not on the canvas; the thrower
        // reaches it only through the flags array.
        var flag = Make("Flag", null, typeof(Cloth));
        Label("BullseyeTranslation", canvas, "BULLSEYE");
        // HighScore and TimeHighScore start with their Text disabled; Round.TextOf still reads
        // their text.
        Label("HighScore", canvas).enabled = false;
        Label("Credits UI", canvas);
        Label("TimeHighScore", canvas).enabled = false;
        Make("FieldGoalNew", canvas, typeof(RectTransform), typeof(newLevelToggle));
        new GameObject("LevelLoader", typeof(SYRIVO.level));
        Label("PointsEffectTXT", canvas).gameObject.AddComponent<AudioSource>();
        var tutorial = Make("Tutorial", canvas, typeof(RectTransform), typeof(Image), typeof(Animator), typeof(tutorialScript));

        // PointsTXT starts at "0", the value Program prints until the collector changes it.
        var collect = Make("PointsCollect", null, typeof(AudioSource)).AddComponent<pointsCollect>();
        collect.pointstxt = Label("PointsTXT", canvas, "0");
        collect.endPointsTxt = Label("EndPointsTXT", canvas);
        collect.levelTNTTxt = (RectTransform)Label("LevelTXT", canvas, "LEVEL").transform;
        collect.creditsEarned = Label("CreditsEarnedTXT", canvas);
        collect.timeUI = Label("TimeTXT", canvas);
        collect.cupsLeftUI = Label("CupsLeftTXT", canvas);
        collect.creditDivider = 5;
        collect.islandMesh = island;
        collect.islandBullseye = new[] { bullseye };
        collect.islandGreen = new[] { green };
        // Keg cups spawn on the island's top face; the KegCupsSet prefab itself is handed over at
        // the origin.
        collect.kegCupSpawnPos = At(Make("KegCupSpawn"), IslandCentre + new Vector3(0, 1, 0)).transform;
        collect.kegCups = KegCups();

        CameraObject("PointCamera", new Vector3(0, 5, 20), false);
        var fireworks = Make("ToonFireWork", null, typeof(ParticleSystem));
        Make("Sparks", fireworks.transform, typeof(ParticleSystem));
        foreach (var colour in new[] { "Purple", "Blue", "Green" }) Make("StarMiniWork" + colour, null, typeof(ParticleSystem));

        // A screen-space canvas stands at the middle of the screen.
        var gameOverCanvas = At(Make("NewGameOverCanvas", null, typeof(RectTransform), typeof(Canvas)), new Vector3(375, 667, 0));
        // The game-over canvas starts disabled. Round.GameIsOver reads exactly this flag, and
        // Round.Replay clears it again.
        gameOverCanvas.GetComponent<Canvas>().enabled = false;
        // The menu has to be on the object named Script_Controller, because Round.Replay sends
        // resetMenu1 to that name.
        var menu = Make("Script_Controller", null, typeof(AudioSource)).AddComponent<popButton>();
        Transform over = gameOverCanvas.transform;
        menu.adsTaltaren = adsTaltaren;
        menu.woosh = Clip("Woosh");
        // Start positions set here are paired with end positions set below. Score, best and
        // credits go from x -800 to 0. Replay and Menu go from y -900 to -400. Settings goes from
        // x 800 to 300, and the picture from y 800 to 500. Their delays step by 0.1, from 0.1 to
        // 0.5.
        menu.myGameObject1 = Panel("ScorePanel", over, new Vector3(-800, 300, 0));
        menu.myGameObject2 = Panel("BestPanel", over, new Vector3(-800, 150, 0));
        menu.myGameObject3 = Panel("CreditsPanel", over, new Vector3(-800, 0, 0));
        menu.myGameObjectReplay = Panel("Replay", over, new Vector3(-200, -900, 0));
        menu.myGameObjectMenu = Panel("Menu", over, new Vector3(200, -900, 0));
        menu.myGameObjectSettings = Panel("Settings", over, new Vector3(800, -300, 0));
        menu.myPicture = Panel("Picture", over, new Vector3(0, 800, 0));
        menu.go1EndPosition = new Vector3(0, 300, 0);
        menu.go2EndPosition = new Vector3(0, 150, 0);
        menu.go3EndPosition = new Vector3(0, 0, 0);
        menu.goReplayPos = new Vector3(-200, -400, 0);
        menu.goMenuPos = new Vector3(200, -400, 0);
        menu.goSettingsPos = new Vector3(300, -300, 0);
        menu.goPicturePos = new Vector3(0, 500, 0);
        menu.myTime = 0.5f;
        (menu.go1Delay, menu.go2Delay, menu.go3Delay, menu.goButtonsDelay, menu.goSettingsDelay) = (0.1f, 0.2f, 0.3f, 0.4f, 0.5f);

        // The action camera starts disabled at (12, 4, 20), the same spot as the only entry in
        // camPosActionRandom.
        var actionCam = CameraObject("CameraAction", new Vector3(12, 4, 20), false);
        actionCam.gameObject.AddComponent<camera_Lookat>();
        var zoom = At(Make("CameraZoom"), new Vector3(0, 0, 12)).AddComponent<zoomcamera>();
        // The zoom trigger is a wall from z 11 to 13, 60 wide and 80 tall. It lies across the way
        // from the spawn at z 0 to the island centred at z 32.
        Box(zoom.gameObject, new Vector3(60, 80, 2), trigger: true);
        zoom.cam2 = actionCam.gameObject;
        zoom.characterScript = characterPrefs;
        zoom.camPosActionRandom = new[] { At(Make("ActionCamSpot"), new Vector3(12, 4, 20)).transform };
        zoom.speed = 1;

        // Main Camera stands 6 behind the spawn point at the same height. Its MainCamera tag is
        // what Camera.main looks for, and Round.PixelOf depends on that.
        var main = CameraObject("Main Camera", new Vector3(0, 1.5f, -6), true);
        main.tag = "MainCamera";
        zoom.cam1 = main.gameObject;
        // The thrower is added before camera_Lookat, so it is the first MonoBehaviour on Main
        // Camera, which is how Round.Thrower finds it. Camera and AudioListener are Behaviours,
        // not MonoBehaviours, so they do not count.
        var thrower = main.gameObject.AddComponent(throwerType);
        main.gameObject.AddComponent<camera_Lookat>().enabled = false;
        // Wire skips any field the thrower type lacks, so another thrower passed to Load gets only
        // the fields it declares. A value the field's type cannot hold makes SetValue throw.
        Wire(thrower, "yPowerFlick", 100f);
        // The ragdoll field gets an array of eleven empty slots, not bodies from the prefab.
        Wire(thrower, "ragdoll", new Rigidbody[11]);
        Wire(thrower, "spawnLocation", spawn.transform);
        // The ragdoll prefab is built here, during wiring, after the cameras and the menu.
        Wire(thrower, "ragdollPrefab", Ragdoll(new Material { name = "Glow" }));
        Wire(thrower, "cameraAction", zoom.gameObject);
        Wire(thrower, "miniPlatform", platform);
        Wire(thrower, "characterPrefsScript", characterPrefs);
        // The TNT object is built here as well, linked to the points collector and the island.
        Wire(thrower, "tntScript", TNT(collect.gameObject, island.transform, new Material { name = "Barrel" }));
        Wire(thrower, "windPos", GameObject.Find("Wind").transform);
        Wire(thrower, "flags", new[] { flag });
        Wire(thrower, "maxDist", 0.1f);
    }
}
