/*
 * Moves the player along x at axis × 3 units per second and remembers the direction of the last
 * move, so -0.5 held for one second moves it 1.5 left and turns it left. Axis values under the
 * input threshold neither move nor turn it. Awake makes this object the shared Instance, with a
 * fresh Power.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    private const float speed = 3;

    #region Properties

    public static Character Instance { get; private set; }

    public Power Power { get; private set; }

    public bool IsFacingRight { get; private set; }

    #endregion

    #region Methods

    #region MonoBehaviour

    private void Awake()
    {
        Instance        = this;
        Power           = new Power();
        IsFacingRight   = true;
    }

    private void Update()
    {
        var axis = Input.GetAxis(PC2D.Input.HORIZONTAL);
        if (Mathf.Abs(axis) >= PC2D.Globals.INPUT_THRESHOLD)
        {
            IsFacingRight       = axis > 0;
            transform.position += Vector3.right * (axis * speed * Time.deltaTime);
        }
    }

    #endregion

    #endregion
}
