/*
 * Slides the object between its start position and a point four units lower: Open or Close picks
 * the target, and Update eases toward it.
 */
using UnityEngine;

public class WallController : MonoBehaviour {
	private Vector2 closedPosition;
	private Vector2 openedPosition;
	private Vector2 targetPosition;

	private const float smooth = 1f;

	private bool isAnimating = false;

	void Start () {
		closedPosition = transform.position;
		openedPosition = new Vector2(transform.position.x, transform.position.y - 4f);
	}

	void Update () {
		if (isAnimating)
		{
			// With smooth at 1, each frame covers about deltaTime of the remaining gap, so
			// movement slows near the target and snaps once within 0.01.
			transform.position = Vector2.Lerp(transform.position, targetPosition, smooth * Time.deltaTime);
			if (Vector2.Distance(transform.position, targetPosition) < 0.01f)
			{
				isAnimating = false;
				transform.position = targetPosition;
			}
		}
	}

	public void Open ()
	{
		targetPosition = openedPosition;
		isAnimating = true;
	}

	public void Close ()
	{
		targetPosition = closedPosition;
		isAnimating = true;
	}
}
