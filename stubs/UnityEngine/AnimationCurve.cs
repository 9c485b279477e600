// Stand-in for UnityEngine.AnimationCurve (Unity can't be had here): its keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public int length
        {
            get { return keys.Length; }
        }
    }
}
