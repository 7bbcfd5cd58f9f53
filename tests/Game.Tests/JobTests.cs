/*
 * Checks each job of the game by driving the scene that Program builds with the same typed
 * commands, then reading back either what was printed or the objects themselves. The constructor
 * reloads the scene, reseeds the random numbers and lets go of the keys. This is needed because
 * the scene, the input axes and the engine's clock are static and outlive a test. Play collects
 * every printed line. Drop puts a copy of a prefab on an object, so the touch is reported at the
 * next physics step.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scene and the engine's frames are shared by the whole game, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the game played through the scene that Play builds, by the same typed commands.
public class JobTests
{
    // Every test starts from a new scene, keys let go and the same random numbers.
    public JobTests()
    {
        UnityEngine.Random.InitState(1);
        Program.Load();
        // The input axes are static and keep whatever the previous test left held.
        Program.Command("keys 0 0");
    }

    // Plays the commands and returns all that the program printed.
    static string Play(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Console output goes to a buffer, so the sounds, animations and particles the game prints
        // land in the returned text, between the screens.
        Console.SetOut(output);
        foreach (var command in commands)
        {
            Program.Command(command);
            Console.WriteLine(Program.Screen());
        }
        Console.SetOut(console);
        return output.ToString();
    }

    static GameObject[] All(string name)
    {
        // Unlike Find, this also lists inactive objects, and it lists a destroyed object until the
        // end of the frame in which it was destroyed.
        return SceneManager.GetActiveScene().GetRootGameObjects().Where(obj => obj.name == name).ToArray();
    }

    /// <summary>
    /// Find gives null while the player is inactive, as it is before start.
    /// </summary>
    static GameObject Player => GameObject.Find("Player");
    static GameObject Enemy => GameObject.Find("Enemy");
    static SpawnManager Manager => GameObject.Find("Spawn Manager").GetComponent<SpawnManager>();

    static void Drop(GameObject prefab, GameObject at)
    {
        // The copy sits on the object's centre at distance 0, so the pair touches at the first
        // physics step of the next frame and both get enter messages.
        UnityEngine.Object.Instantiate(prefab, at.transform.position, Quaternion.identity);
    }

    [Fact]
    public void StartShowsDayOneAndSpawnsOneEnemy()
    {
        var screen = Play("start");
        Assert.DoesNotContain("Title Screen", screen);
        Assert.Contains("Score, \"Wood: 0/5\", \"Water: 0/5\", \"Day 1\"", screen);
        Assert.Contains("Player at", screen);
        Assert.Equal(9.55f, Assert.Single(All("Enemy")).transform.position.z);
    }

    [Fact]
    public void ControlScreenReplacesTitleAndHomeGoesBack()
    {
        Assert.Contains("Screen: Control Screen,", Play("controls"));
        Assert.Contains("Screen: Title Screen,", Play("home"));
    }

    [Fact]
    public void ThirdPersonKeysMoveThePlayerInWorldDirections()
    {
        // One second at the player's speed of 5 moves it 5 units along +x for the right key; the
        // second Play then moves it 5 units along -z.
        Assert.Contains("Player at (5.00, 0.50, -5.00) facing 90°", Play("start", "keys 1 0", "wait 1"));
        Assert.Contains("Player at (5.00, 0.50, -10.00) facing 180°", Play("keys 0 -1", "wait 1"));
    }

    [Fact]
    public void FirstPersonTurnsWithLeftRightAndMovesAlongFacing()
    {
        // 0.6 s of the right key turns the player to face 90°, so forward then moves it along +x
        // rather than +z.
        Play("start", "perspective", "keys 1 0", "wait 0.6");
        Assert.Contains("Player at (5.00, 0.50, -5.00) facing 90°", Play("keys 0 1", "wait 1"));
    }

    [Fact]
    public void PlayerPastTheEdgeIsPutBackAndStandsStillBeforeStart()
    {
        Play("keys 1 0", "wait 1");
        Assert.Null(Player);
        Play("start");
        Player.transform.position = new Vector3(25, 0.5f, -12);
        // A position outside the map is pulled to its edge, here x 20 and z -10, within one frame.
        Assert.Contains("Player at (20.00, 0.50, -10.00)", Play("keys 0 0", "wait 0.02"));
    }

    [Fact]
    public void PerspectiveSwitchesCamerasThatFollowThePlayer()
    {
        var screen = Play("start", "perspective", "keys 1 0", "wait 0.6");
        Assert.Contains("First Person, Daylight", screen);
        Assert.Contains("First Person Camera, Minimap Camera", screen);
        var camera = GameObject.Find("First Person Camera").transform;
        // Positions are compared as two-decimal strings, so float noise in the follow cannot fail
        // the test.
        Assert.Equal((Player.transform.position + new Vector3(0, 1.5f, 0)).ToString(), camera.position.ToString());
        Assert.Equal(Player.transform.rotation, camera.rotation);
        Assert.Equal((Player.transform.position + new Vector3(0, 20, 0)).ToString(), GameObject.Find("Minimap Camera").transform.position.ToString());
        screen = Play("perspective");
        Assert.Contains("Third Person, Daylight", screen);
        Assert.DoesNotContain("Minimap", screen);
    }

    [Fact]
    public void DayNightSwitchesTheLights()
    {
        // Daynight has no button to check, so it also works on the title screen.
        Assert.Contains("Screen: Title Screen, Third Person, Night, Player Light,", Play("daynight"));
        Assert.Contains("Screen: Title Screen, Third Person, Daylight, Sun,", Play("daynight"));
    }

    [Fact]
    public void DropsAppearInsideTheMapAndVanishAfterTenSeconds()
    {
        Play("start", "wait 5.1");
        var drops = All("Wood").Concat(All("Water")).ToArray();
        Assert.NotEmpty(drops);
        Assert.All(drops, drop => Assert.InRange(Math.Abs(drop.transform.position.x), 0, 20));
        Assert.All(drops, drop => Assert.InRange(Math.Abs(drop.transform.position.z), 0, 10));
        Play("wait 10.1");
        // Each drop found at 5.1 s is inactive 10.1 s later, because it has left the scene.
        Assert.All(drops, drop => Assert.False(drop.activeInHierarchy));
    }

    [Fact]
    public void HouseRemovesDropsAndPowerupsThatTouchIt()
    {
        var house = GameObject.Find("House");
        // The game is never started here, so the house removes these without the spawn manager's
        // help.
        Drop(Manager.woodPrefab, house);
        Drop(Manager.powerupPrefab, house);
        Assert.DoesNotContain("Wood at", Play("wait 0.02"));
        Assert.Empty(All("Powerup"));
    }

    [Fact]
    public void PowerupsAppearEveryFifteenSeconds()
    {
        Play("start", "wait 15.1");
        // At 15.1 s there is exactly one powerup in the scene, of either kind.
        Assert.Single(All("Powerup").Concat(All("Speed Powerup")));
    }

    [Fact]
    public void PowerupsLastFiveSeconds()
    {
        Play("start");
        Drop(Manager.powerupPrefabList[0], Player);
        Drop(Manager.powerupPrefabList[1], Player);
        var screen = Play("wait 0.02");
        Assert.Contains("Sound: Powerup Pickup", screen);
        Assert.Contains("Powerup Indicator, Speed Indicator", screen);
        var controller = Player.GetComponent<PlayerController>();
        Assert.True(controller.hasPowerup);
        Assert.Equal(15, controller.speed);
        screen = Play("wait 5.1");
        Assert.False(controller.hasPowerup);
        Assert.Equal(5, controller.speed);
        Assert.DoesNotContain("Indicator", screen);
    }

    [Fact]
    public void CollectingCountsWoodAndWater()
    {
        Play("start");
        Drop(Manager.woodPrefab, Player);
        var screen = Play("wait 0.02");
        Assert.Contains("Sound: Drop Pickup", screen);
        Assert.Contains("\"Wood: 1/5\", \"Water: 0/5\"", screen);
        Drop(Manager.waterPrefab, Player);
        Assert.Contains("\"Wood: 1/5\", \"Water: 1/5\"", Play("wait 0.02"));
    }

    [Fact]
    public void HouseStartsANewDayOnlyWithEnoughOfBoth()
    {
        Play("start");
        var controller = Player.GetComponent<PlayerController>();
        controller.woodAmt = 5;
        controller.waterAmt = 4;
        Player.transform.position = GameObject.Find("House").transform.position;
        Play("wait 0.02");
        Assert.Equal((1, 5, 4), (Manager.dayNum, controller.woodAmt, controller.waterAmt));
        controller.waterAmt = 5;
        // Moving away for a frame ends the touch, so the next arrival sends OnTriggerEnter again;
        // staying in place would send nothing more.
        Player.transform.position = new Vector3(0, 0.5f, -5);
        Play("wait 0.02");
        Player.transform.position = GameObject.Find("House").transform.position;
        var screen = Play("wait 0.04");
        // The new day resets both counts and raises each target from 5 to 10.
        Assert.Contains("\"Wood: 0/10\", \"Water: 0/10\", \"Day 2\"", screen);
        Assert.Contains("Particles: New Day Explosion", screen);
        Assert.True(controller.hasPowerup);
        Assert.Equal(2, Enemy.GetComponent<Enemy>().day);
    }

    [Fact]
    public void EnemyChasesFleesAndStaysInsideTheMap()
    {
        Play("start", "wait 0.02");
        float Distance() => (Enemy.transform.position - Player.transform.position).magnitude;
        var before = Distance();
        Play("wait 1");
        Assert.True(Distance() < before);
        // The same chase at twice the frame rate.
        var chased = Enemy.transform.position.ToString();
        UnityEngine.Random.InitState(1);
        Program.Load();
        Play("start", "wait 0.02");
        // 100 frames of 0.01 s make the same one second, and the enemy ends at the same spot, so
        // the chase does not depend on the frame rate.
        for (int frame = 0; frame < 100; frame++) Engine.RunFrame(0.01f);
        Assert.Equal(chased, Enemy.transform.position.ToString());
        // The player's powerup turns the enemy's chase into flight.
        Player.GetComponent<PlayerController>().Powerup();
        before = Distance();
        Play("wait 2");
        Assert.True(Distance() > before);
        Enemy.transform.position = new Vector3(-30, 0.5f, 20);
        // An enemy placed outside the map is pulled back to the corner (-20, 10) within one frame.
        Assert.Contains("Enemy at (-20.00, 0.50, 10.00)", Play("wait 0.02"));
    }

    [Fact]
    public void EnemyPowerupsLastTenSeconds()
    {
        Play("start", "wait 0.02");
        Drop(Manager.powerupPrefabList[0], Enemy);
        Drop(Manager.powerupPrefabList[1], Enemy);
        var screen = Play("wait 0.02");
        Assert.Contains("Sound: Enemy Powerup Pickup", screen);
        Assert.Contains("Enemy Speed Indicator", screen);
        Assert.Equal(5, Enemy.transform.localScale.x);
        Assert.Equal(15, Enemy.GetComponent<Enemy>().speed);
        Play("wait 10.1");
        Assert.Equal(2, Enemy.transform.localScale.x);
        Assert.Equal(5, Enemy.GetComponent<Enemy>().speed);
    }

    [Fact]
    public void CaughtPlayerEndsTheGameAndStopsMoving()
    {
        // Ten seconds without keys is enough for the enemy to reach the player from its spawn.
        var screen = Play("start", "wait 10");
        Assert.Contains("Animation: Player Death_b = True", screen);
        Assert.Contains("Restart Button, \"Wood: 0/5\", \"Water: 0/5\", \"Day 1\", \"Game Over\"", screen);
        var position = Player.transform.position.ToString();
        Play("keys 1 0", "wait 1");
        Assert.Equal(position, Player.transform.position.ToString());
    }

    [Fact]
    public void RestartOnlyAfterGameOverLoadsTheSceneAgain()
    {
        // The restart button stays hidden until game over, so the first restart is refused.
        Assert.Contains("That button is not on screen.", Play("start", "restart"));
        var screen = Play("wait 10", "restart");
        // Only the text after the last button sound is checked, which is the screen after the
        // scene was loaded again; before start every count reads 0.
        Assert.Contains("Screen: Title Screen, Third Person, Daylight, Sun, \"Wood: 0/0\", \"Water: 0/0\", \"Day 0\"", screen.Split("Sound: Button Press").Last());
        Assert.Empty(All("Enemy"));
        Assert.Null(Player);
    }

    [Fact]
    public void EveryClickPlaysTheButtonSound()
    {
        var screen = Play("controls", "home", "perspective", "daynight", "start", "home");
        // There are six commands but five sounds: after start the home button is off screen, so
        // its click is refused, and splitting on five sounds gives six pieces.
        Assert.Equal(6, screen.Split("Sound: Button Press").Length);
        // An unknown word prints the usage.
        Assert.Contains("commands:", Play("jump"));
    }
}
