/*
 * Keeps the camera trailing the tagged player along x, offset toward the side the character faces,
 * while its own height stays fixed and z stays at -10.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    Transform player;
    Vector3 target;
    const float smooth = 5.0f;
    float distance;

    void Start()
    {
        // The lead is half the orthographic size, e.g. size 6 puts the target 3 units ahead.
        distance = GetComponent<Camera>().orthographicSize / 2.0f;
        player = GameObject.FindWithTag("Player").transform;
    }

    void Update()
    {
        if (Character.Instance.IsFacingRight)
            target = new Vector3(player.transform.position.x + distance, transform.position.y, -10);
        else
            target = new Vector3(player.transform.position.x - distance, transform.position.y, -10);

        // Each frame closes smooth*deltaTime of the remaining gap, about 0.08 at 60 fps, so the
        // camera eases in.
        transform.position = Vector3.Lerp(transform.position, target, smooth * Time.deltaTime);
    }
}
