using VelvaLia.Math;

namespace VelvaLia.Spline
{
    public static class TALDEVANSplineMath
    {
        /// <summary>
        /// Eases the angle current toward target (both in radians) as TALDEVANMath.SmoothEasyIn does,
        /// the shortest way round: the difference is first brought into -PI..PI, so easing from 350
        /// to 10 degrees goes up through 360 rather than back down.
        /// </summary>
        public static float SmoothEasyInAngle(float current, float target, float smoother, float tolerance)
        {
            float diff = (float)System.Math.IEEERemainder(target - current, 2.0 * System.Math.PI);

            return TALDEVANMath.SmoothEasyIn(current, current + diff, smoother, tolerance);
        }

        /// <summary>
        /// Whether a step from prevT to curT, either way along a spline, reached or went past t. The
        /// place the step starts from does not count, so a node is passed once, not again on the step
        /// that leaves it.
        /// </summary>
        public static bool Passed(float prevT, float curT, float t)
        {
            return (prevT < t && curT >= t) || (prevT > t && curT <= t);
        }
    }
}
