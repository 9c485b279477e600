namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    public static class TALDEVANSplineMath
    {
        public static float SmoothEasyInAngle(float current, float target, float smoother, float tolerance) { throw new System.NotImplementedException("issue 4"); }
    }
}
