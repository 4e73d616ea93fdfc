// The start: plays the host's part in place of the engine. It loads the scenes that Scenes sets up,
// holds keys frame by frame as two players would press them, lands what the physics would land and
// delivers the bomb's collision, and prints what the game's own objects show after each step.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene("mainmenu");
GameObject.Find("Menu").GetComponent<MenuScript>().PlayButton();
Say($"Play pressed: scene \"{SceneManager.loadedScene}\" loaded");

PlayerController green = GameObject.Find("Green").GetComponent<PlayerController>();
PlayerController red = GameObject.Find("Red").GetComponent<PlayerController>();
Transform pillar = GameObject.Find("Pillar").transform;
Transform bomb = GameObject.Find("Bomb").transform;
WorldController world = GameObject.Find("World").GetComponent<WorldController>();

// Each Run frame lasts 0.1 s, so A is held for 0.8 s of game time.
Run(8, KeyCode.A);
Say($"Green walks left (A) to {green.transform.position}");
Run(3, KeyCode.W);
// A frame with no keys releases W, so GetKeyUp sees it and a later W counts as a new press.
Run(1);
Say($"Green jumps (W) to {green.transform.position}; jump ready: {green.jumpReady}");
Land(green.transform, 0.5f);
Run(1);
Say($"Green lands at {green.transform.position}; jump ready: {green.jumpReady}");

// GetKeyDown holds only on the first held frame, so S gets one frame of its own before D.
Run(1, KeyCode.S);
Run(9, KeyCode.D);
Say($"Green picks up the pillar (S) and carries it right (D): Green at {green.transform.position}, pillar at {pillar.position}, carries: {green.doesCarry}");
Run(1, KeyCode.S);
Land(pillar, 1);
Run(3);
Say($"Green drops the pillar (S) at {pillar.position}; carries: {green.doesCarry}; green link: {world.transmissionGreen}, line through {world.radioGreen.GetComponent<LineRenderer>().positionCount} points");
Run(3, KeyCode.D);
Run(1, KeyCode.S);
Say($"Green walks on to {green.transform.position} and picks up a bomb (S); carries: {green.doesCarry}");

Run(1, KeyCode.DownArrow);
Run(2, KeyCode.LeftArrow);
// Left arrow in between releases Down, so this Down is a fresh press.
Run(1, KeyCode.DownArrow);
Say($"Red picks up a bomb (Down), turns left and throws it (Down): armed {bomb.GetComponent<BombScript>().active}, velocity {bomb.GetComponent<Rigidbody2D>().velocity}");
Run(3);
Land(bomb, 0.25f, -2.5f);
// No collision is simulated, so the host sends OnCollisionEnter2D itself with an empty
// Collision2D.
bomb.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
Say($"The bomb lands beside Green after its fuse and explodes: bomb gone: {!bomb}, Green can move: {green.canMove}, carries: {green.doesCarry}, crate gone: {!GameObject.Find("Crate")}");

// Spawns come from Random.Range, so frames run until either clone name appears.
while (GameObject.Find("Bomb(Clone)") == null && GameObject.Find("Pillar(Clone)") == null)
{
    Run(1);
}
GameObject spawned = GameObject.Find("Bomb(Clone)") ?? GameObject.Find("Pillar(Clone)");
Say($"A random spawn appears: {spawned.name} at {spawned.transform.position}; score {world.winSlider.value:0.00}");

// One-second frames, printing the score after each, until the win panel is active.
while (!world.winPanel.activeSelf)
{
    Engine.Frame(1);
    Say($"Score {world.winSlider.value:0.00} (green link: {world.transmissionGreen}, red link: {world.transmissionRed})");
}
Say($"The win panel shows \"{world.winText.text}\" in {world.winPanel.GetComponent<Image>().color}");

world.MainMenu();
Say($"Main menu pressed: scene \"{SceneManager.loadedScene}\" loaded");
GameObject.Find("Menu").GetComponent<MenuScript>().ExitButton();
Say($"Exit pressed: the game asked to quit: {Application.quitRequested}");

static void Run(int frames, params KeyCode[] keys)
{
    for (int i = 0; i < frames; i++)
    {
        Engine.Frame(0.1f, keys);
    }
}

// Puts a body down where the physics would have landed it.
static void Land(Transform body, float y, float? x = null) => body.position = new Vector2(x ?? body.position.x, y);

static void Say(string line) => System.Console.WriteLine("> " + line);
