/*
 * Works as a pressure switch. While an object tagged Box overlaps its trigger, the linked wall is
 * opened and the key sprite is hidden by zeroing its alpha. When the box leaves, the wall closes
 * and the sprite shows again. Meanwhile the sprite cycles through the frames loaded from the
 * doorKey resource folder.
 */
using UnityEngine;

public class DoorKeyController : MonoBehaviour
{
    public WallController wallController;
    float animateDelay;
	SpriteRenderer spriteRenderer;
    Sprite[] sprites;
    int spriteId;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Box"))
        {
            wallController.Open();
			// Only alpha changes; the tint's RGB is kept.
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0f);
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Box"))
        {
            wallController.Close();
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
        }
    }

	void Start () 
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		sprites = Resources.LoadAll<Sprite>("Sprites/doorKey");
	}

    void Update()
    {
        animateDelay += Time.deltaTime;

        if (animateDelay > 0f)
        {
            animateDelay = 0f;
            spriteRenderer.sprite = sprites[spriteId];

            // Wraps to frame 0 after the last frame so the animation loops.
            if (spriteId == sprites.Length - 1)
                spriteId = 0;
            else
                spriteId++;
        }
    }
}
