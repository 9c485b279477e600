namespace VelvaLia.Spline
{
    /// <summary>
    /// A trigger node command waiting for its delay to run out before it is sent to an evaluator's
    /// object.
    /// </summary>
    public class TALDEVANSplineDelayedCmd
    {
        public TALDEVANSplineCmd Command;
        public TALDEVANSplineEval Evaluator;
        //! Time.time at which the command is sent.
        public float SendTime;
    }
}
