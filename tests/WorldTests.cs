/*
 * Checks scene flow, the camera, waves, keys and the moving platform by loading scenes through
 * Play and stepping 0.02 s frames. Wave cases load "Empty", a name Scenes.Build builds nothing
 * for, and make waves with WaveManager directly. Contacts are delivered with SendMessage rather
 * than by physics. Forces are read from Rigidbody2D.totalForce, which adds up every push. Frame
 * counts stand for time, at 50 frames a second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    [Fact]
    public void The_splash_gives_way_to_build_scene_one_after_five_seconds()
    {
        Play.Load("Splash");
        // The splash objects start in the first of these frames, so after 245 frames (4.9 s) the
        // splash still shows; by 255 frames (5.1 s) the level has loaded.
        Play.Frames(245);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Play.Frames(10);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void R_reloads_the_active_scene_afresh_and_the_character_keeps_its_charge()
    {
        Play.Load("Level");
        // Scripts start in this frame, so the R key reaches a running Restart.
        Play.Frames(1);
        GameObject box = GameObject.Find("Box");
        Play.Power.ChargedPower = 0.3f;
        Input.keyPressed = KeyCode.R;
        // The key lasts only this frame. The reload completes at its end and builds a new Box,
        // while the charge read through Character.Instance is expected to stay.
        Play.Frames(1);

        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.NotSame(box, GameObject.Find("Box"));
        Assert.Equal(0.3f, Play.Power.ChargedPower);
    }

    [Fact]
    public void The_camera_eases_ahead_of_the_player_in_the_facing_direction()
    {
        Play.Load("Level");
        // The player moves to x 10 while the camera is still at its built x of 2.5.
        GameObject.Find("Player").transform.position = new Vector3(10, 3, 0);
        Transform camera = Camera.main.transform;
        Play.Frames(1);
        // The numbers fit a target 2.5 ahead of the player, closed by a tenth of the gap each
        // frame: 2.5 + 0.1 × (12.5 − 2.5) = 3.5. The camera's y and z do not follow.
        Assert.Equal(3.5f, camera.position.x, 4);
        Assert.Equal(0f, camera.position.y);
        Assert.Equal(-10f, camera.position.z);

        Character.Instance.IsFacingRight = false;
        Play.Frames(1);
        // Facing left puts the target behind the player: 3.5 + 0.1 × (7.5 − 3.5) = 3.9.
        Assert.Equal(3.9f, camera.position.x, 4);
    }
}

public class WaveTests
{
    [Fact]
    public void A_wave_moves_along_its_facing_grows_cycles_its_frames_and_hides_near_full_scale()
    {
        // Nothing is built for this scene name, so only the objects made below exist.
        Play.Load("Empty");
        new WaveManager().CreateWave(new Vector2(1, 2), Quaternion.Euler(0, 0, 90));
        Transform wave = GameObject.Find("0").transform;
        // A new wave starts at a tenth of full scale.
        Assert.Equal(0.1f, wave.localScale.x);
        Play.Frames(1);

        Assert.Equal(1f, wave.position.x, 4);
        // One frame moves the wave 0.1 along its 90° facing, from y 2 to 2.1, and grows its scale
        // to 0.109; its sprite frames alternate every frame.
        Assert.Equal(2.1f, wave.position.y, 4);
        Assert.Equal(0.109f, wave.localScale.x, 4);
        Assert.Equal("wave_0", wave.GetComponent<SpriteRenderer>().sprite.name);
        Play.Frames(1);
        Assert.Equal("wave_1", wave.GetComponent<SpriteRenderer>().sprite.name);
        Play.Frames(1);
        Assert.Equal("wave_0", wave.GetComponent<SpriteRenderer>().sprite.name);

        Play.FramesUntil(() => !wave.gameObject.activeInHierarchy);
        // The wave hides once its x and y scale lie between 0.19 and 0.2 away from (1, 1).
        Assert.InRange(Vector2.Distance(wave.localScale, Vector2.one), 0.19f, 0.2f);
    }

    [Fact]
    public void The_pool_places_nothing_when_all_twenty_waves_are_active()
    {
        Play.Load("Empty");
        var manager = new WaveManager();
        // The pool has twenty named waves, "0" to "19"; the twenty-first call finds none free, so
        // no wave appears at x 20.
        for (int i = 0; i < 21; i++)
            manager.CreateWave(new Vector2(i, 0), Quaternion.Euler(0, 0, 0));

        Assert.Equal(20, Scenes.Waves().Length);
        Assert.DoesNotContain(Scenes.Waves(), wave => wave.transform.position.x == 20);
    }

    [Fact]
    public void A_wave_touching_a_box_pushes_it_away_with_a_force_of_100_and_hides()
    {
        Play.Load("Level");
        new WaveManager().CreateWave(new Vector2(3, 4), Quaternion.Euler(0, 0, 0));
        GameObject wave = GameObject.Find("0");
        wave.SendMessage("OnTriggerEnter2D", Play.Box);

        Vector2 force = Play.Box.GetComponent<Rigidbody2D>().totalForce;
        // From the wave at (3, 4) to the box at (6, 0) is (3, −4), of length 5; scaled to 100,
        // that is (60, −80).
        Assert.Equal(60f, force.x, 3);
        Assert.Equal(-80f, force.y, 3);
        Assert.False(wave.activeInHierarchy);
    }
}

public class KeyTests
{
    [Theory]
    [InlineData("DoorKey", "Wall")]
    [InlineData("PlatformKey", "Platform")]
    public void A_box_on_the_key_opens_its_wall_and_hides_the_key_and_leaving_undoes_both(string key, string wall)
    {
        Play.Load("Level");
        Play.Frames(1);
        SpriteRenderer keySprite = GameObject.Find(key).GetComponent<SpriteRenderer>();
        Transform wallTransform = GameObject.Find(wall).transform;
        float closed = wallTransform.position.y;
        // Both keys use the doorKey frames, which alternate every frame.
        Assert.Equal("doorKey_0", keySprite.sprite.name);
        Play.Frames(1);
        Assert.Equal("doorKey_1", keySprite.sprite.name);
        Play.Frames(1);
        Assert.Equal("doorKey_0", keySprite.sprite.name);

        keySprite.gameObject.SendMessage("OnTriggerEnter2D", Play.Box);
        Assert.Equal(0f, keySprite.color.a);
        Play.Frames(1);
        // The wall starts moving at once, 0.05 to 0.1 units in the first frame, and after 500
        // frames stands exactly 4 lower.
        Assert.InRange(wallTransform.position.y, closed - 0.1f, closed - 0.05f);
        Play.Frames(500);
        Assert.Equal(closed - 4f, wallTransform.position.y);

        // Leaving shows the key again and brings the wall back to exactly its closed height.
        keySprite.gameObject.SendMessage("OnTriggerExit2D", Play.Box);
        Assert.Equal(1f, keySprite.color.a);
        Play.Frames(500);
        Assert.Equal(closed, wallTransform.position.y);
    }

    [Fact]
    public void Keys_and_waves_ignore_objects_not_tagged_box()
    {
        Play.Load("Level");
        Play.Frames(1);
        // A new object's tag is "Untagged", so keys and waves are expected to leave it alone.
        Collider2D rock = new GameObject("Rock", typeof(Rigidbody2D), typeof(Collider2D)).GetComponent<Collider2D>();
        foreach (string key in new[] { "DoorKey", "PlatformKey" })
            GameObject.Find(key).SendMessage("OnTriggerEnter2D", rock);
        new WaveManager().CreateWave(Vector2.zero, Quaternion.Euler(0, 0, 0));
        GameObject.Find("0").SendMessage("OnTriggerEnter2D", rock);
        float wall = GameObject.Find("Wall").transform.position.y, platform = GameObject.Find("Platform").transform.position.y;
        Play.Frames(5);

        Assert.Equal(1f, GameObject.Find("DoorKey").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1f, GameObject.Find("PlatformKey").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(wall, GameObject.Find("Wall").transform.position.y);
        Assert.Equal(platform, GameObject.Find("Platform").transform.position.y);
        Assert.Equal(0f, rock.GetComponent<Rigidbody2D>().totalForce.magnitude);
        Assert.True(GameObject.Find("0").activeInHierarchy);
    }
}

public class PlatformTests
{
    [Fact]
    public void A_moving_platform_moves_by_its_velocity_each_fixed_step_once_one_is_set()
    {
        Play.Load("Level");
        var platform = GameObject.Find("MovingPlatform").GetComponent<MovingPlatformMotor2D>();
        // Without a velocity the platform stays put.
        Vector2 start = platform.position;
        Play.Frames(1);
        Assert.Equal(start, platform.position);

        platform.velocity = new Vector2(1, -2);
        Play.Frames(1);
        // One fixed step of 0.02 s moves the platform by velocity × 0.02, here (0.02, −0.04);
        // previousPosition holds where the step began.
        Assert.Equal(start.x + 0.02f, platform.position.x, 4);
        Assert.Equal(start.y - 0.04f, platform.position.y, 4);
        Assert.Equal(start, platform.previousPosition);
    }

    [Fact]
    public void Setting_the_position_moves_the_platform_there_and_stops_it()
    {
        Play.Load("Level");
        var platform = GameObject.Find("MovingPlatform").GetComponent<MovingPlatformMotor2D>();
        platform.velocity = new Vector2(1, 0);
        Play.Frames(1);
        Vector2 before = platform.position;
        platform.position = new Vector2(5, 5);
        // Five frames later the platform is still at (5, 5), so setting the position stopped it;
        // previousPosition is where it was before the set.
        Play.Frames(5);

        Assert.Equal(new Vector2(5, 5), platform.position);
        Assert.Equal(before, platform.previousPosition);
    }

    [Fact]
    public void Frame_count_rounds_seconds_up_to_whole_fixed_steps_and_takes_a_near_whole_quotient_as_exact()
    {
        // 0.05 s is 2.5 steps of 0.02 s, rounded up to 3.
        Assert.Equal(3, PC2D.Globals.GetFrameCount(0.05f));
        // 0.18f / 0.02f is 9.000001 in floats.
        Assert.Equal(9, PC2D.Globals.GetFrameCount(0.18f));
    }
}
