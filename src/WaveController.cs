/*
 * Moves a wave right at a fixed speed, cycles its sprite frames loaded from Resources, and eases
 * its scale toward one; it disables itself once the scale is near one or after pushing a
 * Box-tagged object.
 */
using UnityEngine;

public class WaveController : MonoBehaviour {
	private const float speed = 5f;
	private const float growSpeed = 0.5f;
	private const float forcePower = 1000f;

	private float animateDelay = 0;
	private SpriteRenderer spriteRenderer;
	private Sprite[] sprites;
	private int spriteId = 0;

	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		sprites = Resources.LoadAll<Sprite>("Sprites/wave");
	}
	
	// Update is called once per frame
	void Update () {
		var deltaTime = Time.deltaTime;
		animateDelay += deltaTime;
		// The delay resets to zero each time, so this passes whenever deltaTime is positive, and
		// the sprite advances on every such frame.
		if (animateDelay > 0)
		{
			animateDelay = 0;
			spriteRenderer.sprite = sprites[spriteId];
			if (spriteId == (sprites.Length - 1))
			{
				spriteId = 0;
			} else
			{
				spriteId++;
			}
		}
		transform.Translate(Vector2.right * speed * deltaTime);
		transform.localScale = Vector2.Lerp(transform.localScale, Vector2.one, deltaTime * growSpeed);
		if (Vector2.Distance(transform.localScale, Vector2.one) < 0.2f)
		{
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag.Equals("Box"))
		{
			Vector2 start = transform.position;
			Vector2 end = collider.transform.position;
			Vector2 dir = end - start;
			Vector2 dirNormalized = dir / dir.magnitude;
			// The unit direction is scaled by 1000 / 10, giving a force of 100 from the wave's
			// centre toward the box's.
			collider.gameObject.GetComponent<Rigidbody2D>().AddForce(dirNormalized * forcePower / 10);
			gameObject.SetActive(false);
		}
	}
}
