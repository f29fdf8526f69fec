using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The game's scenes, built in code when they load, as the engine would from its scene files.
public static class Scenes
{
    public static readonly string[] Names = { "Splash", "Level" };

    public static void Build(Scene scene)
    {
        if (scene.name == "Splash")
            new GameObject("Splash", typeof(Splash));
        else if (scene.name == "Level")
            BuildLevel();
    }

    static void BuildLevel()
    {
        var player = new GameObject("Player") { tag = "Player" };
        var gun = Child("Gun", player, typeof(SpriteRenderer), typeof(GunController));
        Child("WaveSpawn", gun).transform.localPosition = new Vector3(1, 0, 0);
        new GameObject("PowerFill", typeof(Image));
        At(new GameObject("Box", typeof(Rigidbody2D), typeof(Collider2D)) { tag = "Box" }, 6, 0);
        var wall = At(new GameObject("Wall", typeof(WallController)), 8, 2);
        new GameObject("DoorKey", typeof(SpriteRenderer), typeof(DoorKeyController))
            .GetComponent<DoorKeyController>().wallController = wall.GetComponent<WallController>();
        var platform = At(new GameObject("Platform", typeof(WallController)), 12, 3);
        new GameObject("PlatformKey", typeof(SpriteRenderer), typeof(PlatformKeyController))
            .GetComponent<PlatformKeyController>().platformController = platform.GetComponent<WallController>();
        At(new GameObject("MovingPlatform", typeof(MovingPlatformMotor2D)), 16, 1);
        new GameObject("Restart", typeof(Restart));
        // Built last, so that the camera follows after the player's scripts have run in a frame;
        // it starts where it follows the player to.
        new GameObject("Camera", typeof(Camera), typeof(CameraController)) { tag = "MainCamera" }.transform.position = new Vector3(2.5f, 0, -10);
    }

    // The active waves, found by the names that the gun's wave pool gives them.
    public static GameObject[] Waves() =>
        Enumerable.Range(0, 20).Select(i => GameObject.Find(i.ToString())).Where(g => g != null).ToArray();

    static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        var child = new GameObject(name, components);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static GameObject At(GameObject g, float x, float y)
    {
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }
}
