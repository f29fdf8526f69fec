// Plays the engine's part: builds the scenes when they load, steps frames of 0.02 s, feeds mouse
// and keys, and plays each job of the game once, printing what the scripts computed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Simulated seconds played so far, carried across every call to Play.
float time = 0;
// Steps 0.02 s frames while the running float total is short of the end, so Play(1.6f) gives about
// 80 frames.
void Play(float seconds) { for (float end = time + seconds; time < end; time += 0.02f) Engine.Step(0.02f); }
string Scene() => SceneManager.GetActiveScene().name;
// Read once; the restart line at the end prints this same object's charge.
Power power = Character.Instance.Power;

SceneManager.buildScenes = Scenes.Names;
SceneManager.sceneLoaded = Scenes.Build;
// Build index 0 is "Splash" in Scenes.Names. The load completes at the end of the first frame
// stepped, when Scenes.Build makes the objects.
SceneManager.LoadScene(0);
while (Scene() != "Level")
    Play(0.02f);
Console.WriteLine($"Splash: scene {Scene()} after {time:0.00} s");

// Objects built by a load only start in the following frame, so a frame runs before the gun is
// read.
Play(0.02f);
Transform gun = GameObject.Find("Gun").transform;
Camera camera = Camera.main;
Vector3 gunOnView = camera.WorldToViewportPoint(gun.position);
// The offsets are fractions of the view on each axis: 0.2 × 800 is 160 pixels right, and 0.05 ×
// 600 is 30 pixels up.
Input.mousePosition = new Vector3((gunOnView.x + 0.2f) * camera.pixelWidth, (gunOnView.y + 0.05f) * camera.pixelHeight, 0);
Input.leftButtonHeld = true;
Play(1.6f);
Console.WriteLine($"Aim: cursor right of the gun, gun turned to {gun.rotation.eulerAngles.z:0.0} degrees");
Console.WriteLine($"Charge: {power.ChargedPower:0.00} charged, PowerFill {GameObject.Find("PowerFill").GetComponent<UnityEngine.UI.Image>().fillAmount:0.00}");
Input.leftButtonHeld = false;
// Releasing fires waves a fifth of a second apart, so 0.8 s leaves time for them to appear.
Play(0.8f);
Console.WriteLine($"Fire: {Scenes.Waves().Length} waves fired, charge now {power.ChargedPower:0.00}");
foreach (Transform wave in Scenes.Waves().Select(g => g.transform))
    Console.WriteLine($"Waves: wave at ({wave.position.x:0.00}, {wave.position.y:0.00}), scale {wave.localScale.x:0.00}");

Collider2D box = GameObject.Find("Box").GetComponent<Collider2D>();
// The wave pushes the box away with a force of 100 and hides, so one fewer wave is found.
Scenes.Waves()[0].SendMessage("OnTriggerEnter2D", box);
Vector2 force = box.GetComponent<Rigidbody2D>().totalForce;
Console.WriteLine($"Push: force on the box ({force.x:0.0}, {force.y:0.0}), {Scenes.Waves().Length} waves left");

foreach ((string key, string wall) in new[] { ("DoorKey", "Wall"), ("PlatformKey", "Platform") })
    foreach (string contact in new[] { "OnTriggerEnter2D", "OnTriggerExit2D" })
    {
        GameObject.Find(key).SendMessage(contact, box);
        // The key's alpha goes to 0 when the box enters and back to 1 when it leaves; the wall
        // moves over frames, so its height is read after 8 s of them.
        Play(8f);
        Console.WriteLine($"{key}: {contact} of the box, {wall} y {GameObject.Find(wall).transform.position.y:0.00}, key alpha {GameObject.Find(key).GetComponent<SpriteRenderer>().color.a}");
    }

GameObject.Find("Player").transform.position = new Vector3(4, 0, 0);
Play(1f);
Console.WriteLine($"Camera: x {camera.transform.position.x:0.00}, player x {GameObject.Find("Player").transform.position.x:0.00}");

MovingPlatformMotor2D platform = GameObject.Find("MovingPlatform").GetComponent<MovingPlatformMotor2D>();
platform.velocity = new Vector2(1, 0.5f);
// Each frame runs one fixed step of velocity × 0.02, about one unit right and half a unit up in a
// second.
Play(1f);
Console.WriteLine($"Moving platform: at ({platform.position.x:0.00}, {platform.position.y:0.00}) after 1 s");
Console.WriteLine($"Frame count: 0.05 s is {PC2D.Globals.GetFrameCount(0.05f)} fixed steps");

Input.leftButtonHeld = true;
// About 15 held frames give under half a unit, so the release fires nothing and the charge stays.
Play(0.3f);
Input.leftButtonHeld = false;
// Input clears the key at the end of the frame. The reload completes at that frame's end and
// rebuilds the box with no force.
Input.keyPressed = KeyCode.R;
Play(0.02f);
Console.WriteLine($"Restart: scene {Scene()}, box force {GameObject.Find("Box").GetComponent<Rigidbody2D>().totalForce.x:0.0}, charge kept {power.ChargedPower:0.00}");
