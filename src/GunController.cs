/*
 * Turns a mouse hold into a burst of pushed waves. Pressing the left button starts charging on the
 * character's Power. Holding adds elapsed time to ChargedPower and mirrors it on the PowerFill
 * image. Release or overcharge sets a wave count, and Update then emits one wave every 0.2 s
 * through WaveManager from the first child's position, animating the push sprites. After the last
 * wave the sprite and charge are reset.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
    WaveManager waveManager;
    Transform waveSpawnTransform;
    UnityEngine.UI.Image powerFill;
    float waveDelay;
    int wavesRemaining;
    SpriteRenderer gunSprite;
    Sprite[] sprites;
    int spriteId;
    float animateDelay;

    private Character GetCharacter { get { return Character.Instance; } }
    /// <summary>
    /// Subtracting 180 turns the b-to-a direction into a-to-b: with the mouse straight right of the
    /// gun, Atan2 gives 180, so the result is 0.
    /// </summary>
    private float GetAngleBetweenTwoPoints(Vector3 a, Vector3 b) { return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg - 180; }

    private float GetPowerFill
    {
        get
        {
            // The ratio is clamped to 0..1, the range of Image.fillAmount.
            float ratio = GetCharacter.Power.ChargedPower / Power.maxChargedPower;

            if (ratio >= 1f)
                return 1f;
            else if(ratio <= 0f)
                return 0f;
            else
                return ratio;
        }
    }

    void Start()
    {
        waveManager = new WaveManager();
        powerFill = GameObject.Find("PowerFill").GetComponent<UnityEngine.UI.Image>();
        waveSpawnTransform = transform.GetChild(0);
        gunSprite = GetComponent<SpriteRenderer>();
        sprites = Resources.LoadAll<Sprite>("Sprites/push");
    }

    void Update()
    {
        float dt = Time.deltaTime;
        UpdateRotation();
        UpdatePush();

        if (wavesRemaining > 0)
        {
            waveDelay += dt;
            animateDelay += dt;

            if(animateDelay > 0f)
            {
                animateDelay = 0f;
                gunSprite.sprite = sprites[spriteId];

                if (spriteId == sprites.Length - 1)
                    spriteId = 0;
                else
                    spriteId++;
            }

            if (waveDelay > 0.2f)
            {
                PushWave();
                waveDelay = 0;
            }

            // EndWave runs in the same frame as the last PushWave.
            if (wavesRemaining <= 0)
                EndWave();
        }
    }

    void UpdateRotation()
    {
        // Both points are in viewport space, so their x values compare directly.
        Vector2 pos = Camera.main.WorldToViewportPoint(transform.position);
        Vector2 dir = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        float angle = GetAngleBetweenTwoPoints(pos, dir);

        // The gun turns only while the cursor is on the facing side; otherwise it keeps its last
        // rotation.
        if (GetCharacter.IsFacingRight)
        {
            if (pos.x < dir.x)
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
        else
        {
            if (pos.x > dir.x)
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle - 180f));
        }
    }

    void UpdatePush()
    {
        // The press frame only sets IsCharging; charge starts building on the next frame.
        if (Input.GetMouseButtonDown(0))
            GetCharacter.Power.IsCharging = true;
        else if (GetCharacter.Power.IsCharging)
        {
            if (GetCharacter.Power.HasOverCharged)
                StartWave();
            else if (Input.GetMouseButton(0))
            {
                GetCharacter.Power.ChargedPower += Time.deltaTime;
                powerFill.fillAmount = GetPowerFill;
            }
            else if (Input.GetMouseButtonUp(0))
                StartWave();
        }
    }


    void StartWave()
    {
        powerFill.fillAmount = 0f;
        GetCharacter.Power.IsCharging = false;
        // The cast truncates, e.g. 1.3 power gives 2 waves and 0.4 gives 0, so no burst runs.
        wavesRemaining = (int)(GetCharacter.Power.ChargedPower * 2);
    }

    void EndWave()
    {
        gunSprite.sprite = sprites[0];
        GetCharacter.Power.ResetCharge();
    }

    void PushWave()
    {
        wavesRemaining--;
        Quaternion rot = transform.rotation;

        // When facing left, adding 180 degrees undoes the offset applied in UpdateRotation.
        if (!Character.Instance.IsFacingRight)
            rot *= Quaternion.Euler(0f, 0f, 180f);

        waveManager.CreateWave(waveSpawnTransform.position, rot);
    }
}
