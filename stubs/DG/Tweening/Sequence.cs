// Stand-in for DOTween's DG.Tweening.Sequence (DOTween can't be had here): tweens and callbacks placed
// at absolute times; each tween starts from its target's value when the sequence reaches it.
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        class Item
        {
            public float m_time;
            public Tween m_tween;
            public TweenCallback m_callback;
            public bool m_done;
        }

        readonly List<Item> m_items = new List<Item>();

        internal Sequence()
        {
            DOTween.Add(this);
        }

        internal override float Duration
        {
            get { return m_items.Count == 0 ? 0f : m_items.Max(i => i.m_time + (i.m_tween == null ? 0f : i.m_tween.Duration)); }
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            m_items.Add(new Item { m_time = atPosition, m_tween = t });
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            m_items.Add(new Item { m_time = atPosition, m_callback = callback });
            return this;
        }

        internal override void Goto(float elapsed)
        {
            foreach (Item item in m_items.OrderBy(i => i.m_time).ToList())
            {
                if (item.m_done || elapsed < item.m_time)
                    continue;
                if (item.m_tween != null)
                {
                    item.m_tween.Goto(elapsed - item.m_time);
                    item.m_done = elapsed - item.m_time >= item.m_tween.Duration;
                }
                else
                {
                    item.m_done = true;
                    item.m_callback();
                }
            }
        }
    }
}
