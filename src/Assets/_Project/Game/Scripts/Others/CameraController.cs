/*
 * Keeps the camera leading the player (found by the Player tag) horizontally. Each frame it aims
 * half the orthographic size ahead on the side the Character faces, keeps its own height and z of
 * -10, and eases toward that point.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    private Transform player;
    private Vector3 target;
    private const float smooth = 5f;

    private float distance;

    // Use this for initialization
    void Start () {
        // An orthographic size of 5 gives a lead of 2.5 units in front of the player.
        distance = GetComponent<Camera>().orthographicSize/2;
        player = GameObject.FindWithTag("Player").transform;
    }
    
    // Update is called once per frame
    void Update () {
        if (Character.Instance.IsFacingRight)
        {
            target = new Vector3(player.transform.position.x + distance, transform.position.y, -10f);
        }
        else
        {
            target = new Vector3(player.transform.position.x - distance, transform.position.y, -10f);
        }
        // The factor is 5 × deltaTime, so at 60 fps about 8% of the remaining gap closes each
        // frame.
        transform.position = Vector3.Lerp(transform.position, target, smooth * Time.deltaTime);
    }
}
