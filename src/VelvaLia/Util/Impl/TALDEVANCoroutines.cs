/*
 * A coroutine that waits a delay in real time, ignoring Time.timeScale, and always yields at least
 * one frame.
 */
using UnityEngine;
using System.Collections;

namespace VelvaLia.Util.Impl {
    public static class TALDEVANCoroutines {

        public static IEnumerator WaitForUnscaledSeconds(float delay) {
            yield return null;

            while (( delay -= Time.unscaledDeltaTime ) > 0 ) {
                yield return null;
            }
        }
    }
}
