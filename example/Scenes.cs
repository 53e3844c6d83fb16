/*
 * Builds each scene of the build in code: a method creates GameObjects, adds the game's components
 * and assigns their public fields the way a loaded scene would hand them over. Start clears
 * EngineHost, registers a builder for each build index through Register, and loads the chosen
 * index. The builders share the helpers at the end. Obj makes named, tagged, optionally parented
 * or inactive objects. Assets makes numbered empty assets. Fill gives each public engine-typed
 * field still empty a new value. Fill is called after the explicit wiring on each component, so it
 * covers only what the builder left unset.
 */
using System;
using System.Linq;
using System.Reflection;
using AirpushSDK;
using Galbenex;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The build's scenes, made in code as the engine would load them: 0 splash, 1 ad scene, 2 to 9
/// levels 1 to 8 (one level built by the same code), 10 the menu. Art is blank: sprites, clips,
/// shaders and materials are empty objects.
/// </summary>
public static class Scenes
{
    public static void Register(bool demo)
    {
        EngineHost.AddScene(0, "splash", Splash);
        // The demo flag is captured in the closure, so the ad scene built on load picks Demo or
        // DemoAdShow.
        EngineHost.AddScene(1, "adscene", () => AdScene(demo));
        // Build index 2 registers as "level1", and index 9 as "level8"; all eight share the Level
        // builder.
        for (int i = 2; i <= 9; i++) EngineHost.AddScene(i, "level" + (i - 1), Level);
        EngineHost.AddScene(10, "menu", Menu);
    }

    /// <summary>Starts the game at a build index; past the splash, the level loader it keeps is made first.</summary>
    public static void Start(int buildIndex, bool demo = false)
    {
        // Reset comes before Register, so the scene registrations and the load start from a
        // cleared host.
        EngineHost.Reset();
        Register(demo);
        // Splash adds LevelController itself, so starting at any other index would otherwise leave
        // no LevelController; it is added here before the load.
        if (buildIndex != 0) Obj("LevelController").AddComponent<LevelController>();
        EngineHost.LoadScene(buildIndex);
    }

    static void Splash()
    {
        Fill(Obj("Splash").AddComponent<SplashManager>());
        Obj("LevelController").AddComponent<LevelController>();
    }

    static void AdScene(bool demo)
    {
        GameObject ads = Obj("Ads");
        ads.AddComponent<Ads>();
        ads.AddComponent<BannerCaller>();
        AdListenerManager listener = Obj("AdListenerManager").AddComponent<AdListenerManager>();
        // The two video players are prefabs from EngineHost.Prefab rather than scene objects, each
        // built by AdPlayer with a VideoPlayback child.
        listener.m_VideoPlayer2D = AdPlayer<Vast2DManager>("VideoPlayer2D");
        listener.m_VideoPlayer360 = AdPlayer<Vast3DManager>("VideoPlayer360");
        listener.m_Overlay = Obj("ProgressBanner");
        listener.m_Overlay.AddComponent<OverlayAdManager>();
        listener.m_MessageHandler = Obj("ErrorMessage").AddComponent<ErrorMessageHandler>();
        // messageText is assigned before Fill, so Fill leaves it alone; its ErrorText child starts
        // inactive.
        listener.m_MessageHandler.messageText = Obj("ErrorText", listener.m_MessageHandler.gameObject, false).AddComponent<Text>();
        listener.m_Loader = Obj("Loader");
        Fill(listener);
        CallAdManager manager = Obj("CallAdManager").AddComponent<CallAdManager>();
        Obj("DemoAdCall").AddComponent<DemoAdCall>().m_adManager = manager;
        SwitchAds switchAds = Obj("SwitchAds").AddComponent<SwitchAds>();
        switchAds.VSAds = Obj("VSAds");
        // Only VSAds starts active; the other two ad groups start inactive.
        switchAds.GVRAds = Obj("GVRAds", null, false);
        switchAds.ImmersvAds = Obj("ImmersvAds", null, false);
        // Both variants receive the same listener, manager and switch references, but only
        // DemoAdShow is also passed through Fill.
        if (demo)
        {
            Demo show = Obj("Demo").AddComponent<Demo>();
            show.m_AdListener = listener; show.manager = manager; show.adSwitchScript = switchAds;
        }
        else
        {
            DemoAdShow show = Obj("DemoAdShow").AddComponent<DemoAdShow>();
            show.m_AdListener = listener; show.manager = manager; show.adSwitchScript = switchAds;
            Fill(show);
        }
    }

    static GameObject AdPlayer<T>(string name) where T : Component
    {
        GameObject prefab = EngineHost.Prefab(name);
        prefab.AddComponent<T>();
        Obj("VideoPlayback", prefab).AddComponent<VideoPlaybackBehaviour>();
        return prefab;
    }

    static void Menu()
    {
        Sound();
        Obj("MainCamera", null, true, "MainCamera").AddComponent<Camera>();
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<GUIEvents>();
        MenuGUIManager menu = canvas.AddComponent<MenuGUIManager>();
        menu.mainPanel = Obj("MainPanel", canvas);
        // LevelMap starts inactive, and the eight level buttons below are its children, so they
        // are hidden with it.
        menu.levelMap = Obj("LevelMap", canvas, false);
        Fill(menu);
        GUIlevelManager levels = canvas.AddComponent<GUIlevelManager>();
        // Buttons Level1 to Level8 each get an Image and a Button, and every button starts not
        // interactable.
        levels.levelButtons = Enumerable.Range(1, 8).Select(i =>
        {
            GameObject button = Obj("Level" + i, menu.levelMap);
            button.AddComponent<Image>();
            button.AddComponent<Button>().interactable = false;
            return button;
        }).ToArray();
        // Sprites named unlocked1 to unlocked8 and current1 to current8, one per level button.
        levels.unlocked = Assets<Sprite>("unlocked", 8);
        levels.current = Assets<Sprite>("current", 8);
        Fill(levels);
        Fill(Obj("PlayerControls").AddComponent<PlayerControlsSwitch>());
        // DemoPlay is made inactive, given a VRInput, and handed to MenuTutorial as demoPlay.
        GameObject demoPlay = Obj("DemoPlay", null, false);
        Fill(demoPlay.AddComponent<VRInput>());
        Obj("MenuTutorial").AddComponent<MenuTutorial>().demoPlay = demoPlay;
        Obj("PingURL").AddComponent<PingURL>();
        Joystick();
    }

    static void Level()
    {
        // GameReferences comes first, so its fields can be set as each part of the level is built.
        GameReferences refs = Obj("GameReferences").AddComponent<GameReferences>();
        refs.gameObject.AddComponent<MissionCompletionHandler>();
        Sound();
        GvrPointerInputModule1 gaze = Obj("VREventSystem").AddComponent<GvrPointerInputModule1>();
        gaze.clickTime = 1.5f;

        // The player: the body tagged Player, its camera, eyes and weapons.
        GameObject body = Obj("FPSPlayer", Obj("Player"), true, "Player");
        FPSPlayer fps = body.AddComponent<FPSPlayer>();
        body.AddComponent<InputControl>();
        CharacterController controller = body.AddComponent<CharacterController>();
        // Center 1 and height 2.2 make the capsule span from -0.1 to 2.1 above the body's origin.
        controller.center = new Vector3(0, 1, 0);
        controller.height = 2.2f;
        GameObject cam = Obj("MainCamera", body, true, "MainCamera");
        // The camera sits 1.6 up, inside the capsule's top at 2.1.
        cam.transform.localPosition = new Vector3(0, 1.6f, 0);
        Camera camera = cam.AddComponent<Camera>();
        CameraKick kick = cam.AddComponent<CameraKick>();
        cam.AddComponent<StereoController>();
        AudioListener listener = cam.AddComponent<AudioListener>();
        Obj("FPSCamera", cam, true, "FPSCamera");
        foreach (string eye in new[] { "LeftEye", "RightEye" })
        {
            GameObject e = Obj(eye, cam);
            e.AddComponent<GvrEye>();
            e.AddComponent<ResetTransform>();
        }
        GameObject weapons = Obj("Weapons", cam, true, "gun");
        PlayerWeapons pw = weapons.AddComponent<PlayerWeapons>();
        // Three parallel arrays indexed by weapon order. Index 3, for example, is Shotgun with 8
        // rounds a clip and damage 40.
        string[] names = { "Hands", "Knife", "Pistol", "Shotgun", "MP5", "AK47", "M4", "Sniper" };
        int[] clips = { 0, 0, 12, 8, 30, 30, 30, 10 };
        float[] damage = { 10, 35, 20, 40, 27, 35, 35, 200 };
        pw.weaponOrder = names.Select((n, i) =>
        {
            // Only Hands, at index 0, starts active.
            WeaponBehavior w = Obj(n, weapons, i == 0).AddComponent<WeaponBehavior>();
            // The player starts without Pistol (2) and Shotgun (3) and holds all the others.
            w.haveWeapon = i != 2 && i != 3;
            w.bulletsPerClip = w.bulletsToReload = w.bulletsLeft = clips[i];
            // The reserve is three clips: MP5's 30 gives 90, and Hands and Knife get 0.
            w.ammo = clips[i] * 3;
            w.damage = damage[i];
            return w.gameObject;
        }).ToArray();
        kick.weaponObj = weapons;
        kick.FPSPlayerComponent = fps;
        refs.fpsPlayer = fps;
        refs.playerWeapons = pw;
        refs.fpsRigidBodyWalker = body.AddComponent<FPSRigidBodyWalker>();
        Obj("PlayerProfile").AddComponent<PlayerProfile>();

        // Dialogs, pause view and shop.
        GameObject coins = Obj("CoinsDialog", null, false);
        GameObject recovery = Obj("HealthRecovery", null, false);
        // HealthSlider sits under Frame, inside the inactive HealthRecovery dialog.
        Obj("HealthSlider", Obj("Frame", recovery)).AddComponent<Slider>();
        GameObject pauseCam = Obj("PauseCamera", null, true, "PauseCamera");
        GameObject pauseDialog = Obj("pauseDialog", pauseCam);
        // The shop is built under pauseDialog, and its buy-coins dialog is the CoinsDialog made
        // above.
        Shop(pauseDialog, coins);
        GameObject joystick = Joystick();
        refs.joystickObj = joystick;
        refs.radarObj = Obj("Radar");
        refs.mapObj = Obj("Map");
        GameObject levelControl = Obj("LevelControl");
        LevelControl lc = levelControl.AddComponent<LevelControl>();
        // The Camera component is added to PauseCamera only here, as it is assigned.
        lc.PauseCamera = pauseCam.AddComponent<Camera>();
        lc.pauseDialog = pauseDialog;
        lc.CoinsDialog = coins;
        lc.HealthRecoveryDialog = recovery;
        lc.joystick = joystick;
        lc.Radar = refs.radarObj;
        lc.Map = refs.mapObj;
        lc.VrEventSystemPrefab = gaze.gameObject;
        lc.delayStatusText = Obj("delayStatusText", levelControl, false).AddComponent<Text>();
        // Fill runs after every LevelControl field above is set, so only the remaining public
        // fields get new values.
        Fill(lc);
        levelControl.AddComponent<VideoAd>();
        Fill(levelControl.AddComponent<GameScores>());
        GameObject hangarCanvas = Obj("HangarCanvas");
        hangarCanvas.AddComponent<Canvas>();
        hangarCanvas.AddComponent<GUIEvents>();
        // The hangar receives PlayerWeapons so its models can map to entries of weaponOrder.
        refs.HangarObj = Hangar(pw);
        GameObject gamePlay = Hud(recovery);
        Obj("HealthOverlay").AddComponent<VRHealthIndicator>();
        Fill(Obj("PlayerControls").AddComponent<PlayerControlsSwitch>());
        Fill(Obj("VRInput").AddComponent<VRInput>());
        Obj("VRUIUpdates").AddComponent<VRUIUpdates>();

        // Intro, level start, briefing and the end of the mission.
        GameObject fade = EngineHost.Prefab("FadeIn");
        fade.AddComponent<LevelLoadFade>();
        // GameStart starts inactive; the cutscene manager holds it as levelStart.
        GameObject levelStart = Obj("GameStart", null, false);
        GameStartManger gameStart = levelStart.AddComponent<GameStartManger>();
        levelStart.AddComponent<Animator>();
        levelStart.AddComponent<AudioSource>();
        gameStart.anim = Obj("AccessControl", levelStart).AddComponent<Animator>();
        // The AccessControl animator starts disabled.
        gameStart.anim.enabled = false;
        gameStart.menu = Obj("StartMenu", levelStart);
        gameStart.gamePlay = gamePlay;
        gameStart.playerCamera = camera;
        CutsceneUIManager cutscene = Obj("CutsceneUI").AddComponent<CutsceneUIManager>();
        // The intro list holds exactly one object, the root built by Intro.
        cutscene.introObjects = new[] { Intro(fade, levelStart) };
        cutscene.levelStart = levelStart;
        Obj("LevelRestartManager").AddComponent<LevelRestartManager>().gameStart = gameStart;
        Briefing();
        GameObject sniperCamera = Obj("SniperCamera", null, true, "SniperCamera");
        sniperCamera.AddComponent<Animator>();
        // The sniper camera exists from the start but its Camera is disabled.
        sniperCamera.AddComponent<Camera>().enabled = false;
        GameObject enemies = Enemies();
        EndScene(camera, listener, refs.radarObj, fade, enemies);

        // Scene effects.
        Fill(Obj("Inventory").AddComponent<Inventory>());
        Obj("Spinner").AddComponent<Spin>().desiredAxis = Spin.DesiredAxis.Y;
        GameObject shine = Obj("Shine");
        // Sparkle1 to Sparkle3 are inactive children, created before ShineEffect is added.
        for (int i = 1; i <= 3; i++) Obj("Sparkle" + i, shine, false);
        shine.AddComponent<ShineEffect>();
        FollowTransformUI follow = Obj("FollowUI").AddComponent<FollowTransformUI>();
        // The follow target is the player's camera built above.
        follow.targetTransform = cam.transform;
        follow.positionCopyVector = new Vector3(1, 0, 1);
    }

    static void Shop(GameObject pauseDialog, GameObject coins)
    {
        GameObject shop = Obj("Shop", pauseDialog);
        ShopProducts products = shop.AddComponent<ShopProducts>();
        ShopLockManager locks = shop.AddComponent<ShopLockManager>();
        // Arguments alternate name and price: six items, starting with "Health pack +3000" at 500,
        // then five upgrades.
        products.items = Products("Health pack +3000", 500, "Health pack +1000", 200, "Health pack +2000", 350,
            "One clip", 100, "Two clips", 180, "20 silencer bullets", 150);
        products.upgrades = Products("Knife +35 damage", 100, "Sniper magazine +10", 150, "MP5 magazine +30", 120,
            "M4 magazine +30", 120, "AK47 magazine +30", 120);
        locks.upgrades = Obj("upgrades", shop);
        // The upgrades list starts shown and the items list starts hidden.
        locks.items = Obj("items", shop, false);
        products.upgradesSnap = Obj("UpgradesList", locks.upgrades).AddComponent<ScrollRectSnap>();
        products.itemsSnap = Obj("ItemsList", locks.items).AddComponent<ScrollRectSnap>();
        // Two sprites, status1 and status2.
        products.statusSprite = Assets<Sprite>("status", 2);
        products.BuyCoinsDialog = coins;
        products.BuyCoinsDialogText = Obj("CoinsText", coins).AddComponent<Text>();
        Fill(products);
        // Price0 to Price4 give five price texts, one per upgrade product.
        locks.upgradesPrice = Enumerable.Range(0, 5).Select(i => Obj("Price" + i, locks.upgrades).AddComponent<Text>()).ToArray();
        locks.BundleObj = Obj("Bundle", shop, false);
        locks.BundleBtn = Obj("BundleButton", shop);
        Fill(locks);
    }

    static GameObject Hangar(PlayerWeapons pw)
    {
        GameObject hangar = Obj("Hangar");
        WeaponSelectionHangar carousel = hangar.AddComponent<WeaponSelectionHangar>();
        HangarWeaponEffect effect = hangar.AddComponent<HangarWeaponEffect>();
        // Five models. Each gets a Renderer with a single material named after the model.
        carousel.weaponObjs = new[] { "KnifeModel", "AK47Model", "M4Model", "MP5Model", "SniperModel" }.Select(n =>
        {
            GameObject model = Obj(n, hangar);
            model.AddComponent<Renderer>().materials = new[] { new Material { name = n } };
            return model;
        }).ToArray();
        // Each model's index into weaponOrder: KnifeModel 1 (Knife), AK47Model 5, M4Model 6,
        // MP5Model 4, SniperModel 7.
        carousel.weaponsIndex = new[] { 1, 5, 6, 4, 7 };
        carousel.weaponSwitchIndex = 1;
        carousel.playerWeapons = pw;
        // Each effect list holds the one model at the matching carousel position.
        effect.KNIFE_mat = new[] { carousel.weaponObjs[0] };
        effect.AK47_mat = new[] { carousel.weaponObjs[1] };
        effect.M4_mat = new[] { carousel.weaponObjs[2] };
        effect.MP5_mat = new[] { carousel.weaponObjs[3] };
        effect.Sniper_mat = new[] { carousel.weaponObjs[4] };
        Fill(effect);
        return hangar;
    }

    static GameObject Hud(GameObject recovery)
    {
        // The HUD starts inactive; GameStartManger receives it as gamePlay.
        GameObject hud = Obj("GamePlay", null, false);
        GUIUpdatePlayMode play = hud.AddComponent<GUIUpdatePlayMode>();
        // gun1 to gun8, one sprite for each of the eight weapons.
        play.Guns = Assets<Sprite>("gun", 8);
        play.UIControls = new[] { Obj("TouchLeft", hud).AddComponent<Image>(), Obj("TouchRight", hud).AddComponent<Image>() };
        GameObject silencer = Obj("btn_Silencer", hud);
        play.btn_Silencer = silencer.AddComponent<Button>();
        silencer.AddComponent<Image>();
        Obj("SilencerCount", silencer).AddComponent<Text>();
        play.btn_Silencer_Normal = Color.white;
        // The disabled colour is a mid grey.
        play.btn_Silencer_Disabled = new Color(0.5f, 0.5f, 0.5f);
        play.countDown = hud.AddComponent<CountDown>();
        play.countDown.minutClock = new Clock();
        play.countDown.secondClock = new Clock();
        Fill(play);
        HealthScript health = hud.AddComponent<HealthScript>();
        // health1 to health5 and armor1 to armor3.
        health.healthImages = Assets<Sprite>("health", 5);
        health.armorImages = Assets<Sprite>("armor", 3);
        health.HealthRecoveryPanel = recovery;
        Fill(health);
        return hud;
    }

    static GameObject Intro(GameObject fade, GameObject levelStart)
    {
        GameObject intro = Obj("Intro");
        StartScenceManager scene = intro.AddComponent<StartScenceManager>();
        // Two AudioSources on the intro root, held as the aSources array.
        scene.aSources = new[] { intro.AddComponent<AudioSource>(), intro.AddComponent<AudioSource>() };
        scene.StartCam = Obj("StartCam", intro);
        scene.audioListener = scene.StartCam.AddComponent<AudioListener>();
        scene.EnvCam = Obj("EnvCam", intro, false);
        scene.ChatCam = Obj("ChatCam", intro, false);
        scene.ChatCam.AddComponent<SmoothFollow>();
        scene.BlastCam = Obj("BlastCam", intro, false);
        // All four cameras get a Camera component; only StartCam starts active.
        foreach (GameObject c in new[] { scene.StartCam, scene.EnvCam, scene.ChatCam, scene.BlastCam }) c.AddComponent<Camera>();
        scene.Heli = Obj("Heli", intro);
        // The helicopter starts 30 up and 50 along z.
        scene.Heli.transform.position = new Vector3(0, 30, 50);
        Rigidbody heliBody = scene.Heli.AddComponent<Rigidbody>();
        // Kinematic and gravity off, so physics does not move it.
        heliBody.isKinematic = true;
        heliBody.useGravity = false;
        scene.Heli.AddComponent<s_Waypoints>();
        scene.TopHelix = Obj("TopHelix", scene.Heli);
        Obj("TopRotorBlur", scene.TopHelix);
        scene.BackHelix = Obj("BackHelix", scene.Heli);
        Obj("BackRotorBlur", scene.BackHelix);
        scene.Soldier = Obj("Soldier", scene.Heli);
        // The soldier in the helicopter has gravity off and its collider disabled.
        scene.Soldier.AddComponent<Rigidbody>().useGravity = false;
        scene.Soldier.AddComponent<CapsuleCollider>().enabled = false;
        scene.Soldier.AddComponent<Animation>();
        scene.TailSmoke = Obj("TailSmoke", scene.Heli, false);
        scene.explosion = Obj("explosion", intro, false);
        scene.FadeIn = fade;
        scene.GameStart = levelStart;
        Fill(scene);
        return intro;
    }

    static void Briefing()
    {
        GameObject hq = Obj("HQ");
        instructionManager instructions = hq.AddComponent<instructionManager>();
        GameObject list = Obj("Instructions", hq);
        instructions.instructions = list.transform;
        // Six inactive children of Instructions, named by id in this order.
        foreach (string id in new[] { "heli_approach", "heli_fired", "find_the_enemy", "clear_the_area", "well_done", "coming_soon" })
            Obj(id, list, false);
        GHQCommunication ghq = Obj("GHQ", hq).AddComponent<GHQCommunication>();
        // The heli list uses one id and the ground list two; these ids match child names above.
        ghq.heli_instructions = Instructions("heli_approach");
        ghq.ground_instructions = Instructions("find_the_enemy", "clear_the_area");
        GameObject radio = Obj("Radio", null, false);
        GameObject frequency = Obj("Frequency", radio);
        frequency.AddComponent<Text>();
        SwitchFrequency counter = frequency.AddComponent<SwitchFrequency>();
        counter.loading = Obj("FrequencySlider", radio).AddComponent<Slider>();
        // The frequency counter is set to run from 90 to 110 at speed 1.
        counter.startValue = 90;
        counter.finalValue = 110;
        counter.speed = 1;
    }

    /// <summary>
    /// A soldier that patrols toward the player's start (z 60 to 45) with two cover points between,
    /// a guard at x 30 facing away with a crate ahead, a sniper tower at x -30 facing away, and a
    /// wall at z 30 across the soldier's line to the player's start.
    /// </summary>
    static GameObject Enemies()
    {
        GameObject enemies = Obj("Enemies");
        // One gun-drop prefab with a Rigidbody is shared by the soldier, the guard and the sniper.
        GameObject gunDrop = EngineHost.Prefab("EnemyGunDrop");
        gunDrop.AddComponent<Rigidbody>();

        // Yaw 180 faces the soldier toward -z, toward the origin.
        GameObject soldier = Enemy("EnemySoldier", enemies, new Vector3(0, 0, 60), 180);
        soldier.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        soldier.AddComponent<EnemyAI>();
        EnemyAttack attack = soldier.AddComponent<EnemyAttack>();
        attack.bulletTracer = Obj("Tracer", soldier).AddComponent<ParticleEmitter>();
        attack.muzzle = Obj("Muzzle", soldier, false);
        soldier.AddComponent<EnemyPatrol>().patrol = true;
        soldier.AddComponent<EnemyCover>();
        soldier.AddComponent<EnemySight>();
        soldier.AddComponent<EnemyHit>();
        ThrowWeapon thrower = soldier.AddComponent<ThrowWeapon>();
        thrower.weapon = gunDrop;
        thrower.disableWeapon = Obj("EnemyGun", soldier);
        thrower.otherObject = Obj("EmptyHands", soldier, false);
        thrower.wireless = Obj("Wireless", soldier, false);
        GameObject marker = Obj("EnemyMarker", soldier);
        marker.AddComponent<SpriteRenderer>();
        marker.AddComponent<IndicatorDistance>();
        GameObject waypoints = Obj("Waypoints", soldier);
        // The patrol runs between z 60 and z 45 on the x 0 line.
        Obj("Waypoint1", waypoints).transform.position = new Vector3(0, 0, 60);
        Obj("Waypoint2", waypoints).transform.position = new Vector3(0, 0, 45);
        EnemiesCoverPointsManager cover = Obj("CoverPoints").AddComponent<EnemiesCoverPointsManager>();
        // Cover points at x 6 and x -6, z 35, between the patrol's end at 45 and the wall at 30.
        // Each CoverPoint is given only its firing transform.
        cover.allPoints = new[] { new Vector3(6, 0, 35), new Vector3(-6, 0, 35) }.Select((p, i) =>
        {
            GameObject point = Obj("CoverPoint" + (i + 1), cover.gameObject);
            point.transform.position = p;
            return new CoverPoint { firingPoint = point.transform };
        }).ToArray();

        // Yaw 90 faces +x, away from the origin; the crate at x 33 stands 3 ahead.
        GameObject guard = Enemy("Guard", enemies, new Vector3(30, 0, 0), 90);
        guard.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        guard.AddComponent<NavMeshAgent>();
        guard.AddComponent<GuardAI>();
        Gun(guard, gunDrop);
        GameObject crate = Obj("Crate", enemies);
        crate.transform.position = new Vector3(33, 0, 0);
        BoxCollider cube = Obj("Cube", crate).AddComponent<BoxCollider>();
        // Centered at 2.25 and 1.5 tall, the box spans heights 1.5 to 3.0 and is 3 long along z.
        cube.center = new Vector3(0, 2.25f, 0);
        cube.size = new Vector3(1, 1.5f, 3);

        GameObject tower = Obj("SniperTower", enemies);
        tower.transform.position = new Vector3(-30, 0, 0);
        tower.transform.rotation = Quaternion.Euler(0, -90, 0);
        // Yaw -90 faces -x, away from the origin. Enemy sets the sniper's world position, which
        // equals the tower's.
        GameObject sniper = Enemy("EnemySniper", tower, new Vector3(-30, 0, 0), -90);
        sniper.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        sniper.AddComponent<SniperAI>();
        Gun(sniper, gunDrop);

        BoxCollider wall = Obj("Wall").AddComponent<BoxCollider>();
        // Centered at 1.5 with height 3, the wall stands from the ground to 3 high, 4 wide and 1
        // deep, across x 0 at z 30.
        wall.transform.position = new Vector3(0, 1.5f, 30);
        wall.size = new Vector3(4, 3, 1);
        GameObject target = Obj("TargetMarker");
        // The target marker sits far out along z, at 400.
        target.transform.position = new Vector3(0, 0, 400);
        target.AddComponent<ParticleRenderer>();
        target.AddComponent<IndicatorDistance>();
        return enemies;
    }

    static GameObject Enemy(string name, GameObject parent, Vector3 position, float yaw)
    {
        // Every enemy is tagged Enemy and gets an Animator, AnimationController and
        // CharacterDamage.
        GameObject enemy = Obj(name, parent, true, "Enemy");
        enemy.transform.position = position;
        enemy.transform.rotation = Quaternion.Euler(0, yaw, 0);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AnimationController>();
        enemy.AddComponent<CharacterDamage>();
        return enemy;
    }

    static void Gun(GameObject enemy, GameObject gunDrop)
    {
        EnemyAttack1 attack = enemy.AddComponent<EnemyAttack1>();
        // Child names take the enemy's name as a prefix, such as "GuardTracer" or
        // "EnemySniperMuzzle", so the guard's and the sniper's stay distinct.
        attack.bulletTracer = Obj(enemy.name + "Tracer", enemy).AddComponent<ParticleEmitter>();
        attack.muzzle = Obj(enemy.name + "Muzzle", enemy, false);
        ThrowWeapon thrower = enemy.AddComponent<ThrowWeapon>();
        thrower.weapon = gunDrop;
        thrower.disableWeapon = Obj(enemy.name + "Gun", enemy);
    }

    static void EndScene(Camera camera, AudioListener listener, GameObject radar, GameObject fade, GameObject enemies)
    {
        GameObject end = Obj("GameEnd", null, false);
        GameEndSceneManager scene = end.AddComponent<GameEndSceneManager>();
        scene.playerCamera = camera;
        scene.sceneCamera = Obj("EndSceneCamera", end, false);
        scene.sceneCamera.AddComponent<Camera>();
        // The end-scene camera starts with its AudioListener, GUILayer and SmoothLookAt disabled
        // and SmoothFollow enabled.
        scene.sceneCamera.AddComponent<AudioListener>().enabled = false;
        scene.sceneCamera.AddComponent<GUILayer>().enabled = false;
        scene.sceneCamera.AddComponent<SmoothFollow>();
        scene.sceneCamera.AddComponent<SmoothLookAt>().enabled = false;
        scene.levelEnd = Obj("LevelEnd", end);
        scene.radar = radar;
        scene.Heli = Obj("EndHeli", end, false);
        // EndHeli is at (20,0,10), and the reach point below at (18,0,10) lies 2 short of it along
        // x.
        scene.Heli.transform.position = new Vector3(20, 0, 10);
        scene.Heli.AddComponent<AudioSource>();
        scene.Heli_Animator = scene.Heli.AddComponent<Animator>();
        scene.runningSoldier = Obj("RunningSoldier", end, false);
        scene.runningSoldier.AddComponent<NavMeshAgent>();
        // The sitting soldier is a child of the inactive EndHeli, so it is hidden with it.
        scene.sittingSoldier = Obj("SittingSoldier", scene.Heli);
        scene.reachPoint = Obj("ReachPoint", end).transform;
        scene.reachPoint.position = new Vector3(18, 0, 10);
        scene.seeFromPoint = Obj("SeeFromPoint", end).transform;
        scene.seeFromPoint.position = new Vector3(0, 5, -10);
        scene.fadeObj = fade;
        scene.enemies = enemies;
        scene.audioListener = listener;
        Fill(scene);
    }

    static void Sound()
    {
        Fill(Obj("PlaySound").AddComponent<PlaySound>());
    }

    static GameObject Joystick()
    {
        GameObject joystick = Obj("Joystick");
        joystick.AddComponent<JoystickControlsNew>().MovementJoystick = joystick.AddComponent<CNAbstractController>();
        Obj("JoystickBase", joystick).AddComponent<SpriteRenderer>();
        Obj("JoystickKnob", joystick).AddComponent<SpriteRenderer>();
        return joystick;
    }

    // ---- helpers ---------------------------------------------------------------------------

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        // With worldPositionStays false, the child keeps an identity local transform and starts at
        // its parent's position. Callers that set transform.position afterwards place it in world
        // space.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Activity is set after parenting; a child made active still stays inactive in the
        // hierarchy under an inactive parent.
        go.SetActive(active);
        return go;
    }

    static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        // Names run from name1 to nameN.
        return Enumerable.Range(1, count).Select(i => new T { name = name + i }).ToArray();
    }

    static Product[] Products(params object[] namesAndPrices)
    {
        // Pairs are read two at a time; an odd trailing element is dropped by the integer
        // division. Convert.ToSingle accepts the int price literals.
        return Enumerable.Range(0, namesAndPrices.Length / 2).Select(i => new Product
        {
            productName = (string)namesAndPrices[2 * i],
            productDescription = (string)namesAndPrices[2 * i],
            productPrice = Convert.ToSingle(namesAndPrices[2 * i + 1])
        }).ToArray();
    }

    static Instruction[] Instructions(params string[] ids)
    {
        return ids.Select(id => new Instruction { instructionID = id }).ToArray();
    }

    /// <summary>
    /// Fills each public field left empty with a blank placeholder named after it:
    /// an inactive child for a GameObject, a child with the engine's component for a component
    /// (Text, Image, AudioSource ...), an empty asset for a sprite, clip or shader.
    /// </summary>
    static T Fill<T>(T component) where T : Component
    {
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            UnityEngine.Object value = f.GetValue(component) as UnityEngine.Object;
            // A field is skipped when it already holds a live object, when its type comes from
            // outside the engine's assembly (the game's own component types), or when the type is
            // not a UnityEngine.Object. Unity's truth test makes a destroyed object count as
            // empty.
            if (value || t.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(t)) continue;
            if (t == typeof(GameObject)) value = Obj(f.Name, component.gameObject, false);
            else if (t == typeof(Transform)) value = Obj(f.Name, component.gameObject).transform;
            else if (typeof(Component).IsAssignableFrom(t)) value = Obj(f.Name, component.gameObject).AddComponent(t);
            else
            {
                // Other engine assets, such as Sprite or AudioClip, are created through their
                // parameterless constructors.
                value = (UnityEngine.Object)Activator.CreateInstance(t);
                value.name = f.Name;
            }
            f.SetValue(component, value);
        }
        return component;
    }
}
