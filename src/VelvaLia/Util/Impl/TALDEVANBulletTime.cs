/*
 * Runs a global slow-motion effect as a static state machine that must be ticked by calling Update
 * once per frame. It eases Time.timeScale toward a target, optionally holds it there, then eases
 * back to 1. Time.fixedDeltaTime is kept in step with the scale. The activate calls start only
 * from Off, ActivateOut starts only from blend-in or on, and Deactivate snaps straight back to
 * normal. If signals were set, they are emitted when blend-in reaches its target and when a
 * blend-out finishes.
 */
using VelvaLia.Math;
using VelvaLia.Signals.Api;
using UnityEngine;

namespace VelvaLia.Util.Impl {
    public class TALDEVANBulletTime {
        public enum BulletTimeMode {
            eBulletTimeOff = 0,
            eBulletTimeBlendIn = 1,
            eBulletTimeOn = 2,
            eBulletTimeBlendOut = 3
        }



        /// <summary>
        /// Starts as eBulletTimeOff, the enum's zero value.
        /// </summary>
        private static BulletTimeMode s_mode;
        /// <summary>
        /// Real seconds to stay in the On state; a negative value means stay until ActivateOut is
        /// called.
        /// </summary>
        private static float s_remainingTime;
        private static float s_smoothIn = 0.01f;
        private static float s_smoothOut = 0.01f;
        private static float s_tolerance = 0.001f;
        private static float s_target = 1.0f;
        private static IESPSignalManager s_signalManager;
        private static string s_blendInCompleteSignal = string.Empty;
        private static string s_blendOutCompleteSignal = string.Empty;

        public static BulletTimeMode Mode {
            get { return s_mode; }
        }

        public static bool Active {
            get { return s_mode != BulletTimeMode.eBulletTimeOff; }
        }

        public static void SetBlendCompleteSignals(IESPSignalManager signalManager, string blendInCompleteSignal, string blendOutCompleteSignal) {
            s_signalManager = signalManager;
            s_blendInCompleteSignal = blendInCompleteSignal;
            s_blendOutCompleteSignal = blendOutCompleteSignal;
        }

        public static void Update() {
            if (s_mode == BulletTimeMode.eBulletTimeBlendIn) {
                Time.timeScale = TALDEVANMath.SmoothEasyIn(Time.timeScale, s_target, s_smoothIn, s_tolerance);
                // The physics step scales with time: at a 60 fps target and scale 0.25, this gives
                // 1/60 * 0.25, about 0.0042 s.
                Time.fixedDeltaTime = 1f /  Application.targetFrameRate * Time.timeScale;

                // An exact equality test, so the blend ends only once SmoothEasyIn returns exactly
                // the target.
                if (Time.timeScale == s_target) {
                    s_mode = BulletTimeMode.eBulletTimeOn;

                    if (s_signalManager != null) {
                        s_signalManager.EmitSignal(s_blendInCompleteSignal);
                    }
                }
            } else if (s_mode == BulletTimeMode.eBulletTimeOn) {
                // A negative remaining time, set by ActivateIn, skips the countdown, so On lasts
                // until ActivateOut is called.
                if (s_remainingTime >= 0f) {
                    // Unscaled time makes the hold last real seconds, however slow the game runs.
                    s_remainingTime -= Time.unscaledDeltaTime;

                    if ( s_remainingTime <= 0f) {
                        s_mode = BulletTimeMode.eBulletTimeBlendOut;
                        s_target = 1f;
                    }
                }
            } else if (s_mode == BulletTimeMode.eBulletTimeBlendOut) {
                Time.timeScale = TALDEVANMath.SmoothEasyIn(Time.timeScale, s_target, s_smoothOut, s_tolerance);
                Time.fixedDeltaTime = 1f / Application.targetFrameRate * Time.timeScale;

                if (Time.timeScale == s_target) {
                    // The mode is still BlendOut at this point, so Deactivate emits the blend-out
                    // signal.
                    Deactivate();
                }
            }
        }

        /// <summary>
        /// Calls are ignored unless bullet time is Off. After blending in, it holds for duration
        /// seconds, then blends back to 1 using smoothOut.
        /// </summary>
        public static void ActivateWithDuration(float duration, float target, float smoothIn, float smoothOut, float tolerance) {
            if (s_mode == BulletTimeMode.eBulletTimeOff) {
                s_mode = BulletTimeMode.eBulletTimeBlendIn;
                s_remainingTime = duration;
                s_target = target;
                s_smoothIn = smoothIn;
                s_smoothOut = smoothOut;
                s_tolerance = tolerance;
            }
        }

        /// <summary>
        /// Starts an open-ended slowdown, only from Off; it ends through ActivateOut or Deactivate.
        /// </summary>
        public static void ActivateIn(float target, float smooth, float tolerance) {
            if (s_mode == BulletTimeMode.eBulletTimeOff) {
                s_mode = BulletTimeMode.eBulletTimeBlendIn;
                s_remainingTime = -1f;
                s_target = target;
                s_smoothIn = smooth;
                s_tolerance = tolerance;
            }
        }

        /// <summary>
        /// Can interrupt a blend-in partway, easing back to 1 from the current scale.
        /// </summary>
        public static void ActivateOut(float smooth, float tolerance) {
            if (s_mode == BulletTimeMode.eBulletTimeBlendIn || s_mode == BulletTimeMode.eBulletTimeOn) {
                s_mode = BulletTimeMode.eBulletTimeBlendOut;
                s_remainingTime = -1f;
                s_target = 1f;
                s_smoothOut = smooth;
                s_tolerance = tolerance;
            }
        }

        public static void Deactivate() {
            // The signal fires only when a blend-out is ending; calling this from any other mode
            // resets without it.
            if (s_mode == BulletTimeMode.eBulletTimeBlendOut && s_signalManager != null) {
                s_signalManager.EmitSignal(s_blendOutCompleteSignal);
            }

            s_mode = BulletTimeMode.eBulletTimeOff;
            // Restores normal time at once, with no easing.
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 1f / Application.targetFrameRate;
        }
    }
}
