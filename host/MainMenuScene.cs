// The start program's scene "MainMenu", built in code the way the game's scene holds it: one object per role,
// every inspector field the scripts read set, blank placeholder sprites and silent placeholder clips.
using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    /// <summary>
    /// Scene name that Start registers together with Build.
    /// </summary>
    public const string Name = "MainMenu";

    /// <summary>Registers the scene at index 0 (after a world reset), loads it and runs its first frame, which
    /// comes before any input as on a screen.</summary>
    public static void Start()
    {
        World.RegisterScene(Name, Build);
        World.LoadScene(0);
        World.Step();
    }

    /// <summary>
    /// Builds the whole scene in dependency order: templates first, then the canvas and its panels,
    /// the background, the moving rig, and last the managers whose fields take references to all of
    /// those. Each value exists before a field is set to it.
    /// </summary>
    public static void Build()
    {
        // Templates hang under this parent, which is switched off at once, so they sit inactive in
        // the hierarchy. The copies made with Object.Instantiate and parented elsewhere, such as
        // the starting gate and the held puck below, are the ones in play.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var puckPrefab = Puck(prefabs.transform);
        // Two enemy templates that differ only in following speed, 3 and 4.
        var enemyPrefabs = new List<GameObject> { Enemy("Enemy1", prefabs.transform, 3f), Enemy("Enemy2", prefabs.transform, 4f) };
        var gatePrefab = Gate(prefabs.transform);
        // Template for the background spawn area below; its moving speed of 3 equals the rig's
        // forward speed.
        var block = Place(new GameObject("Block"), prefabs.transform, 0, 0);
        block.AddComponent<SpriteRenderer>();
        block.AddComponent<BlockMovingScript>().SpeedMoving = 3f;

        // The canvas is a screen overlay: its world units are screen pixels.
        var canvas = Ui("Canvas", null, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
        // Inactive full-screen rect anchored at (Screen.width, Screen.height) on the canvas; its
        // only use here is as PanelsManager.Etalon.
        var etalon = Ui("Etalon", canvas.transform, Screen.width, Screen.height, Screen.width, Screen.height);
        etalon.SetActive(false);
        // Panel starts shown and focused. EscapeCloseAble is cleared here and on the game panel,
        // while the two lose panels keep the component's default.
        var mainMenu = Panel("MainMenuPanel", canvas, PanelMovingParams.AnimationShowingType.Moving, true);
        mainMenu.GetComponent<PanelMovingParams>().EscapeCloseAble = false;
        var label = Ui("PlayLabel", mainMenu.transform, 0, 200, 400, 100);
        // The Text is added before MultyLanguageText, so the label already carries a Text when the
        // second component arrives; the two strings are its per-language values.
        label.AddComponent<Text>();
        var labelText = label.AddComponent<MultyLanguageText>();
        labelText.EnglishLanguage = "Play";
        labelText.RussianLanguage = "Играть";
        // Title rect has zero size; its two blank sprites share a height of 120 and differ in
        // width, 400 against 520.
        var title = Ui("Title", mainMenu.transform, 0, 600, 0, 0).AddComponent<MultyLanguageImage>();
        title.EnglishLanguage = Blank(400, 120);
        title.RussianLanguage = Blank(520, 120);
        var character = Ui("CharacterButton", mainMenu.transform, 0, -200, 100, 100);
        // A 4 x 4 sprite whose left two columns are opaque and right two transparent, so a hit
        // test on this button by pixel alpha can land on either kind.
        character.AddComponent<Image>().sprite = HalfOpaque(4, 4);
        character.AddComponent<CustomRaycast>();
        var line = Ui("Line", mainMenu.transform, 0, -500, 0, 0).AddComponent<UILineRenderer>();
        // Three points forming a peak: from x -300 up to (0, 100) and back down to x 300.
        line.anchoredPositions = new[] { new Vector3(-300, 0, 0), new Vector3(0, 100, 0), new Vector3(300, 0, 0) };

        // Also shown and focused at start, beside the main menu, so Show lists both panels from
        // the first frame.
        var gameMenu = Panel("GameMenuPanel", canvas, PanelMovingParams.AnimationShowingType.Display, true);
        gameMenu.GetComponent<PanelMovingParams>().EscapeCloseAble = false;
        var score = Label("Score", gameMenu, "0");
        // Score starts at "0" while the timer starts empty.
        var timer = Label("Timer", gameMenu, string.Empty);
        // Filled image that the player controller receives as ImageProgressBar.
        var progress = Ui("ProgressBar", gameMenu.transform, 0, 800, 600, 40).AddComponent<Image>();
        progress.type = Image.Type.Filled;
        // Both lose panels start inactive and unfocused; their score labels start at "0".
        var loseOnce = Panel("LoseOncePanel", canvas, PanelMovingParams.AnimationShowingType.Manifestation, false);
        var loseOnceScore = Label("ScoreLoseOnce", loseOnce, "0");
        var loseFinish = Panel("LoseFinishPanel", canvas, PanelMovingParams.AnimationShowingType.Display, false);
        var loseFinishScore = Label("ScoreLoseFinish", loseFinish, "0");
        var scoreBest = Label("ScoreBestResult", loseFinish, "0");
        var best = Label("BestResult", loseFinish, "0");
        var record = Ui("RecordImage", loseFinish.transform, 0, 300, 200, 200).AddComponent<Image>();

        var background = new GameObject("Background");
        var backgroundAnimation = background.AddComponent<Animation>();
        // The curve holds z at 0 from time 0 to 1, so playing the clip lasts one second without
        // moving the background: its length is the last key time, 1, and each frame applies z = 0.
        backgroundAnimation.clip = new AnimationClip { name = "BackgroundLoop" };
        backgroundAnimation.clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, 0, 1, 0));
        // Registered under its own name as well, so both Play() and Play("BackgroundLoop") find
        // the clip.
        backgroundAnimation.AddClip(backgroundAnimation.clip, backgroundAnimation.clip.name);
        new GameObject("Plane") { tag = "Plane" }.AddComponent<SpriteRenderer>();
        var death = new GameObject("DeathOverlay").AddComponent<SpriteRenderer>();
        // White with alpha 0, fully transparent until something changes the colour.
        death.color = new Color(1, 1, 1, 0);
        var gates = new GameObject("Gates");
        // One gate copy at y 20 exists before any spawning; Gates is not under the rig, so goals
        // don't travel with it.
        Place(Object.Instantiate(gatePrefab), gates.transform, 0, 20);

        // The rig moves forward and carries the camera, the skater and the spawners; goals stay behind in Gates.
        var rig = new GameObject("Rig");
        var forward = rig.AddComponent<CameraMovingForwardScript>();
        forward.Background = background;
        forward.SpeedMoving = 3f;
        // Tagged MainCamera so Camera.main finds it. With the rig at its origin the camera sits at
        // y 4 with size 9, so the view spans 18 units of height, from y -5 at the bottom edge to
        // 13 at the top.
        var camera = Place(new GameObject("Main Camera") { tag = "MainCamera" }, rig.transform, 0, 4, -10);
        camera.AddComponent<Camera>().orthographicSize = 9;
        camera.AddComponent<CameraMovingToPlayer>();
        // Tag Player is how Show finds the controller. At y -4 the skater stands one unit above
        // the bottom edge of the starting view.
        var player = Place(new GameObject("Player") { tag = "Player" }, rig.transform, 0, -4);
        player.AddComponent<AudioSource>().clip = Silent("Hit", 0.3f);
        var playerController = player.AddComponent<PlayerController>();
        playerController.HockeyPuckPrefab = puckPrefab;
        // A puck copy held 0.8 above the player, at y -3.2 in the world while the rig is at its
        // origin. A non-null HockeyPuckCurrent is what Show reports as holding the puck.
        playerController.HockeyPuckCurrent = Place(Object.Instantiate(puckPrefab), player.transform, 0, 0.8f);
        playerController.VelocityForHockeyPuck = new Vector2(0, 40);
        playerController.ImageProgressBar = progress;
        // Gate spawner rides 12 units ahead of the rig's origin, near the top of the starting
        // view, but its gates are parented to Gates.
        var gateSpawner = Place(new GameObject("GateSpawner"), rig.transform, 0, 12).AddComponent<GateSpawnController>();
        gateSpawner.GatePrefab = gatePrefab;
        gateSpawner.ParentForGates = gates;
        var enemyArea = Place(new GameObject("EnemyArea"), rig.transform, 0, 0);
        // Enemy spawner also 12 units ahead, inside EnemyArea; it gets both enemy templates.
        Place(new GameObject("EnemySpawner"), enemyArea.transform, 0, 12).AddComponent<EnemySpawnController>().EnemyPrefabs = enemyPrefabs;
        // At y -14 and z 1, below the starting view; its three background sprites are blank 1 x 1
        // placeholders.
        var spawnArea = Place(new GameObject("BackgroundSpawnArea"), rig.transform, 0, -14, 1).AddComponent<BackgroundSpawnArea>();
        spawnArea.PrefabForSpawn = block;
        spawnArea.SpritesForBack = new List<Sprite> { Blank(1, 1), Blank(1, 1), Blank(1, 1) };
        // At y -16, 11 units below the starting view's bottom edge: a 40 x 2 box whose body is
        // frozen in position and rotation, since FreezeAll is 7, all three flags set.
        var clear = Place(new GameObject("ClearArea"), rig.transform, 0, -16);
        clear.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
        clear.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        clear.AddComponent<ClearArea>();

        // The game manager receives the death overlay, two organ clips, every score and timer
        // label, the record image, the three game panels and the background animation.
        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.SpriteRendererForDeath = death;
        gameManager.AudioSourcesOrgan = new List<AudioClip> { Silent("Organ1", 1f), Silent("Organ2", 1f) };
        gameManager.TextViewScore = score;
        gameManager.TextViewScoreLoseOnce = loseOnceScore;
        gameManager.TextViewScoreLoseFinish = loseFinishScore;
        gameManager.TextViewScoreBestResult = scoreBest;
        gameManager.TextViewBestResult = best;
        gameManager.RecordImage = record;
        gameManager.GameMenuPanel = gameMenu;
        gameManager.LoseOncePanel = loseOnce;
        gameManager.LoseFinishPanel = loseFinish;
        gameManager.TextViewTimer = timer;
        gameManager.BackgroundAnimation = backgroundAnimation;
        // The menu manager gets no fields; the panels manager gets only Etalon.
        new GameObject("MenuManager").AddComponent<MenuManager>();
        new GameObject("PanelsManager").AddComponent<PanelsManager>().Etalon = etalon;
        var noisly = new GameObject("NoislyController").AddComponent<NoislyController>();
        noisly.audioClips = new List<NoislyController.AudioClips>();
        // Five sound groups, each holding a single 0.2-second silent clip that bears the group's
        // name.
        foreach (var group in new[] { "Click", "Start", "Stop", "Slap", "Win" })
            noisly.audioClips.Add(new NoislyController.AudioClips { name = group, audioClips = new List<AudioClip> { Silent(group, 0.2f) } });
        // Two music clips of 120 and 90 seconds; an AudioSource reports playing until that many
        // seconds of Time.time have passed since Play.
        new GameObject("MusicController").AddComponent<MusicController>().musicClips = new List<MusicController.MusicClips>
        {
            new MusicController.MusicClips { Name = "MainMusic", AudioClip = Silent("MainMusic", 120f) },
            new MusicController.MusicClips { Name = "GameMusic", AudioClip = Silent("GameMusic", 90f) }
        };
        // A 64 x 64 texture serves as the sharing image.
        new GameObject("SocialController").AddComponent<SocialController>().Texture2DForSharing = new Texture2D(64, 64);
        new GameObject("GooglePlayGamesServicesManager").AddComponent<GooglePlayGamesServicesManager>();
    }

    /// <summary>
    /// Puck template. Tag HockeyPuck is what Show counts, and its collider radius is 0.25, half the
    /// circle collider's default of 0.5.
    /// </summary>
    static GameObject Puck(Transform parent)
    {
        var puck = Place(new GameObject("HockeyPuck") { tag = "HockeyPuck" }, parent, 0, 0);
        puck.AddComponent<SpriteRenderer>();
        puck.AddComponent<CircleCollider2D>().radius = 0.25f;
        puck.AddComponent<Rigidbody2D>();
        return puck;
    }

    /// <summary>
    /// Enemy template with the default collider radius of 0.5; the speed goes to
    /// EnemyMovingScript.FollowingSpeed.
    /// </summary>
    static GameObject Enemy(string name, Transform parent, float speed)
    {
        var enemy = Place(new GameObject(name) { tag = "Enemy" }, parent, 0, 0);
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<CircleCollider2D>();
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<EnemyMovingScript>().FollowingSpeed = speed;
        return enemy;
    }

    /// <summary>
    /// Gate template: a 3 x 1 box, a 0.5-second goal clip and one particle emitter child handed to
    /// the puck detector. It also holds six named sprite children with two sprite sets and two
    /// logos for RandomGatesGeneration, whose Gate field points back at the gate itself.
    /// </summary>
    static GameObject Gate(Transform parent)
    {
        var gate = Place(new GameObject("Gate") { tag = "Gate" }, parent, 0, 0);
        gate.AddComponent<SpriteRenderer>();
        gate.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
        gate.AddComponent<AudioSource>().clip = Silent("Goal", 0.5f);
        var emitter = Place(new GameObject("Particles"), gate.transform, 0, 0).AddComponent<EllipsoidParticleEmitter>();
        gate.AddComponent<GatePuckDetector>().EllipsoidParticleEmittersGoal = new List<EllipsoidParticleEmitter> { emitter };
        var looks = gate.AddComponent<RandomGatesGeneration>();
        looks.Gate = gate;
        looks.FirstCircle = Part("FirstCircle", gate);
        looks.GateBackground = Part("GateBackground", gate);
        looks.MiddleCircle = Part("MiddleCircle", gate);
        looks.SecondCircle = Part("SecondCircle", gate);
        looks.MiddleMiniCircle = Part("MiddleMiniCircle", gate);
        looks.Logo = Part("Logo", gate);
        looks.CustomListOfSprites = new List<RandomGatesGeneration.CustomList>();
        for (int i = 0; i < 2; i++)
            looks.CustomListOfSprites.Add(new RandomGatesGeneration.CustomList
            {
                Gate = Blank(1, 1), FirstCircle = Blank(1, 1), GateBackground = Blank(1, 1),
                MiddleCircle = Blank(1, 1), SecondCircle = Blank(1, 1), MiddleMiniCircle = Blank(1, 1)
            });
        looks.Logos = new List<Sprite> { Blank(1, 1), Blank(1, 1) };
        return gate;
    }

    /// <summary>
    /// Child at the gate's origin with an empty SpriteRenderer.
    /// </summary>
    static GameObject Part(string name, GameObject gate)
    {
        var part = Place(new GameObject(name), gate.transform, 0, 0);
        part.AddComponent<SpriteRenderer>();
        return part;
    }

    /// <summary>
    /// Every panel is a full-screen rect at the canvas origin that shows from the right and closes
    /// to the left. The shown flag sets both OnFocus and the active state, so the two start in
    /// step.
    /// </summary>
    static GameObject Panel(string name, GameObject canvas, PanelMovingParams.AnimationShowingType type, bool shown)
    {
        var panel = Ui(name, canvas.transform, 0, 0, Screen.width, Screen.height);
        var moving = panel.AddComponent<PanelMovingParams>();
        moving.AnimationType = type;
        moving.OnFocus = shown;
        moving.SideShow = CONSTANTS.SIDE.RIGHT;
        moving.SideClose = CONSTANTS.SIDE.LEFT;
        panel.SetActive(shown);
        return panel;
    }

    /// <summary>
    /// Labels are 400 x 100 at their panel's origin, so labels on one panel overlap.
    /// </summary>
    static Text Label(string name, GameObject panel, string text)
    {
        var label = Ui(name, panel.transform, 0, 0, 400, 100).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A null parent leaves the object at the root, as for the canvas. Position and size are set
    /// after parenting, so they apply relative to the new parent.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float x, float y, float width, float height)
    {
        var go = new GameObject(name);
        var rect = go.AddComponent<RectTransform>();
        if (parent != null) rect.SetParent(parent);
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Parent is set before localPosition so the given coordinates end up exact relative to the
    /// parent, whatever the object's earlier position; z defaults to 0.
    /// </summary>
    static GameObject Place(GameObject go, Transform parent, float x, float y, float z = 0)
    {
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Every pixel keeps Color's default, all zeros, so the sprite is fully transparent; the pivot
    /// is the centre.
    /// </summary>
    static Sprite Blank(int width, int height) =>
        Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));

    /// <summary>A placeholder whose left half is opaque and right half transparent, for pixel-exact hits.</summary>
    static Sprite HalfOpaque(int width, int height)
    {
        var texture = new Texture2D(width, height);
        // Integer halving: width 4 paints columns 0 and 1, and width 5 also paints only 0 and 1,
        // leaving the middle column transparent with the rest.
        for (int x = 0; x < width / 2; x++)
            for (int y = 0; y < height; y++) texture.SetPixel(x, y, Color.white);
        return Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Mono at 44100 Hz. Samples are truncated, so 0.3 seconds gives 13230 samples and a length of
    /// 13230 / 44100 = 0.3 seconds.
    /// </summary>
    static AudioClip Silent(string name, float seconds) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
}
