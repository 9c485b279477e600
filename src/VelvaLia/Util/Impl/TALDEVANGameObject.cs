/*
 * Thin static wrappers around UnityEngine.Object.Destroy and DestroyImmediate that pass the delay
 * in seconds and the asset flag through unchanged.
 */
using System;
using UnityEngine;

namespace VelvaLia.Util.Impl {
    public class TALDEVANGameObject {
        
        public static void Exterminate(UnityEngine.Object _obj, float _t = 0) {
            UnityEngine.Object.Destroy(_obj, _t);
        }

        public static void ExterminateImmediate(UnityEngine.Object _obj, bool _allowDestroyingAssets = false) {
            UnityEngine.Object.DestroyImmediate(_obj, _allowDestroyingAssets);
        }
    }
}
