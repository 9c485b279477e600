// Stand-in for DOTween's DG.Tweening.TweenExtensions (DOTween can't be had here): tweens play on their
// own, so Play only hands the tween back.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
