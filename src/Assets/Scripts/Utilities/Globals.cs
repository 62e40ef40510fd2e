using UnityEngine;

namespace PC2D
{
    public class Globals
    {
        /// <summary>
        /// The minimum threshold for horizontal and vertical input to be considered pressed.
        /// </summary>
        public const float INPUT_THRESHOLD          = 0.5f;
        /// <summary>
        /// Additional threshold for how far the player wants to fall to count as a fast fall.
        /// </summary>
        public const float FAST_FALL_THRESHOLD      = INPUT_THRESHOLD;
        /// <summary>
        /// The bitmask for the environment layer of Unity.
        /// </summary>
        public const int ENV_MASK                   = 1 << 8;
        /// <summary>
        /// The name of the package for creating objects in Unity.
        /// </summary>
        public const string PACKAGE_NAME            = "PC2D";
        /// <summary>
        /// The minimum distance before performing a linecast. 0.01 is used so any float 
        /// that is equal or lower than this will be ignored, for there will be no hit. 
        /// Raycasting would have been used for this but it does not work with a z-axis of 0. 
        /// </summary>
        public const float MINIMUM_DISTANCE_CHECK   = 0.01f;

        #region Methods

        #region Time

        /// <summary>
        /// Gets the number of frames that would pass, given the passed time. 
        /// The number of frames will be rounded up if there's a float, due 
        /// to the non-constantness of the float value.
        /// </summary>
        /// <param name="time">The amount of time passed.</param>
        /// <returns>Amount of frames that pass in the time given.</returns>
        public static int GetFrameCount(float time)
        {
            // Counts fixed-update steps, so the result follows Time.fixedDeltaTime, not the render
            // frame rate.
            var value = time / Time.fixedDeltaTime;
            var roundedValue = Mathf.RoundToInt(value);
            // Float division can land just off a whole number, e.g. 0.1 / 0.02 giving 5.0000001;
            // Approximately keeps that at 5 instead of ceiling to 6. A real fraction rounds up:
            // 0.05 / 0.02 = 2.5 gives 3.
            if (Mathf.Approximately(value, roundedValue))   return roundedValue;
            else                                            return Mathf.CeilToInt(value);
        }

        #endregion

        #endregion
    }
}
