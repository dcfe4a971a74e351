// The host's part: builds each scene's objects as the editor's scenes hold them, their fields wired as the inspector would,
// and runs the frames of the engine's player loop.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    const float FrameTime = 0.1f;

    /// <summary>
    /// The handler is attached when Scenes is first used, so Build runs for every scene loaded
    /// after that, whether the test or a game script loads it; a scene loaded earlier would get no
    /// objects.
    /// </summary>
    static Scenes() => SceneManager.sceneLoaded += Build;

    public static void Load(string name) => SceneManager.LoadScene(name);

    public static void Play(float seconds)
    {
        // The frame count is rounded rather than truncated, so a float quotient just under a whole
        // number still counts. For example, 34.5 seconds plays 345 frames of 0.1 s, and 0.1
        // seconds plays exactly one.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            PlayerLoop.Frame(FrameTime);
    }

    // The host moves a rig, physics not being simulated: its body and its hands.
    public static void Place(GameObject player, float x, float y)
    {
        player.transform.position = new Vector3(x, y, 0);
        // A child's position does not follow its parent here, so the Hands object is moved
        // separately. It has to sit at the body for wall contacts to be checked where the rig
        // stands.
        player.GetComponent<Move>().horizontalCollider.transform.position = player.transform.position;
    }

    /// <summary>
    /// Any name other than the four menu scenes is built as a level, so a mistyped scene name still
    /// gets a full level with a pickup that has no script.
    /// </summary>
    static void Build(Scene scene)
    {
        switch (scene.name)
        {
            case "MainMenu": MainMenu(); break;
            // These scenes get only their script, with no fields wired.
            case "Intro": new GameObject("Intro").AddComponent<Intro>(); break;
            case "Credits": new GameObject("Credits").AddComponent<Credits>(); break;
            case "Level_selector": LevelSelector(); break;
            default: Level(scene.name); break;
        }
    }

    static void MainMenu()
    {
        var menu = new GameObject("Menu");
        menu.AddComponent<StartMenu>();
        var panels = menu.AddComponent<Menu>();
        panels.main = new GameObject("MainPanel");
        // The settings panel starts inactive, so its script is outside the player loop until the
        // menu activates it.
        panels.settings = Settings("SettingsPanel");
    }

    /// <summary>
    /// Used both by the main menu and by the pause menu. Each call makes a fresh AudioMixer, so
    /// mixer values never carry over from one load to the next.
    /// </summary>
    static GameObject Settings(string name)
    {
        var panel = new GameObject(name);
        var settings = panel.AddComponent<SettingsMenu>();
        settings.audioMixer = new AudioMixer();
        settings.musicSlider = Child<Slider>(panel, "MusicSlider");
        settings.sfxSlider = Child<Slider>(panel, "SfxSlider");
        panel.SetActive(false);
        return panel;
    }

    static void LevelSelector()
    {
        var selector = new GameObject("LevelSelector");
        var levels = selector.AddComponent<LoadLevelsData>();
        // Each button's object is named after the level scene it stands for.
        levels.level1 = Button("LEVEL_ARMS");
        levels.level2 = Button("LEVEL_HEAD");
        levels.level3 = Button("LEVEL_DOUBLE_JUMP");
        levels.level4 = Button("LEVEL_ARMOR");
        // ChangeLevel stays disabled, so the loop calls neither its Start nor its Update. Its
        // button methods are still called directly, as a click would.
        selector.AddComponent<ChangeLevel>().enabled = false;
    }

    /// <summary>
    /// The Image goes on the same object as the Button, so a script holding the Button can reach
    /// the image's color.
    /// </summary>
    static Button Button(string name)
    {
        var button = new GameObject(name);
        button.AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    static void Level(string name)
    {
        Box("Ground", 0, -1, 100, 1);
        // LoadData comes first, so that its Start chooses the rig before the other scripts look for the player.
        if (name != "TUTO_LEGS")
            new GameObject("LoadData").AddComponent<LoadData>();
        // Every level builds two rigs: one without arms, plus one without legs in the tutorial or
        // one with arms elsewhere.
        var withoutArms = Rig("Player_without_arms");
        var other = Rig(name == "TUTO_LEGS" ? "Player_without_legs" : "Player_w_arms");
        // The pickup box at x = 3 overlaps a rig placed at (3, 0), since 0 ≤ (1 + 1) / 2.
        // LEVEL_ARMOR has no pickup, which is why the switch has no case for it.
        var pickup = name == "LEVEL_ARMOR" ? null : Box("Pickup", 3, 0.5f, 1, 1);
        switch (name)
        {
            case "TUTO_LEGS":
                var legs = pickup.AddComponent<Legs>();
                legs.player = other;
                legs.player_w_legs = withoutArms;
                legs.legsCollider = pickup.GetComponent<BoxCollider2D>();
                legs.legs = pickup;
                // The rig with legs starts inactive in the tutorial, so Find and the Player tag
                // search skip it until it is activated.
                withoutArms.SetActive(false);
                break;
            case "LEVEL_ARMS":
                var arms = pickup.AddComponent<Arms>();
                arms.player = withoutArms;
                arms.player_w_arms = other;
                arms.armsCollider = pickup.GetComponent<BoxCollider2D>();
                arms.arms = pickup;
                break;
            case "LEVEL_HEAD":
                var head = pickup.AddComponent<Head>();
                head.headCollider = pickup.GetComponent<BoxCollider2D>();
                head.head = pickup;
                break;
            case "LEVEL_DOUBLE_JUMP":
                var jetPack = pickup.AddComponent<JetPack>();
                jetPack.jetPackCollider = pickup.GetComponent<BoxCollider2D>();
                jetPack.jetPack = pickup;
                break;
        }
        // The wall spans x from -5.5 to -4.5. A rig at x = -3.7 reaches it only with its hands:
        // they are 1.6 wide, giving a distance of 1.3 against half-widths of 1.3. The body is 1
        // wide, giving half-widths of 1, so it stays clear.
        Box("Wall", -5, 2, 1, 5);
        // The platform at (10, 2), 0.5 high, touches a rig at (10, 2.5): the vertical gap of 0.5
        // is at most (1 + 0.5) / 2.
        var platform = Box("MovingPlatform", 10, 2, 3, 0.5f);
        var moving = platform.AddComponent<MovingPlatform>();
        moving.platform = platform;
        moving.platformCollider = platform.GetComponent<BoxCollider2D>();
        moving.horizontalDistance = 3;
        moving.verticalDistance = 1;
        // SaveData and ChangeLevel share the end cube's collider, so both react to the same
        // contact.
        var end = Box("End", 20, 0, 1, 1);
        var save = end.AddComponent<SaveData>();
        save.cubeCollider = end.GetComponent<BoxCollider2D>();
        save.levelEnd = end;
        var change = end.AddComponent<ChangeLevel>();
        change.cubeCollider = save.cubeCollider;
        change.tada = end.AddComponent<AudioSource>();
        // The clip lasts 3 seconds of game time. That sets how long the sound counts as playing
        // after the end is reached.
        change.tada.clip = new AudioClip { length = 3 };
        // It starts disabled, so it stays out of the player loop until something enables it.
        change.enabled = false;
        var pause = new GameObject("Pause").AddComponent<TimePause>();
        pause.pauseMenuUI = new GameObject("PausePanel");
        pause.pauseMenuUI.SetActive(false);
        // Both pause panels start inactive, so neither shows and neither script runs until opened.
        pause.settings = Settings("PauseSettings");
    }

    // A player rig: body, hands wider than the body that meet walls, head and jetpack sprites, its camera and the view without a head.
    static GameObject Rig(string name)
    {
        // The tag is what FindGameObjectsWithTag("Player") matches.
        var rig = new GameObject(name) { tag = "Player" };
        rig.AddComponent<SpriteRenderer>();
        rig.AddComponent<Rigidbody2D>();
        rig.AddComponent<BoxCollider2D>();
        var move = rig.AddComponent<Move>();
        move.animator = rig.AddComponent<Animator>();
        move.headSprite = Child<SpriteRenderer>(rig, "Head");
        move.jetPackSprite = Child<SpriteRenderer>(rig, "JetPack");
        move.horizontalCollider = Child<BoxCollider2D>(rig, "Hands");
        // Wider than the body's 1 and lower than its height, so sideways contact with a wall is
        // felt by the hands before the body.
        move.horizontalCollider.size = new Vector2(1.6f, 0.4f);
        Child<Camera>(rig, "Camera");
        Child<Canvas>(rig, "Canvas");
        return rig;
    }

    static GameObject Box(string name, float x, float y, float width, float height)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }

    static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        var child = new GameObject(name);
        // Only the parent link is set; the child keeps position (0, 0, 0).
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }
}
