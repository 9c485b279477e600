using VelvaLia.Signals.Impl;

namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    public class TALDEVANSplineSignalManager : TALDEVANSignalManager
    {
        public static TALDEVANSplineSignalManager Instance { get { throw new System.NotImplementedException("issue 4"); } }
    }
}
