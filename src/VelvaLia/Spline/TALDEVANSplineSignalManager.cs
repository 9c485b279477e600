using UnityEngine;
using VelvaLia.Signals.Impl;

namespace VelvaLia.Spline
{
    /// <summary>
    /// The spline signals. Splines are edited outside any scene set-up too (in the editor, or while
    /// a scene is being built), so the manager makes itself on first use instead of waiting for a
    /// scene object to wake.
    /// </summary>
    public class TALDEVANSplineSignalManager : TALDEVANSignalManager
    {
        //! Emitted with the spline after every edit, once its end points and lengths are settled.
        public const string kSplineEdited = "kSplineEdited";

        static TALDEVANSplineSignalManager s_instance;

        public static TALDEVANSplineSignalManager Instance
        {
            get
            {
                // A destroyed instance (for example when its scene unloads) compares equal to null
                // and is replaced.
                if( s_instance == null )
                {
                    s_instance = new GameObject("Spline Signal Manager").AddComponent<TALDEVANSplineSignalManager>();
                    s_instance.AddSignal(kSplineEdited, new Signal<TALDEVANSpline>());
                }

                return s_instance;
            }
        }
    }
}
