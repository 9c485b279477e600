// Stand-in for DOTween's DG.Tweening.Tween (DOTween can't be had here): something that plays over
// scaled frame time.
namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float m_elapsed;

        internal abstract float Duration { get; }

        // Puts the tween at that many seconds from its start.
        internal abstract void Goto(float elapsed);
    }
}
