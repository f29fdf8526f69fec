/*
 * Holds the shared constants of the PC2D namespace (input axis and button names, thresholds, a
 * layer mask) and a helper that converts a duration in seconds into a whole number of fixed
 * physics steps.
 */
using UnityEngine;

namespace PC2D
{
    public class Input {
        public const string HORIZONTAL = "Horizontal";
        public const string VERTICAL = "Vertical";
        public const string JUMP = "Jump";
        public const string DASH = "Fire1";
    }

	public class Globals {
        // Consts
        public const float INPUT_THRESHOLD = 0.5f;
        public const float FAST_FALL_THRESHOLD = 0.5f;
        /// <summary>
        /// Bit mask that selects only physics layer 8.
        /// </summary>
        public const int ENV_MASK = 1 << 8;
        public const string PACKAGE_NAME = "PC2D";
        public const float MINIMUM_DISTANCE_CHECK = 0.01f;

        /// <summary>
        /// Rounds up to the next whole fixed step unless the quotient is already within float
        /// tolerance of an integer; with a 0.02 step, 0.1 seconds gives about 5 and stays 5, while
        /// 0.05 gives 2.5 and becomes 3.
        /// </summary>
        public static int GetFrameCount(float time)
        {
            float frames = time / Time.fixedDeltaTime;

            int frameCount = Mathf.RoundToInt(frames);

            if (Mathf.Approximately(frames, frameCount))
            {
                return frameCount;
            }
            else
            {
                return Mathf.CeilToInt(frames);
            }
        }
    }

}
