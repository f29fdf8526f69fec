/*
 * Checks the gun's aim, charge and firing in the Level scene. Each case loads the level afresh
 * through Play and drives the mouse through the Input statics between 0.02 s frames. AimAt places
 * the cursor relative to the gun in viewport units and reads the gun's angle after one frame. The
 * cases then read Power through Character.Instance, the PowerFill bar, the gun's sprite name and
 * the active waves, which Scenes.Waves finds by their pool names.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GunTests
{
    static float Fill => GameObject.Find("PowerFill").GetComponent<Image>().fillAmount;
    static string GunFrame => Play.Gun.GetComponent<SpriteRenderer>().sprite.name;

    // Puts the cursor at that offset from the gun, in viewport units, steps a frame and reads the
    // gun's angle.
    static float AimAt(float dx, float dy)
    {
        Camera camera = Camera.main;
        Vector3 gun = camera.WorldToViewportPoint(Play.Gun.position);
        // Equal offsets are equal fractions of the view, not equal pixels: 0.1 is 80 pixels across
        // and 60 up on the 800 × 600 camera.
        Input.mousePosition = new Vector3((gun.x + dx) * camera.pixelWidth, (gun.y + dy) * camera.pixelHeight, 0);
        Play.Frames(1);
        return Play.Gun.rotation.eulerAngles.z;
    }

    [Fact]
    public void Aim_turns_the_gun_toward_the_cursor_on_the_facing_side_only()
    {
        Play.Load("Level");
        Assert.Equal(45f, AimAt(0.1f, 0.1f), 3);

        // A cursor behind the facing side leaves the gun at its last angle.
        Assert.Equal(45f, AimAt(-0.1f, 0.2f), 3);
    }

    [Fact]
    public void Holding_the_button_charges_and_fills_the_power_bar()
    {
        Play.Load("Level");
        // Load leaves the objects unstarted; this frame starts them, so running scripts see the
        // press.
        Play.Frames(1);
        Input.leftButtonHeld = true;
        // 51 held frames are expected to give one unit of charge and a bar a fifth full.
        Play.Frames(51);

        Assert.True(Play.Power.IsCharging);
        Assert.Equal(1f, Play.Power.ChargedPower, 3);
        Assert.Equal(0.2f, Fill, 3);
    }

    [Fact]
    public void Releasing_fires_two_waves_a_unit_of_charge_from_the_spawn_point_in_the_gun_direction()
    {
        Play.Load("Level");
        AimAt(0.1f, 0.1f);
        // That is a press frame, 80 held frames and a release frame. The bar empties at once, and
        // the gun's frame goes from push_0 to push_1 on the next frame.
        Play.Charge(80);
        Assert.Equal(0f, Fill);
        Assert.Equal("push_0", GunFrame);
        Play.Frames(1);
        Assert.Equal("push_1", GunFrame);
        Play.FramesUntil(() => Scenes.Waves().Length == 1);
        Vector3 spawn = Play.Gun.GetChild(0).position;
        Assert.Equal(spawn.x, Scenes.Waves()[0].transform.position.x, 4);
        Assert.Equal(spawn.y, Scenes.Waves()[0].transform.position.y, 4);
        Play.Frames(50);

        // About 1.6 units of charge gives three waves here, each turned like the gun.
        Assert.Equal(3, Scenes.Waves().Length);
        Assert.All(Scenes.Waves(), wave => Assert.Equal(45f, wave.transform.rotation.eulerAngles.z, 3));
        Assert.Equal("push_0", GunFrame);
        Assert.Equal(0f, Play.Power.ChargedPower);
    }

    [Fact]
    public void A_charge_under_half_a_unit_fires_nothing_and_is_kept()
    {
        Play.Load("Level");
        // 20 held frames give 0.4, under the half unit needed to fire.
        Play.Charge(20);
        Play.Frames(50);

        Assert.Empty(Scenes.Waves());
        Assert.Equal(0.4f, Play.Power.ChargedPower, 3);
    }

    [Fact]
    public void An_overcharge_keeps_the_last_charge_and_fires_while_the_button_is_still_held()
    {
        var power = new Power();
        power.ChargedPower = 4.9f;
        // The setter refuses 5, keeps 4.9 and flags the overcharge.
        power.ChargedPower = 5f;
        Assert.Equal(4.9f, power.ChargedPower);
        Assert.True(power.HasOverCharged);

        Play.Load("Level");
        Input.leftButtonHeld = true;
        Play.FramesUntil(() => Play.Power.HasOverCharged);
        Assert.InRange(Play.Power.ChargedPower, 4.9f, 5f);
        // An overcharge stops charging on the next frame and fires without a release.
        Play.Frames(1);
        Assert.False(Play.Power.IsCharging);
        Play.FramesUntil(() => Scenes.Waves().Length == 1);

        Play.FramesUntil(() => Play.Power.ChargedPower == 0f);
        // Ten more frames with the button still held add no charge.
        Play.Frames(10);
        Assert.Equal(0f, Play.Power.ChargedPower);
    }

    [Fact]
    public void Waves_fire_one_per_fifth_of_a_second_and_the_charge_resets_with_the_last()
    {
        Play.Load("Level");
        Play.Charge(55);
        Play.FramesUntil(() => Scenes.Waves().Length == 1);
        Assert.Equal(1.1f, Play.Power.ChargedPower, 3);
        int between = Play.FramesUntil(() => Scenes.Waves().Length == 2);

        // 10 frames of 0.02 s make a fifth of a second; one frame more is allowed.
        Assert.InRange(between, 10, 11);
        Assert.Equal(0f, Play.Power.ChargedPower);
    }

    [Fact]
    public void Facing_left_the_aim_and_the_waves_turn_the_other_way()
    {
        Play.Load("Level");
        Character.Instance.IsFacingRight = false;
        Assert.Equal(0f, AimAt(0.1f, 0.1f), 3);

        Assert.Equal(315f, AimAt(-0.1f, 0.1f), 3);

        Play.Charge(30);
        Play.FramesUntil(() => Scenes.Waves().Length == 1);
        float wave = Scenes.Waves()[0].transform.rotation.eulerAngles.z;
        // Facing left, a wave faces opposite the gun: a gun at 315 gives (315 + 180) % 360 = 135.
        Assert.Equal((Play.Gun.rotation.eulerAngles.z + 180f) % 360f, wave, 3);
        Assert.InRange(wave, 90f, 180f);
    }
}
