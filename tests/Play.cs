using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state and Character.Instance are shared statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part for a test, as the example does.
static class Play
{
    public static Power Power => Character.Instance.Power;
    public static Transform Gun => GameObject.Find("Gun").transform;
    public static Collider2D Box => GameObject.Find("Box").GetComponent<Collider2D>();

    // Loads the scene afresh (the objects are built, not yet started), with a fresh charge,
    // facing right and no input.
    public static void Load(string scene)
    {
        Character.Instance.Power = new Power();
        Character.Instance.IsFacingRight = true;
        Input.leftButtonHeld = false;
        SceneManager.buildScenes = Scenes.Names;
        SceneManager.sceneLoaded = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Step(0.02f);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(0.02f);
    }

    // Steps frames until the condition holds; the frames it took.
    public static int FramesUntil(Func<bool> condition)
    {
        for (int frames = 0; frames < 1000; frames++, Engine.Step(0.02f))
            if (condition())
                return frames;
        throw new TimeoutException();
    }

    // Presses the left button, holds it for that many frames after the press, and releases it.
    public static void Charge(int heldFrames)
    {
        Input.leftButtonHeld = true;
        Frames(1 + heldFrames);
        Input.leftButtonHeld = false;
        Frames(1);
    }
}
