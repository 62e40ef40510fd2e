/*
 * Carries a wave along its own right direction at 10 units per second while its scale grows by 1
 * per second, and deactivates it once the scale reaches 1; a wave that starts at scale 0.1 lasts
 * about 0.9 s and covers about 9 units. Each collider tagged "Box" that it starts to overlap is
 * pushed 0.5 units in the same direction.
 */
using UnityEngine;

public class WaveController : MonoBehaviour
{
    private const float speed       = 10;
    private const float growth      = 1;
    private const float fullSize    = 1;
    private const float push        = 0.5f;

    #region Methods

    #region MonoBehaviour

    private void Update()
    {
        var deltaTime           = Time.deltaTime;
        var size                = transform.localScale.x + growth * deltaTime;
        transform.position     += transform.right * (speed * deltaTime);
        transform.localScale    = new Vector2(size, size);
        if (size >= fullSize)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag.Equals("Box"))
        {
            collider.transform.position += transform.right * push;
        }
    }

    #endregion

    #endregion
}
