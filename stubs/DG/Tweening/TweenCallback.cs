// Stand-in for DOTween's DG.Tweening.TweenCallback (DOTween can't be had here).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
