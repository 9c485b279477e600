// Stand-in for DOTween's DG.Tweening.DOTween (DOTween can't be had here): it keeps the playing tweens
// and, like the real library, a hidden object whose Update advances them by scaled frame time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        class Updater : MonoBehaviour
        {
            void Update()
            {
                UpdateAll(Time.deltaTime);
            }

            void OnDestroy()
            {
                s_tweens.Clear();
            }
        }

        static readonly List<Tween> s_tweens = new List<Tween>();
        static Updater s_updater;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween tween)
        {
            if (s_updater == null)
                s_updater = new GameObject("[DOTween]").AddComponent<Updater>();
            s_tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            s_tweens.Remove(tween);
        }

        static void UpdateAll(float deltaTime)
        {
            foreach (Tween tween in s_tweens.ToArray())
            {
                tween.m_elapsed += deltaTime;
                tween.Goto(tween.m_elapsed);
                if (tween.m_elapsed >= tween.Duration)
                    s_tweens.Remove(tween);
            }
        }
    }
}
