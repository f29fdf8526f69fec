/*
 * Mirrors the door key: a Box inside its trigger opens the linked WallController and hides the key
 * sprite, and the box leaving closes it and restores full alpha. Its sprite loops through the
 * doorKey frames.
 */
using UnityEngine;

public class PlatformKeyController : MonoBehaviour
{
    public WallController platformController;
    float animateDelay;
	SpriteRenderer spriteRenderer;
    Sprite[] sprites;
    int spriteId;

	void OnTriggerEnter2D (Collider2D collider) 
    {
        if (collider.gameObject.tag.Equals("Box"))
        {
            platformController.Open();
			// Alpha 0 hides the sprite while its RGB tint is kept.
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0f);
		}
	}

	void OnTriggerExit2D(Collider2D collider)
	{
		if (collider.gameObject.tag.Equals("Box"))
		{
			platformController.Close();
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
		}
	}

	void Start () 
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		sprites = Resources.LoadAll<Sprite>("Sprites/doorKey");
	}

	void Update () 
	{
		animateDelay += Time.deltaTime;

		// The frame index advances on every pass and wraps to 0 after the last loaded sprite.
		if (animateDelay > 0f)
		{
			animateDelay = 0f;
			spriteRenderer.sprite = sprites[spriteId];

			if (spriteId == sprites.Length - 1)
				spriteId = 0;
			else
				spriteId++;
		}
    }
}
