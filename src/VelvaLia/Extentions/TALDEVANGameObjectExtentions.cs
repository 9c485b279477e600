using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelvaLia.Extentions
{
    /// <summary>
    /// Looks up components by an interface they implement.
    /// </summary>
    public static class TALDEVANGameObjectExtentions
    {
        /// <summary>
        /// The first component that implements T, else null.
        /// </summary>
        public static T GetInterface<T>(this GameObject gameObject) where T : class
        {
            return gameObject.GetInterfaces<T>().FirstOrDefault();
        }

        /// <summary>
        /// Every component that implements T, in component order.
        /// </summary>
        public static IEnumerable<T> GetInterfaces<T>(this GameObject gameObject) where T : class
        {
            return gameObject.GetComponents<Component>().OfType<T>();
        }
    }
}
