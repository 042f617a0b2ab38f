using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job in shared/jobs.md, then the rules they rest on. Each loads the host's own
/// scenes through Application.LoadLevel and runs frames with input, as the host does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything the engine and scripts print, such as "Player plays ShootSound" or
    /// "Loaded scene 1"; each test instance gets its own writer.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// LoadLevel only sets a pending index, so the first frame still runs the old scene and loads
    /// the new one at its end; the second frame runs Start on the new scripts and draws their first
    /// OnGUI.
    /// </summary>
    void Load(int scene)
    {
        // Redirected before the load so "Loaded scene N" is captured too.
        Console.SetOut(printed);
        Scenes.Register();
        Time.timeScale = 1;
        // Frame never clears Input.mouse, so a held button from an earlier test would keep
        // punching.
        Input.mouse = false;
        // Main's loop stops on quit, and the quit test sets it.
        Engine.quit = false;
        Application.LoadLevel(scene);
        Run(2);
    }

    string Printed => printed.ToString();
    static void Run(int frames) { for (int i = 0; i < frames; i++) Engine.Frame(); }
    /// <summary>
    /// The key is in Input.keys for this one frame only, so GetKeyDown sees it exactly once.
    /// </summary>
    static void Key(KeyCode key) { Input.keys.Add(key); Engine.Frame(); }
    static void Click(float x, float y) { Input.click = new Vector3(x, y, 0); Engine.Frame(); }
    /// <summary>
    /// Moves the Player directly; the frame's physics step then sends OnTriggerEnter or
    /// OnTriggerExit, but only while timeScale is above 0.
    /// </summary>
    static void Walk(float x, float z) { Player.transform.position = new Vector3(x, 0, z); Engine.Frame(); }
    static GameObject Player => GameObject.Find("Player");
    static PlayerSystems Systems => Player.GetComponent<PlayerSystems>();
    static Enemy Spectre => GameObject.Find("Enemy").GetComponent<Enemy>();
    static int Count(string name) => Engine.objects.Count(o => o.name == name);
    /// <summary>
    /// Matches text after the rectangle, so Drawn("Play") matches "button (432, 40, 160, 40) Play".
    /// </summary>
    static bool Drawn(string text) => Engine.drawn.Any(d => d.EndsWith(" " + text));

    [Fact]
    public void HostStartsAtTheMenuAndOpensLevel1()
    {
        Console.SetOut(printed);
        Engine.quit = false;
        // ReadLine returns null after these two commands, which ends Main's loop; each click runs
        // one frame, and the second one's load happens at that frame's end.
        Console.SetIn(new StringReader("click 512 60\nclick 512 60\n"));
        Program.Main();
        Assert.StartsWith("Loaded scene 0", Printed);
        // The click at (512, 60) lies inside this button: 432 ≤ 512 < 592 and 40 ≤ 60 < 80.
        Assert.Contains("button (432, 40, 160, 40) Play", Printed);
        Assert.Equal(1, Engine.level);
    }

    [Fact]
    public void MenuPlayThenLevel2LoadsScene2WithClicks()
    {
        Load(0);
        Click(512, 60);
        Assert.True(Drawn("Level 2"));
        Click(512, 120);
        Assert.Equal(2, Engine.level);
        // Splitting on the text and subtracting one counts its occurrences, here two clicks.
        Assert.Equal(2, Printed.Split("Main Menu plays Click").Length - 1);
    }

    [Fact]
    public void MenuPanelsGoBackToMainAndQuitEnds()
    {
        Load(0);
        Click(512, 120);
        Assert.True(Drawn("Music By: Morgan Reyes"));
        Click(500, 480);
        // Engine.drawn holds only the latest frame's OnGUI output, so one more frame is run before
        // checking the main panel.
        Run(1);
        Assert.True(Drawn("Play"));
        Click(512, 180);
        Assert.True(Drawn("Use Mouse to look"));
        Click(500, 480);
        Run(1);
        Click(512, 240);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MouseTurnsThePlayerAndTiltsTheCameraUpToStraightUp()
    {
        Load(1);
        // With sensitivity 5, 18 turns the Player by 90° about y, so its forward (0, 0, 1) becomes
        // (1, 0, 0).
        Input.mouseX = 18;
        Run(1);
        Assert.Equal(1, Player.transform.forward.x, 3);
        // The tilt becomes Clamp(0 − 500, −90, 90) = −90, pitching the camera to straight up; the
        // next 10 stays clamped at −90 and turns it no further.
        Input.mouseY = 100;
        Run(1);
        Input.mouseY = 10;
        Run(1);
        Assert.Equal(1, GameObject.Find("PlayerCam").transform.forward.y, 3);
        // Clamp(−90 + 90) = 0 rotates the camera back by +90°, level again, so forward.y is 0.
        Input.mouseY = -18;
        Run(1);
        Assert.Equal(0, GameObject.Find("PlayerCam").transform.forward.y, 3);
    }

    [Fact]
    public void CubePlacerShootsTheEnemyAndTheHandSwingsAtNothing()
    {
        Load(1);
        // From (60, −20) facing +z, the Enemy at (60, 0, 0) is 20 units straight ahead.
        Walk(60, -20);
        Key(KeyCode.Tab);
        Key(KeyCode.Mouse0);
        Assert.Contains("Player plays ShootSound", Printed);
        Assert.Equal(90, Spectre.Health);
        Key(KeyCode.Tab);
        Walk(0, 0);
        Input.mouse = true;
        Run(55);
        Assert.Contains("Hand animates Punch", Printed);
        Assert.Contains("Player plays punchSwingSound", Printed);
    }

    [Fact]
    public void HeldButtonPunchesOncePerPunchSpeed()
    {
        Load(1);
        Input.mouse = true;
        // 110 frames of 0.02 s are 2.2 s of held button.
        Run(110);
        Assert.Equal(2, Printed.Split("Hand animates Punch").Length - 1);
    }

    [Fact]
    public void LensesCycleAndRedAfterThePickupDoublesDamage()
    {
        Load(1);
        Walk(-40, 0);
        Key(KeyCode.L);
        Assert.True(Systems.YellowLens.activeSelf);
        Key(KeyCode.L);
        Assert.True(Systems.RedLens.activeSelf);
        Assert.Equal(10, Systems.punchDamage);
        Assert.Equal(0.5f, Systems.punchSpeed);
        Key(KeyCode.L);
        Assert.True(Systems.BlueLens.activeSelf);
        Key(KeyCode.L);
        Assert.False(Systems.YellowLens.activeSelf || Systems.RedLens.activeSelf || Systems.BlueLens.activeSelf);
    }

    [Fact]
    public void RedLensWithoutThePickupDoesNotDoubleDamage()
    {
        Load(1);
        Key(KeyCode.L);
        Key(KeyCode.L);
        Assert.False(Systems.RedLens.activeSelf);
        Assert.Equal(5, Systems.punchDamage);
    }

    [Fact]
    public void EscapePausesResumeGoesOnMenuLoadsScene0()
    {
        Load(1);
        Key(KeyCode.Escape);
        var position = Spectre.transform.position;
        // With timeScale 0, Frame skips FixedUpdate and the physics step, so the Spectre cannot
        // move.
        Run(3);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(position, Spectre.transform.position);
        Click(512, 60);
        Run(1);
        Assert.Equal(1, Time.timeScale);
        Key(KeyCode.Escape);
        Click(512, 120);
        Assert.Equal(0, Engine.level);
    }

    [Fact]
    public void PPlacesACubeOnTheWallAhead()
    {
        Load(1);
        // The camera sits at the Player's position, so the ray starts at (0, 0, 3); the Player's
        // own collider is skipped because the ray starts inside it, and it meets the wall sphere
        // (centre z 8, radius 2) at z 6.
        Walk(0, 3);
        Key(KeyCode.P);
        Assert.Equal(new Vector3(0, 0, 6), GameObject.Find("Cube(Clone)").transform.position);
        Assert.Contains("Player plays dropSound", Printed);
    }

    [Fact]
    public void PPlacesNothingOutOfRangeAndAtMost100Cubes()
    {
        Load(1);
        // From the origin the wall's near side is 6 away, which the test expects out of reach.
        Key(KeyCode.P);
        Assert.Equal(0, Count("Cube(Clone)"));
        Walk(0, 3);
        for (int i = 0; i < 101; i++) Key(KeyCode.P);
        Assert.Equal(100, Count("Cube(Clone)"));
    }

    [Fact]
    public void PickupsLightTheFlashlightUnlockRedAndShowTheObjective()
    {
        Load(1);
        Assert.Contains("box (20, 20, 500, 20) ", Engine.drawn);
        Walk(-30, 0);
        Assert.True(Systems.flashLight.activeSelf);
        Assert.Contains("Player plays Flashlight", Printed);
        Walk(-40, 0);
        Assert.True(Systems.redLens);
        Walk(-50, 0);
        Assert.True(Drawn("Kill The Spectres and get to the door"));
    }

    [Fact]
    public void FireBallCostsOneHealthAndNoHealthLoadsScene0()
    {
        Load(1);
        // The prefab was taken out of Engine.objects, so only this clone joins the scene and runs.
        UnityEngine.Object.Instantiate(Spectre.Shot, new Vector3(0, 0, -2), Quaternion.identity);
        Run(5);
        Assert.Equal(0, Count("Shot(Clone)"));
        Assert.Contains("groundHit plays at", Printed);
        Assert.Equal(99, Systems.Health);
        Systems.Health = 0;
        // The scene load requested during this frame happens at its end, so one frame is enough.
        Run(1);
        Assert.Equal(0, Engine.level);
    }

    [Fact]
    public void DoorPromptsAndEOpensThenCloses()
    {
        Load(1);
        Key(KeyCode.E);
        Walk(10, 0);
        Assert.True(Drawn("Press E To Open Door"));
        Key(KeyCode.E);
        Assert.Contains("Door model animates Open", Printed);
        Assert.Contains("Door plays OpenDoor", Printed);
        Key(KeyCode.E);
        Assert.Contains("Door model animates Close", Printed);
        Assert.Contains("Door plays CloseDoor", Printed);
    }

    [Fact]
    public void DoorIgnoresEOutsideItsTrigger()
    {
        Load(1);
        Walk(10, 0);
        Walk(0, 0);
        Assert.False(Drawn("Press E To Open Door"));
        Key(KeyCode.E);
        Assert.DoesNotContain("animates Open", Printed);
    }

    [Fact]
    public void EnemyThatSeesThePlayerChasesShootsAndDies()
    {
        Load(1);
        Assert.False(Spectre.isAttacking);
        // The Enemy's Detect child stands at (60, 0, 1), near this position.
        Walk(60, 6);
        Assert.True(Spectre.isAttacking);
        Run(40);
        Assert.Contains("Enemy plays Shoot", Printed);
        Assert.True(Spectre.transform.position.z > 3);
        Spectre.Health = 0;
        Run(1);
        Assert.Equal(1, Count("Dead spectre(Clone)"));
        // Destroy only flags the Enemy; Frame drops it at the end, after which Find returns null.
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void BulletFliesForwardAndIsGoneAfter20Frames()
    {
        Load(1);
        UnityEngine.Object.Instantiate(Spectre.Shot, new Vector3(-5, 0, -10), Quaternion.identity);
        Run(19);
        // 7.6 units in 19 frames is 0.4 per 0.02 s frame; strings are compared because ToString
        // rounds to two decimals.
        Assert.Equal(new Vector3(-5, 0, -2.4f).ToString(), GameObject.Find("Shot(Clone)").transform.position.ToString());
        Run(1);
        Assert.Equal(0, Count("Shot(Clone)"));
    }

    [Fact]
    public void EventSpawnsOnlyOnThePlayersFirstEntry()
    {
        Load(1);
        Walk(-20, 0);
        Assert.Equal(1, Count("Spectre(Clone)"));
        Walk(0, 0);
        // Walking out and back in makes a second OnTriggerEnter, which must not spawn again.
        Walk(-20, 0);
        Assert.Equal(1, Count("Spectre(Clone)"));
    }

    [Fact]
    public void PunchedBarrelIsReplaced()
    {
        Load(1);
        // Facing +z from (−10, 0, 0), the barrel at (−10, 0, 3) with radius 0.5 is 2.5 away.
        Walk(-10, 0);
        Input.mouse = true;
        Run(55);
        Assert.Null(GameObject.Find("Barrel"));
        Assert.Equal(1, Count("Broken barrel(Clone)"));
        Assert.Equal(1, Count("Punch impact(Clone)"));
        Assert.Contains("Player plays punchHitSound", Printed);
    }

    [Fact]
    public void LevelExitLoadsScene2FromLevel1AndScene0FromLevel2()
    {
        Load(1);
        Walk(0, -20);
        Assert.Equal(2, Engine.level);
        // Scene 2 rebuilds the Player at the origin, so walking to the exit again uses its Level2
        // flag.
        Walk(0, -20);
        Assert.Equal(0, Engine.level);
    }

    [Fact]
    public void EAtTheCratePushesItAlongThePlayersFacing()
    {
        Load(1);
        Key(KeyCode.E);
        // The crate is at distance 1 from (20, 0, −1), under the radius sum 1 + 0.5, so the
        // trigger fires.
        Walk(20, -1);
        Key(KeyCode.E);
        Assert.Equal(1, Printed.Split("Crate plays moveSound").Length - 1);
        Run(10);
        var crate = GameObject.Find("Crate").transform.position;
        Assert.True(crate.z > 0 && crate.x == 20);
    }
}
