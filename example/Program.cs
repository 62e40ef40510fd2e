// The start: does the engine's part. It builds scene 0 (the splash) and scene 1 (the level), loads scene 0,
// then reads one command a line, runs its frames and prints the state after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Both boxes are named "Box", so GameObject.Find can't tell them apart. Level stores them here
    /// (right at x = 4, left at -4) for Status to read.
    /// </summary>
    static GameObject rightBox, leftBox;

    public static void Main()
    {
        Start();
        // Runs until input ends, when ReadLine gives null. A rejected line prints an error and
        // runs no frames.
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Command(line) ? Status() : $"error: can't read \"{line}\"");
    }

    public static void Start()
    {
        // Must be set before LoadScene(0), which runs the builder at that index: index 0 makes a
        // lone Splash object, and index 1 runs Level.
        SceneManager.scenes = new Action[] { () => new GameObject("Splash", typeof(Splash)), Level };
        SceneManager.LoadScene(0);
    }

    // Passes one command's input in and runs its frames: S seconds of them for "wait S", else one.
    public static bool Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A word that isn't a number becomes NaN, which makes Takes fail: "aim 600 x" gives [600,
        // NaN] and is rejected.
        var numbers = words.Skip(1).Select(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        // Needs exactly count numbers, all finite, so "wait 1 2" and "wait Infinity" both fail.
        bool Takes(int count) => numbers.Length == count && numbers.All(float.IsFinite);
        var frames = 1;
        switch (words.FirstOrDefault())
        {
            // The axis stays at this value through later commands until "stop" sets it to 0.
            case "right" when Takes(0): Input.SetAxis(PC2D.Input.HORIZONTAL, 1); break;
            case "left" when Takes(0): Input.SetAxis(PC2D.Input.HORIZONTAL, -1); break;
            case "stop" when Takes(0): Input.SetAxis(PC2D.Input.HORIZONTAL, 0); break;
            case "aim" when Takes(2): Input.mousePosition = new Vector3(numbers[0], numbers[1], 0); break;
            // The one frame that follows is the only one that sees GetMouseButtonDown, because
            // Input.EndFrame clears it.
            case "press" when Takes(0): Input.SetMouseButton(true); break;
            case "release" when Takes(0): Input.SetMouseButton(false); break;
            // Frames are 0.02 s each and the count rounds up, as the tests show: 0.3 s gives 15
            // frames and 0.03 s gives 2. Negative times are rejected.
            case "wait" when Takes(1) && numbers[0] >= 0: frames = PC2D.Globals.GetFrameCount(numbers[0]); break;
            default: return false;
        }
        for (var i = 0; i < frames; i++) Host.Frame();
        return true;
    }

    public static string Status()
    {
        // Rounds to two places; adding 0f turns -0 into 0, so -0.001 prints "0" and not "-0".
        string Number(float value) => (MathF.Round(value, 2) + 0f).ToString(CultureInfo.InvariantCulture);
        string Point(Vector3 point) => $"({Number(point.x)}, {Number(point.y)})";
        string Of(string name) => Point(GameObject.Find(name).transform.position);
        string Alpha(string key) => Number(GameObject.Find(key).GetComponent<SpriteRenderer>().color.a);
        var (state, player) = ($"scene {SceneManager.activeScene}, time {Number(Time.time)}", Character.Instance);
        // On the splash only scene and time are reported, because the level's objects don't exist
        // there.
        if (SceneManager.activeScene != 1) return state;
        return $"{state}, player {Number(player.transform.position.x)} facing {(player.IsFacingRight ? "right" : "left")}, camera {Number(Camera.main.transform.position.x)}, " +
            $"aim {Point(GameObject.Find("Gun").transform.right)}, charge {Number(player.Power.ChargedPower)}, fill {Number(GameObject.Find("PowerFill").GetComponent<Image>().fillAmount)}, " +
            $"waves {Waves()}, boxes {Point(rightBox.transform.position)} {Point(leftBox.transform.position)}, wall {Of("Wall")}, platform {Of("Platform")}, keys {Alpha("DoorKey")} {Alpha("PlatformKey")}";
    }

    public static int Waves()
    {
        // With no pool yet the count is 0.
        var pool = GameObject.Find("pool")?.transform;
        return Enumerable.Range(0, pool?.childCount ?? 0).Count(i => pool.GetChild(i).gameObject.activeSelf);
    }

    static void Level()
    {
        new GameObject("Main Camera", typeof(Camera), typeof(CameraController)) { tag = "MainCamera" };
        var gun = new GameObject("Gun", typeof(SpriteRenderer), typeof(GunController)).transform;
        // The gun is made first and then put under the player. SetParent keeps its world position,
        // and from then on the gun moves with the player.
        gun.SetParent(new GameObject("Player", typeof(Character)) { tag = "Player" }.transform);
        // WaveSpawn sits 0.5 ahead of the gun on x and is parented to it, so it follows the gun's
        // rotation.
        At("WaveSpawn", 0.5f).transform.SetParent(gun);
        // Starts empty, whereas the Image default is 1.
        new GameObject("PowerFill", typeof(Image)).GetComponent<Image>().fillAmount = 0;
        (rightBox, leftBox) = (At("Box", 4, typeof(BoxCollider2D)), At("Box", -4, typeof(BoxCollider2D)));
        rightBox.tag = leftBox.tag = "Box";
        // Each key (at x 10 or -9) drives a slider further out (at 13 or -12); each box starts
        // between the player and its key.
        Key<DoorKeyController>("DoorKey", 10).wallController = Slider("Wall", 13);
        Key<PlatformKeyController>("PlatformKey", -9).platformController = Slider("Platform", -12);
    }

    static GameObject At(string name, float x, params Type[] components)
    {
        var gameObject = new GameObject(name, components);
        gameObject.transform.position = new Vector3(x, 0, 0);
        return gameObject;
    }

    static WallController Slider(string name, float x)
    {
        var slider = At(name, x, typeof(BoxCollider2D), typeof(MovingPlatformMotor2D), typeof(WallController)).GetComponent<WallController>();
        slider.openOffset = new Vector2(0, 3);
        return slider;
    }

    static T Key<T>(string name, float x)
    {
        var key = At(name, x, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(T));
        // Making it a trigger lets a box pushed onto the key raise OnTriggerEnter2D without solid
        // contact.
        key.GetComponent<BoxCollider2D>().isTrigger = true;
        return key.GetComponent<T>();
    }
}
