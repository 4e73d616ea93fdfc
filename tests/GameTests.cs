/*
 * Each xUnit test gets a fresh "main" scene from the constructor, because loading a scene destroys
 * every object left by the previous test. The tests then drive the scene through Engine.Frame,
 * using 0.1 s frames and held keys. Nothing simulates motion, so Put moves bodies by hand and
 * Collide delivers a collision message directly. Parallel runs are disabled because the scene
 * list, input and time are shared statics.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the "main" scene that the start sets up and drives it with frames of 0.1 s,
/// held keys and delivered collisions.
/// </summary>
public class GameTests
{
    readonly WorldController world;
    readonly PlayerController green;
    readonly PlayerController red;
    readonly Transform pillar;
    readonly Transform bomb;

    public GameTests()
    {
        Scenes.Register();
        SceneManager.LoadScene("main");
        world = GameObject.Find("World").GetComponent<WorldController>();
        green = GameObject.Find("Green").GetComponent<PlayerController>();
        red = GameObject.Find("Red").GetComponent<PlayerController>();
        // Find returns the scene pillar at x -9; the pillar template was taken out of the scene
        // list.
        pillar = GameObject.Find("Pillar").transform;
        // This finds the scene bomb at x 4.5, beside red at x 4, not "Bomb (1)" or the bomb
        // template.
        bomb = GameObject.Find("Bomb").transform;
    }

    static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(0.1f, keys);
        }
    }

    // Red picks up the bomb beside it, holds the keys given for a frame, then throws it.
    static void RedThrows(params KeyCode[] between)
    {
        Run(1, KeyCode.DownArrow);
        // Changing the held keys for one frame releases DownArrow, so the next DownArrow is a
        // fresh GetKeyDown press; with no keys passed, this frame holds nothing.
        Run(1, between);
        Run(1, KeyCode.DownArrow);
    }

    static void Put(Component body, float x, float y) => body.transform.position = new Vector2(x, y);

    static void Collide(Transform target, float x, float y)
    {
        Put(target, x, y);
        // Collision2D carries no data; SendMessage calls OnCollisionEnter2D on each behaviour of
        // the target that has it.
        target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
    }

    [Fact]
    public void GreenRadioLinksThroughPillarToSatelliteAndScoreRises()
    {
        Put(pillar, -3.5f, 1);
        Run(3);
        Assert.True(world.transmissionGreen);
        LineRenderer line = world.radioGreen.GetComponent<LineRenderer>();
        Vector3[] expected = { world.radioGreen.position, pillar.position, GameObject.Find("Satellite").transform.position };
        // The expected line runs radio, pillar, satellite, in that order.
        Assert.Equal(expected, Enumerable.Range(0, line.positionCount).Select(line.GetPosition));
        Run(3);
        Assert.True(world.winSlider.value > 0.5f);
    }

    [Fact]
    public void MenuPlayLoadsMainAndExitAsksToQuit()
    {
        SceneManager.LoadScene("mainmenu");
        GameObject.Find("Menu").GetComponent<MenuScript>().PlayButton();
        Assert.Equal("main", SceneManager.loadedScene);
        Assert.NotNull(GameObject.Find("World"));
        SceneManager.LoadScene("mainmenu");
        GameObject.Find("Menu").GetComponent<MenuScript>().ExitButton();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void RightKeyRunsAtSpeedAndJumpLifts()
    {
        Run(4, KeyCode.D);
        // Four 0.1 s frames from x -4 are expected to cover speed × 0.4.
        Assert.Equal(-4 + green.speed * 0.4f, green.transform.position.x, 4);
        Run(1, KeyCode.W);
        Assert.Equal(0.5f + green.jumpStrenght * 0.1f, green.transform.position.y, 4);
    }

    [Fact]
    public void HoldingLeftAndRightMovesRight()
    {
        Run(2, KeyCode.A, KeyCode.D);
        // The expected x of -3 is one unit right of the start at -4, so with both keys held the
        // move to the right wins.
        Assert.Equal(-3, green.transform.position.x, 4);
    }

    [Fact]
    public void JumpLiftsForAtMostPressMaxThenWaitsForGround()
    {
        // Five frames of held jump are expected to lift only jumpStrenght × jumpPressMax.
        Run(5, KeyCode.W);
        Assert.Equal(0.5f + green.jumpStrenght * green.jumpPressMax, green.transform.position.y, 4);
        Run(1);
        // Pressing again in the air neither lifts green nor restores jumpReady; only standing back
        // at y 0.5 does that.
        Run(1, KeyCode.W);
        Assert.False(green.jumpReady);
        Assert.Equal(0.5f + green.jumpStrenght * green.jumpPressMax, green.transform.position.y, 4);
        Put(green, -4, 0.5f);
        Run(1);
        Assert.True(green.jumpReady);
    }

    [Fact]
    public void UsePicksUpAndCarriesAboveTheHead()
    {
        // Green stands 1 unit from the pillar at x -9 before pressing S.
        Put(green, -8, 0.5f);
        Run(1, KeyCode.S);
        Run(2, KeyCode.D);
        Assert.True(green.doesCarry);
        // After two D frames green is at x -7, and the pillar follows that x at height 2.65.
        Assert.Equal(new Vector3(-7, 2.65f, 0), pillar.position);
    }

    [Fact]
    public void UseTakesOnlyWhatIsInReachAndFromTheOtherPlayer()
    {
        // From x -4 nothing is in reach, so S picks nothing up; red then takes the bomb at 4.5.
        Run(1, KeyCode.S);
        Assert.False(green.doesCarry);
        Run(1, KeyCode.DownArrow);
        Put(green, 4, 0.5f);
        Run(1, KeyCode.S);
        Run(1, KeyCode.RightArrow);
        Assert.True(green.doesCarry);
        Assert.False(red.doesCarry);
        // The bomb stays at x 4 with green, who does not move, even though red holds right.
        Assert.Equal(4, bomb.position.x, 4);
    }

    [Fact]
    public void UseThrowsABombArmedAndDropsAPillar()
    {
        RedThrows(KeyCode.LeftArrow);
        Assert.True(bomb.GetComponent<BombScript>().active);
        Assert.True(bomb.GetComponent<Rigidbody2D>().velocity.x < 0 && bomb.GetComponent<Rigidbody2D>().velocity.y > 0);

        // After one frame without S, pressing S again drops the pillar, which stays at (-8, 2.65)
        // as green walks away because nothing moves it.
        Put(green, -8, 0.5f);
        Run(1, KeyCode.S);
        Run(1);
        Run(1, KeyCode.S);
        Run(2, KeyCode.D);
        Assert.False(green.doesCarry);
        Assert.Equal(new Vector3(-8, 2.65f, 0), pillar.position);
    }

    [Fact]
    public void BombAfterItsFuseStunsPushesAndDestroys()
    {
        Transform carried = GameObject.Find("Bomb (1)").transform;
        // At x -2, green stands 0.3 from "Bomb (1)" at -1.7 and picks it up.
        Put(green, -2, 0.5f);
        Run(1, KeyCode.S);
        RedThrows();
        Run(3);
        // The thrown bomb goes off at x -2.5, left of green, so the push points to +x, and the
        // blast reaches the crate at x -1.
        Collide(bomb, -2.5f, 0.25f);
        Assert.False(bomb);
        Assert.False(GameObject.Find("Crate"));
        Assert.False(green.canMove);
        Assert.False(green.doesCarry);
        Assert.True(carried.GetComponent<BombScript>().active);
        Assert.True(green.GetComponent<Rigidbody2D>().velocity.x > 0);
        // The stun outlasts 20 frames (2 s) and ends within 6 more.
        Run(20);
        Assert.False(green.canMove);
        Run(6);
        Assert.True(green.canMove);
    }

    [Fact]
    public void CollisionOnUnarmedBombOrBeforeItsFuseDoesNothing()
    {
        // Three collisions at x 3, one unit from red, are tried: before arming, just after the
        // throw, and one frame later.
        Collide(bomb, 3, 0.25f);
        RedThrows();
        Collide(bomb, 3, 0.25f);
        Run(1);
        Collide(bomb, 3, 0.25f);
        Assert.True(bomb);
        Assert.True(red.canMove);
    }

    [Theory]
    [InlineData(-3.5f, "Player Green WON")]
    [InlineData(3.5f, "Player Red WON")]
    public void SoleLinkMovesTheScoreUntilThatSideWins(float pillarX, string won)
    {
        Put(pillar, pillarX, 1);
        for (int i = 0; i < 20 && !world.winPanel.activeSelf; i++)
        {
            // One-second frames, up to 20 of them, until the win panel shows.
            Engine.Frame(1);
        }
        Assert.True(world.winPanel.activeSelf);
        Assert.True(pillarX < 0 ? world.winSlider.value >= 1 : world.winSlider.value <= 0);
        Assert.Equal(won, world.winText.text);
        Assert.Equal(pillarX < 0 ? Color.green : Color.red, world.winPanel.GetComponent<Image>().color);
    }

    [Fact]
    public void PillarOutOfRadioRangeGivesNoLinkAndClosesTransmission()
    {
        Put(pillar, -3.5f, 1);
        Run(3);
        // At x -1.5 the pillar is too far from the green radio, and one frame is enough to drop
        // the link.
        Put(pillar, -1.5f, 1);
        Run(1);
        Assert.False(world.transmissionGreen);
        Assert.Equal(0, world.radioGreen.GetComponent<LineRenderer>().positionCount);
    }

    [Fact]
    public void BothLinksLeaveTheScore()
    {
        Put(pillar, -3.5f, 1);
        Run(3);
        // The copy at 3.5 links red while the first pillar still links green.
        Put(Object.Instantiate(pillar.gameObject).transform, 3.5f, 1);
        Run(2);
        // The score is read after two frames with both links, then must stay unchanged for ten
        // more.
        float score = world.winSlider.value;
        Run(10);
        Assert.True(world.transmissionGreen && world.transmissionRed);
        Assert.Equal(score, world.winSlider.value);
    }

    [Fact]
    public void RandomSpawnCopiesAPrefabToASpawnPoint()
    {
        // No copy appears within 4.5 s, and exactly one appears by 5.5 s; Instantiate marks copies
        // with "(Clone)".
        Run(45);
        Assert.DoesNotContain(SceneManager.objects, o => o.name.EndsWith("(Clone)"));
        Run(10);
        GameObject spawned = SceneManager.objects.Single(o => o.name.EndsWith("(Clone)"));
        Assert.True(spawned.GetComponent<BombScript>() || spawned.GetComponent<Pillar>());
        Assert.Contains(spawned.transform.position, new[] { new Vector3(-2, 4, 0), new Vector3(2, 4, 0) });
    }

    [Fact]
    public void MainMenuButtonLoadsTheMenu()
    {
        // Calls the world's MainMenu handler directly, with no button involved.
        world.MainMenu();
        Assert.Equal("mainmenu", SceneManager.loadedScene);
        Assert.NotNull(GameObject.Find("Menu"));
    }
}
