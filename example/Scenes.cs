/*
 * Builds each scene's objects in code and registers each builder with Engine under the name the
 * scene is loaded by; the builder runs when its scene loads. make and add create objects under an
 * optional parent, and make can also create them inactive. The builders then wire the scripts'
 * public fields to those objects. MainMenu holds the settings, ads and menu scripts, and Loading
 * holds a manager with a hidden screen. LevelSelection holds panels and toggles, and GamePlay
 * holds the controllers, UI, vehicles, levels and level 0's obstacles.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using CustomAdsPackage;

/// <summary>
/// The four scenes, built as the scene files would hold them: the project's own scripts with
/// their inspector fields set. Art is left out; a material is a blank placeholder.
/// </summary>
public static class Scenes
{
    public static void register()
    {
        Engine.RegisterScene("MainMenu", mainMenu);
        Engine.RegisterScene("Loading", loading);
        Engine.RegisterScene("LevelSelection", levelSelection);
        Engine.RegisterScene("GamePlay", gamePlay);
    }

    /// <summary>
    /// SetActive runs after parenting. Scripts that add attaches later therefore wake at once only
    /// when the object is active in hierarchy, and those under an inactive object such as
    /// LoadingScreen wait until it is activated.
    /// </summary>
    static GameObject make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        if (parent)
            made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Returning the component lets callers set its inspector fields within the same expression.
    /// </summary>
    static T add<T>(string name, GameObject parent = null) where T : Component
    {
        return make(name, parent).AddComponent<T>();
    }

    static void mainMenu()
    {
        // Each script's Awake runs as it is added, in this order; Start waits for the next frame.
        add<GameSettings>("GameSettings");
        add<AdsHandler>("AdsHandler");
        add<MainMenuButtonHandler>("MainMenu");
    }

    static void loading()
    {
        LoadingManager manager = add<LoadingManager>("Loading");
        // The screen starts inactive, so the slider and text under it stay hidden and unawake
        // until something activates it.
        manager.loadingScreen = make("LoadingScreen", null, false);
        manager.slider = add<Slider>("Slider", manager.loadingScreen);
        manager.loadingText = add<Text>("LoadingText", manager.loadingScreen);
    }

    static void levelSelection()
    {
        SelectionScreensManager screens = add<SelectionScreensManager>("SelectionScreens");
        screens.levelSelectionPanel = make("LevelPanel");
        screens.carSelectionPanel = make("CarPanel");
        screens.gameModePanel = make("ModePanel");
        screens.noticeScreen = make("NoticeScreen", null, false);
        // Only Car0 starts switched on; the other two car toggles start off.
        screens.carButtonsArray = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            Toggle car = add<Toggle>("Car" + i, screens.carSelectionPanel);
            car.isOn = i == 0;
            screens.carButtonsArray[i] = car.gameObject;
        }

        LevelManager levels = add<LevelManager>("LevelManager");
        levels.levelsParent = make("Levels", screens.levelSelectionPanel);
        // Each level toggle gets four children named after its index, for example Level1Number,
        // Level1Stars, Level1Frame and Level1Lock, in that child order.
        for (int i = 0; i < 3; i++)
        {
            GameObject level = add<Toggle>("Level" + i, levels.levelsParent).gameObject;
            make("Level" + i + "Number", level);
            make("Level" + i + "Stars", level);
            make("Level" + i + "Frame", level);
            make("Level" + i + "Lock", level);
        }
    }

    static void gamePlay()
    {
        add<AdsHandler>("AdsHandler");
        GameController game = add<GameController>("GameController");
        add<Timer>("Timer");
        add<DamageManager>("DamageManager");
        // The air controls help image starts hidden.
        add<HelpManager>("HelpManager").AirControlsHelpImage = make("AirHelpImage", null, false);

        GameObject canvas = make("Canvas");
        // The complete, fail and pause screens start hidden, so on load only the objective screen
        // shows.
        game.gameCompleteScreen = make("CompleteScreen", canvas, false);
        game.gameFailedScreen = make("FailScreen", canvas, false);
        game.objectiveScreen = make("ObjectiveScreen", canvas);
        game.pauseScreen = make("PauseScreen", canvas, false);
        // The pause button handler and the controller share one pause screen object.
        add<GamePlayButtonHandler>("Buttons", canvas).pauseScreen = game.pauseScreen;
        game.starCountText = add<Text>("StarCountText", game.gameCompleteScreen);
        game.starsArray = new GameObject[3];
        for (int i = 0; i < 3; i++)
            game.starsArray[i] = make("Star" + (i + 1), game.gameCompleteScreen, false);
        game.damageText = add<Text>("DamageText", canvas);
        game.coinsText = add<Text>("CoinsText", canvas);
        game.coinsAfterLevelCompletion = 100;

        // Vehicle 0 allows two hits, the others have no hit limit.
        game.vehicleArray = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject vehicle = make("Vehicle" + i);
            // Each vehicle is tagged Player and gets a body, a box collider and its own hits text,
            // for example HitsPanel2 holding HitsText2.
            vehicle.tag = "Player";
            vehicle.AddComponent<Rigidbody>();
            vehicle.AddComponent<BoxCollider>();
            ParkingCollisionHandler parking = vehicle.AddComponent<ParkingCollisionHandler>();
            parking.collisionText = add<Text>("HitsText" + i, make("HitsPanel" + i, canvas));
            parking.totalNumberOfCollisions = i == 0 ? 2 : 0;
            game.vehicleArray[i] = vehicle;
        }

        // Level 2 forces vehicle 1.
        game.levelInfo = new LevelInfo[3];
        // Spawns are 100 units apart on x and each is turned 90 degrees further. Level 1 spawns at
        // (100, 1, 0) facing y 90, and level times drop by 15 s each, giving 60, 45 and 30.
        for (int i = 0; i < 3; i++)
        {
            GameObject level = make("Level" + i);
            Transform spawn = make("Spawn" + i, level).transform;
            spawn.position = new Vector3(i * 100f, 1f, 0f);
            spawn.eulerAngles = new Vector3(0f, i * 90f, 0f);
            // Each level gets one hidden object in objectsToEnable and one active object in
            // objectsToDisable.
            game.levelInfo[i] = new LevelInfo {
                isDifferentVehiclesInLevels = i == 2,
                currentLevelPlayerVehicle = VEHICLES_ENUM.VEHICLE_1,
                vehiclePosition = spawn,
                levelTime = 60f - i * 15f,
                parentLevelObject = level,
                objectsToEnable = new[] { make("Enable" + i, null, false) },
                objectsToDisable = new[] { make("Disable" + i) }
            };
        }
        // Only level 0 gets obstacles.
        obstacles(game.levelInfo[0].parentLevelObject);
    }

    /// <summary>
    /// Places one of each obstacle script under the level object, together with the components and
    /// objects its fields point to.
    /// </summary>
    static void obstacles(GameObject level)
    {
        add<HitReaction>("HitBlock", level).gameObject.AddComponent<BoxCollider>();
        add<RoadCrawlerReaction>("RoadCrawler", level).gameObject.AddComponent<BoxCollider>();
        add<RotationHandler>("Rotator", level);
        add<SpringHandler>("Spring", level).minScale = 0.5f;
        // The hurdle is only a tagged object, with no script.
        make("Hurdle", level).tag = "Hurdle";

        ThrowSimulation thrower = add<ThrowSimulation>("Thrower", level);
        thrower.gameObject.AddComponent<BoxCollider>();
        // The projectile starts 2 units up at the origin, and its target lies 10 units along x.
        thrower.Target = make("ThrowTarget", level).transform;
        thrower.Target.position = new Vector3(10f, 0f, 0f);
        thrower.Projectile = make("Projectile", level).transform;
        thrower.Projectile.position = new Vector3(0f, 2f, 0f);

        GameObject bridge = add<JointsManager>("Bridge", level).gameObject;
        bridge.AddComponent<HingeJoint>();
        bridge.AddComponent<FixedJoint>();

        GameObject crate = add<MeshBreaker>("Crate", level).gameObject;
        crate.AddComponent<BoxCollider>();
        // The material is a blank object; setting it gives the renderer's material list one entry.
        crate.AddComponent<MeshRenderer>().material = new Material();
        Mesh mesh = new Mesh();
        // These are the four corners of a unit square in the z = 0 plane. Triangles 0,1,2 and
        // 2,1,3 split it into two halves, and normals and UVs are zeroed, one per vertex.
        mesh.vertices = new[] { new Vector3(0f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(1f, 0f, 0f), new Vector3(1f, 1f, 0f) };
        mesh.normals = new Vector3[4];
        mesh.uv = new Vector2[4];
        mesh.triangles = new[] { 0, 1, 2, 2, 1, 3 };
        crate.AddComponent<MeshFilter>().mesh = mesh;

        NavMeshMove walker = add<NavMeshMove>("Walker", level);
        walker.gameObject.AddComponent<NavMeshAgent>();
        // The walker's goal sits at (5, 0, 5) on the same level.
        walker.goal = make("WalkerGoal", level).transform;
        walker.goal.position = new Vector3(5f, 0f, 5f);

        StoryHandler story = add<StoryHandler>("Story", level);
        // Both animators live on their own child objects of the level, and the triggers they
        // record appear in show's output.
        story.RonnyAnimator = add<Animator>("Ronny", level);
        story.ClarkAnimator = add<Animator>("Clark", level);
    }
}
