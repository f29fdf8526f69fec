// Plays the engine's part: builds the scenes when they load, steps frames of 0.02 s, feeds mouse
// and keys, and plays each job of the game once, printing what the scripts computed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

const float frame = 0.02f;
float time = 0;
void Play(float seconds) { for (float end = time + seconds; time < end; time += frame) Engine.Step(frame); }
string Scene() => SceneManager.GetActiveScene().name;
GameObject[] Waves() => Enumerable.Range(0, 20).Select(i => GameObject.Find(i.ToString())).Where(g => g != null).ToArray();
Power power = Character.Instance.Power;

SceneManager.buildScenes = Scenes.Names;
SceneManager.sceneLoaded = Scenes.Build;
SceneManager.LoadScene(0);
Play(frame);
Console.WriteLine($"Splash: scene {Scene()} at start");
while (Scene() == "Splash")
    Play(frame);
Console.WriteLine($"Splash: scene {Scene()} after {time:0.00} s");

Play(frame);
Transform gun = GameObject.Find("Gun").transform;
Camera camera = Camera.main;
Vector3 gunOnView = camera.WorldToViewportPoint(gun.position);
Input.mousePosition = new Vector3((gunOnView.x + 0.2f) * camera.pixelWidth, (gunOnView.y + 0.05f) * camera.pixelHeight, 0);
Play(frame);
Console.WriteLine($"Aim: cursor right of the gun, gun turned to {gun.rotation.eulerAngles.z:0.0} degrees");

Input.leftButtonHeld = true;
Play(1.6f);
Console.WriteLine($"Charge: {power.ChargedPower:0.00} charged, PowerFill {GameObject.Find("PowerFill").GetComponent<UnityEngine.UI.Image>().fillAmount:0.00}");
Input.leftButtonHeld = false;
Play(0.8f);
Console.WriteLine($"Fire: {Waves().Length} waves fired, charge now {power.ChargedPower:0.00}");
foreach (GameObject wave in Waves())
    Console.WriteLine($"Waves: wave {wave.name} at ({wave.transform.position.x:0.00}, {wave.transform.position.y:0.00}), scale {wave.transform.localScale.x:0.00}");

GameObject box = GameObject.Find("Box");
Waves()[0].SendMessage("OnTriggerEnter2D", box.GetComponent<Collider2D>());
Vector2 force = box.GetComponent<Rigidbody2D>().totalForce;
Console.WriteLine($"Push: force on the box ({force.x:0.0}, {force.y:0.0}), {Waves().Length} waves left");

foreach ((string key, string wall) in new[] { ("DoorKey", "Wall"), ("PlatformKey", "Platform") })
{
    GameObject keyObject = GameObject.Find(key);
    Transform wallTransform = GameObject.Find(wall).transform;
    foreach (string contact in new[] { "OnTriggerEnter2D", "OnTriggerExit2D" })
    {
        keyObject.SendMessage(contact, box.GetComponent<Collider2D>());
        Play(8f);
        Console.WriteLine($"{key}: after {contact} of the box, {wall} y {wallTransform.position.y:0.00}, key alpha {keyObject.GetComponent<SpriteRenderer>().color.a}");
    }
}

Console.WriteLine($"Camera: x {camera.transform.position.x:0.00}, following the player at x {GameObject.Find("Player").transform.position.x:0.00}");

MovingPlatformMotor2D platform = GameObject.Find("MovingPlatform").GetComponent<MovingPlatformMotor2D>();
platform.velocity = new Vector2(1, 0.5f);
Play(1f);
Console.WriteLine($"Moving platform: at ({platform.position.x:0.00}, {platform.position.y:0.00}) after 1 s");

Console.WriteLine($"Frame count: 0.05 s is {PC2D.Globals.GetFrameCount(0.05f)} fixed steps");

Input.leftButtonHeld = true;
Play(0.3f);
Input.leftButtonHeld = false;
Input.keyPressed = KeyCode.R;
Play(frame);
Console.WriteLine($"Restart: scene {Scene()}, box force {GameObject.Find("Box").GetComponent<Rigidbody2D>().totalForce.x:0.0}, charge kept {power.ChargedPower:0.00}");
