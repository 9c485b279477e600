namespace VelvaLia.Math
{
    public static class TALDEVANMath
    {
        /// <summary>
        /// Moves current toward target by the fraction smooth, and returns target exactly once the
        /// result is within tolerance of it, so callers can wait for equality.
        /// </summary>
        public static float SmoothEasyIn(float current, float target, float smooth, float tolerance)
        {
            float next = current + (target - current) * smooth;
            if (System.Math.Abs(target - next) <= tolerance)
            {
                return target;
            }
            return next;
        }
    }
}
