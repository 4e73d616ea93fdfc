/*
 * Builds the game's two scenes in code and registers them with the stub SceneManager under
 * "mainmenu" and "main". The menu setup makes a single object holding a MenuScript. The main setup
 * builds the ground, a WorldController wired to its slider, text and panel, the two radios, the
 * satellite, a pillar, two bombs, a crate, the two players linked to each other, and the world's
 * spawn templates and spawn points. Small helpers create each kind of object and return it, so a
 * call can be chained with a tag. Register must run before SceneManager.LoadScene, which looks
 * each setup up by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part in place of the engine's scene files: sets up the objects of "mainmenu" and
/// "main" with the game's own classes. Ground tops at y 0; neither radio reaches the satellite
/// alone, and a pillar set down at x -3.5 links the green one.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.setups["mainmenu"] = () => new GameObject("Menu").AddComponent<MenuScript>();
        SceneManager.setups["main"] = SetUpMain;
    }

    static void SetUpMain()
    {
        // Ground is 30 by 1, centred at (0, -0.5), so it spans x -15 to 15 and its top is at y 0,
        // the level that the other bodies below are placed on.
        Box(new GameObject("Ground"), 0, -0.5f, 30, 1);
        WorldController world = new GameObject("World").AddComponent<WorldController>();
        world.winSlider = new GameObject("WinSlider").AddComponent<Slider>();
        world.winText = new GameObject("WinText").AddComponent<Text>();
        world.winPanel = new GameObject("WinPanel");
        world.winPanel.AddComponent<Image>();
        // The panel starts inactive, so GameObject.Find and the frame loop skip it until something
        // calls SetActive(true).
        world.winPanel.SetActive(false);
        world.radioGreen = Radio("RadioGreen", -6, world);
        world.radioRed = Radio("RadioRed", 6, world);
        // Satellite is a 1 by 1 box at (0, 1), at the same height as the two radios.
        Box(new GameObject("Satellite"), 0, 1, 1, 1).tag = "connection";
        Pillar(new GameObject("Pillar"), -9);
        // Bomb centres sit at y 0.25 with radius 0.25, so each bomb rests on the ground top.
        Bomb(new GameObject("Bomb"), 4.5f);
        Bomb(new GameObject("Bomb (1)"), -1.7f);
        Box(new GameObject("Crate"), -1, 0.5f, 1, 1).tag = "destroyable";
        // Players are 1 by 1 boxes centred at y 0.5, with their bottoms on the ground; keys go in
        // the order left, right, jump, use.
        PlayerController green = Player("Green", -4, KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S);
        PlayerController red = Player("Red", 4, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow);
        // Each player holds a reference to the other, so both assignments are needed.
        green.anotherPlayer = red;
        red.anotherPlayer = green;
        // Prefab takes each template out of the scene list as soon as it is built, so frames, Find
        // and collider queries skip it until a copy is instantiated; both templates sit at x 0.
        world.stuffToRandomSpawn = new List<GameObject>
        {
            SceneManager.Prefab(Bomb(new GameObject("Bomb"), 0)),
            SceneManager.Prefab(Pillar(new GameObject("Pillar"), 0)),
        };
        // Spawn points are bare objects at (-2, 4) and (2, 4) with nothing but a position.
        world.placesToRandomSpawn = new List<GameObject> { Place("SpawnLeft", -2, 4), Place("SpawnRight", 2, 4) };
    }

    static GameObject Place(string name, float x, float y)
    {
        GameObject place = new GameObject(name);
        place.transform.position = new Vector2(x, y);
        return place;
    }

    /// <summary>
    /// The collider is centred on the position, so a box spans x ± width/2 and y ± height/2.
    /// </summary>
    static GameObject Box(GameObject gameObject, float x, float y, float width, float height)
    {
        gameObject.transform.position = new Vector2(x, y);
        gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return gameObject;
    }

    static Transform Radio(string name, float x, WorldController world)
    {
        // A radio gets no collider: only a position at height 1, the connection tag and the
        // renderers.
        Broadcaster radio = Place(name, x, 1).AddComponent<Broadcaster>();
        radio.gameObject.tag = "connection";
        radio.gameObject.AddComponent<SpriteRenderer>();
        radio.gameObject.AddComponent<LineRenderer>();
        radio.WC = world;
        return radio.transform;
    }

    static GameObject Pillar(GameObject pillar, float x)
    {
        // A 1 by 2 box centred at y 1 spans y 0 to 2, so the pillar stands on the ground.
        Box(pillar, x, 1, 1, 2).tag = "connection";
        pillar.AddComponent<Pillar>().broadcastRadius = 3.5f;
        pillar.AddComponent<Rigidbody2D>();
        pillar.AddComponent<SpriteRenderer>();
        return pillar;
    }

    static GameObject Bomb(GameObject bomb, float x)
    {
        bomb.transform.position = new Vector2(x, 0.25f);
        bomb.AddComponent<BombScript>();
        bomb.AddComponent<CircleCollider2D>().radius = 0.25f;
        bomb.AddComponent<Rigidbody2D>();
        return bomb;
    }

    static PlayerController Player(string name, float x, KeyCode left, KeyCode right, KeyCode jump, KeyCode use)
    {
        GameObject player = Box(new GameObject(name), x, 0.5f, 1, 1);
        player.tag = "player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.Move_left = left;
        controller.Move_right = right;
        controller.Jump = jump;
        controller.Use = use;
        return controller;
    }
}
