/*
 * Drives the game's scripts through the host in example/Scenes.cs. Each test loads a scene, plays
 * frames of 0.1 s, feeds keys and axes through Input, and moves rigs by hand, since nothing falls
 * or collides on its own. Buttons are "clicked" by calling the scripts' public methods directly.
 * The results are checked through the active scene's name, PlayerPrefs, and the state of
 * components found by object name. The constructor resets the static engine state that every test
 * shares.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state (scene, PlayerPrefs, time) is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// The saved body-part keys, which a level reads at start and writes again at its end.
    /// </summary>
    static readonly string[] Parts = { "jetPack", "arms", "head", "armor" };
    /// <summary>
    /// All the keys that a new game is expected to zero: level completions and parts alike.
    /// </summary>
    static readonly string[] Progress = { "LEVEL_ARMS", "LEVEL_ARMOR", "TUTO_LEGS", "arms", "head", "jetPack", "armor" };

    /// <summary>
    /// xUnit builds a new instance for each test, so this resets preferences, time scale, pause
    /// flag, axes and the Space key before every test.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        TimePause.GameIsPaused = false;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.SetKey(KeyCode.Space, false);
    }

    static string Active => SceneManager.GetActiveScene().name;

    /// <summary>
    /// GameObject.Find skips inactive objects and returns null, so this throws when the named
    /// object is missing or hidden.
    /// </summary>
    static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// One frame runs every script's Start, so LoadData has chosen and enabled the rig before
    /// Player() searches for it.
    /// </summary>
    static GameObject Start(string scene)
    {
        Scenes.Load(scene);
        Scenes.Play(0.1f);
        return Player();
    }

    // The player that the scripts find: the first with its collider enabled.
    static GameObject Player() => System.Array.Find(GameObject.FindGameObjectsWithTag("Player"), p => p.GetComponent<BoxCollider2D>().enabled);

    /// <summary>
    /// Holds the key for exactly one frame. GetKeyDown is true only in that frame, because the
    /// frame's end clears the keys that went down.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Scenes.Play(0.1f);
        Input.SetKey(key, false);
    }

    [Fact]
    public void NewGameClearsProgressAndPartsThenPlaysIntro()
    {
        foreach (var key in Progress)
            PlayerPrefs.SetInt(key, 1);
        Scenes.Load("MainMenu");
        // No frame has played, so this checks the button method alone, without any Start having
        // run.
        Find<StartMenu>("Menu").NewGame();
        Assert.Equal("Intro", Active);
        foreach (var key in Progress)
            Assert.Equal(0, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void ContinueCreditsAndQuitButtons()
    {
        Scenes.Load("MainMenu");
        Find<StartMenu>("Menu").Continue();
        Assert.Equal("Level_selector", Active);
        Scenes.Load("MainMenu");
        Find<StartMenu>("Menu").Credits();
        Assert.Equal("Credits", Active);
        var quit = false;
        // Quit only raises Application.quitting here, so the handler is how the test sees it.
        Application.quitting += () => quit = true;
        Scenes.Load("MainMenu");
        Find<StartMenu>("Menu").Quit();
        Assert.True(quit);
    }

    [Fact]
    public void OptionsPanelOpensAndGoesBack()
    {
        Scenes.Load("MainMenu");
        var menu = Find<Menu>("Menu");
        menu.OptionsMenu();
        Assert.False(menu.main.activeSelf);
        Assert.True(menu.settings.activeSelf);
        menu.MainMenu();
        Assert.True(menu.main.activeSelf);
        Assert.False(menu.settings.activeSelf);
    }

    [Fact]
    public void VolumesReachTheMixerAndComeBackAtTheNextStart()
    {
        Scenes.Load("MainMenu");
        var settings = Find<Menu>("Menu").settings.GetComponent<SettingsMenu>();
        Find<Menu>("Menu").OptionsMenu();
        // The panel was inactive at load, so one frame after opening it is needed for its script's
        // Start to run.
        Scenes.Play(0.1f);
        settings.SetMusicVolume(0.5f);
        settings.SetSfxVolume(0.25f);
        Assert.True(settings.audioMixer.GetFloat("musicVolume", out var music) && music == -40f);
        Assert.True(settings.audioMixer.GetFloat("sfxVolume", out var sfx) && sfx == -20f);

        // Reloading builds a new panel and a new mixer, so the sliders and the mixer can only be
        // filled from what was saved.
        Scenes.Load("MainMenu");
        settings = Find<Menu>("Menu").settings.GetComponent<SettingsMenu>();
        Find<Menu>("Menu").OptionsMenu();
        Scenes.Play(0.1f);
        Assert.Equal((0.5f, 0.25f), (settings.musicSlider.value, settings.sfxSlider.value));
        Assert.True(settings.audioMixer.GetFloat("musicVolume", out music) && music == -40f);
        Assert.True(settings.audioMixer.GetFloat("sfxVolume", out sfx) && sfx == -20f);
    }

    [Fact]
    public void IntroAndCreditsPlayOutThenLoadTheNextScene()
    {
        Scenes.Load("Intro");
        // 345 frames leave the intro still showing, and one more second brings the switch. So the
        // next scene loads between 34.5 and 35.5 seconds; for the credits, between 26.5 and 27.5.
        Scenes.Play(34.5f);
        Assert.Equal("Intro", Active);
        Scenes.Play(1f);
        Assert.Equal("TUTO_LEGS", Active);
        Scenes.Load("Credits");
        Scenes.Play(26.5f);
        Assert.Equal("Credits", Active);
        Scenes.Play(1f);
        Assert.Equal("MainMenu", Active);
    }

    [Fact]
    public void SelectorMarksFinishedLevelsAndItsButtonsOpenThem()
    {
        PlayerPrefs.SetInt("LEVEL_HEAD", 1);
        // TUTO_LEGS has no button, so its key must not colour any of the four.
        PlayerPrefs.SetInt("TUTO_LEGS", 1);
        Start("Level_selector");
        Assert.Equal(Color.green, Find<Image>("LEVEL_HEAD").color);
        foreach (var other in new[] { "LEVEL_ARMS", "LEVEL_DOUBLE_JUMP", "LEVEL_ARMOR" })
            Assert.Equal(Color.white, Find<Image>(other).color);
        var buttons = new (System.Action<ChangeLevel> click, string scene)[]
        {
            (c => c.ArmsLevel(), "LEVEL_ARMS"), (c => c.HeadLevel(), "LEVEL_HEAD"), (c => c.JetpackLevel(), "LEVEL_DOUBLE_JUMP"),
            (c => c.ArmorLevel(), "LEVEL_ARMOR"), (c => c.Exit(), "MainMenu"),
        };
        foreach (var (click, scene) in buttons)
        {
            // Each click leaves the selector, so it is reloaded before the next button.
            Scenes.Load("Level_selector");
            click(Find<ChangeLevel>("LevelSelector"));
            Assert.Equal(scene, Active);
        }
    }

    [Fact]
    public void LevelStartsWithTheSavedPartsAndSavesThemAgain()
    {
        foreach (var part in Parts)
            PlayerPrefs.SetInt(part, 1);
        // With every part saved, the rig with arms is the one chosen. The other rig stays active
        // but has its collider and Move disabled, which is why Find still reaches it.
        var player = Start("LEVEL_ARMOR");
        Assert.Equal("Player_w_arms", player.name);
        Assert.False(Find<BoxCollider2D>("Player_without_arms").enabled);
        Assert.False(Find<Move>("Player_without_arms").enabled);
        foreach (var rig in new[] { "Player_w_arms", "Player_without_arms" })
        {
            var move = Find<Move>(rig);
            Assert.True(move.head && move.jetPack && move.armor);
        }
        Assert.True(player.GetComponent<Move>().arms);

        // (20, 0) overlaps the end cube, so one frame there saves the level.
        Scenes.Place(player, 20, 0);
        Scenes.Play(0.1f);
        foreach (var part in Parts)
            Assert.Equal(1, PlayerPrefs.GetInt(part));
    }

    [Fact]
    public void RunJumpFromTheGroundAndFaceTheWayOfRunning()
    {
        var player = Start("LEVEL_ARMOR");
        var move = player.GetComponent<Move>();
        var body = player.GetComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", -1);
        Scenes.Play(0.1f);
        // Full left axis gives a speed of 5, and facing flips on all three sprites together.
        Assert.Equal(-5f, body.velocity.x);
        Assert.True(move.spriteRenderer.flipX && move.headSprite.flipX && move.jetPackSprite.flipX);
        Input.SetAxis("Horizontal", 1);
        Scenes.Play(0.1f);
        Assert.Equal(5f, body.velocity.x);
        Assert.False(move.spriteRenderer.flipX || move.headSprite.flipX || move.jetPackSprite.flipX);

        // At (0, 0) the body touches the ground: the vertical gap of 1 is at most (1 + 1) / 2.
        // That makes the jump a ground jump.
        Press(KeyCode.Space);
        Assert.Equal(5f, body.velocity.y);
        Assert.True(move.animator.GetBool("Jump"));
        // At (8, 5) the body touches neither ground nor platform, since nothing pulls it down.
        // With no jetpack, a second press leaves the velocity at 5.
        Scenes.Place(player, 8, 5);
        Press(KeyCode.Space);
        Assert.Equal(5f, body.velocity.y);

        // Without arms, a wall is not climbed.
        Scenes.Place(player, -3.7f, 0);
        // Only the hands reach the wall, as built in the level. Without arms the velocity stays at
        // the jump's 5 and no climb starts.
        Input.SetAxis("Vertical", 1);
        Scenes.Play(0.1f);
        Assert.Equal(5f, body.velocity.y);
        Assert.False(move.animator.GetBool("Climb"));
    }

    [Fact]
    public void JetPackGivesOneJumpInTheAir()
    {
        PlayerPrefs.SetInt("jetPack", 1);
        var player = Start("LEVEL_ARMOR");
        var body = player.GetComponent<Rigidbody2D>();
        Assert.True(player.GetComponent<Move>().jetPackSprite.enabled);
        Press(KeyCode.Space);
        Scenes.Place(player, 8, 5);
        Press(KeyCode.Space);
        // The first press on the ground gives 5, and the jetpack press in the air brings it to 10.
        // A third press in the air adds nothing.
        Assert.Equal(10f, body.velocity.y);
        Press(KeyCode.Space);
        Assert.Equal(10f, body.velocity.y);
    }

    [Fact]
    public void LegsPickupGivesTheRigWithLegs()
    {
        var player = Start("TUTO_LEGS");
        Assert.Equal("Player_without_legs", player.name);
        // The pickup box at x = 3 overlaps the rig here, so this frame collects it.
        Scenes.Place(player, 3, 0);
        Scenes.Play(0.1f);
        Assert.False(player.activeSelf);
        Assert.Equal("Player_without_arms", Player().name);
        // The rig with legs takes over at the spot where the old rig stood.
        Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("Player_without_arms").transform.position);
        Assert.Null(GameObject.Find("Pickup"));
    }

    [Fact]
    public void ArmsPickupSwapsTheRigAndArmsClimbWalls()
    {
        var player = Start("LEVEL_ARMS");
        Scenes.Place(player, 3, 0);
        Scenes.Play(0.1f);
        var withArms = GameObject.Find("Player_w_arms");
        Assert.Equal(withArms, Player());
        Assert.True(withArms.GetComponent<BoxCollider2D>().enabled && withArms.GetComponent<Move>().enabled);
        Assert.True(withArms.GetComponent<Move>().arms);
        Assert.False(player.activeSelf);
        Assert.Null(GameObject.Find("Pickup"));

        Scenes.Play(0.1f);
        Scenes.Place(withArms, -3.7f, 0);
        Input.SetAxis("Vertical", 1);
        Scenes.Play(0.1f);
        Assert.Equal(5f, withArms.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(withArms.GetComponent<Animator>().GetBool("Climb"));
    }

    [Fact]
    public void HeadAndJetPackPickupsGiveTheirPart()
    {
        var player = Start("LEVEL_HEAD");
        var move = player.GetComponent<Move>();
        Assert.True(player.GetComponentInChildren<Canvas>().enabled);
        Assert.False(move.headSprite.enabled);
        Scenes.Place(player, 3, 0);
        Scenes.Play(0.2f);
        Assert.True(move.head);
        Assert.False(player.GetComponentInChildren<Canvas>().enabled);
        Assert.True(move.headSprite.enabled);
        Assert.Null(GameObject.Find("Pickup"));

        player = Start("LEVEL_DOUBLE_JUMP");
        Scenes.Place(player, 3, 0);
        Scenes.Play(0.1f);
        Assert.True(player.GetComponent<Move>().jetPack);
        Assert.Null(GameObject.Find("Pickup"));
    }

    [Fact]
    public void MovingPlatformMovesTurnsCarriesAndLetsGoOnSpace()
    {
        var player = Start("LEVEL_ARMOR");
        var platform = GameObject.Find("MovingPlatform").transform;
        var start = platform.position;
        // At (10, 2.5) the body rests on the platform, so one frame both moves it and parents the
        // rig to it.
        Scenes.Place(player, 10, 2.5f);
        Scenes.Play(0.1f);
        Assert.NotEqual(start, platform.position);
        // An up vector other than (0, 1, 0) shows that the platform has rotated.
        Assert.NotEqual(new Vector3(0, 1, 0), platform.up);
        Assert.Same(platform, player.transform.parent);
        // Jumping with Space clears the parent, so the rig stops riding the platform.
        Press(KeyCode.Space);
        Assert.Null(player.transform.parent);
    }

    [Fact]
    public void EndCubeSavesLevelArmsWithTheArmsThenTheTadaOpensTheSelector()
    {
        var player = Start("LEVEL_ARMS");
        Scenes.Place(player, 3, 0);
        Scenes.Play(0.1f);
        Scenes.Place(GameObject.Find("Player_w_arms"), 20, 0);
        Scenes.Play(0.2f);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("LEVEL_ARMS"), PlayerPrefs.GetInt("arms")));
        Assert.True(Find<AudioSource>("End").isPlaying);
        // The clip lasts 3 s, so 2.5 s later the level is still loaded. One more second passes its
        // end and the selector opens.
        Scenes.Play(2.5f);
        Assert.Equal("LEVEL_ARMS", Active);
        Scenes.Play(1f);
        Assert.Equal("Level_selector", Active);
    }

    [Fact]
    public void PauseMenuPausesRestartsOpensSettingsAndExits()
    {
        Start("LEVEL_HEAD");
        var pause = Find<TimePause>("Pause");
        // Pausing sets the time scale to 0, which in this engine also stops Time.time and any
        // coroutine waiting on it.
        Press(KeyCode.P);
        Assert.True(pause.pauseMenuUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Press(KeyCode.P);
        Assert.False(pause.pauseMenuUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        pause.Pause();
        pause.settingsPause();
        Assert.True(pause.settings.activeSelf && !pause.pauseMenuUI.activeSelf);
        pause.backSettingsPause();
        Assert.True(!pause.settings.activeSelf && pause.pauseMenuUI.activeSelf);

        // Restart reloads the same level at normal speed; the new scene's TimePause is a different
        // object.
        pause.Restart();
        Assert.Equal(("LEVEL_HEAD", 1f), (Active, Time.timeScale));
        Assert.NotSame(pause, Find<TimePause>("Pause"));
        Find<TimePause>("Pause").Exit();
        Assert.Equal("Level_selector", Active);
        // Exit leads to the main menu from the tutorial but to the selector from the other levels.
        Start("TUTO_LEGS");
        Find<TimePause>("Pause").Exit();
        Assert.Equal("MainMenu", Active);
    }
}
