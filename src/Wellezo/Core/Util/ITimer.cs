/*
 * Handle returned by IThreadDispatcher.StartTimer, used to cancel it or restart it with a new
 * delay.
 */
namespace Wellezo.Core.Util
{
    public interface ITimer
    {
        void Cancel();
        void RestartWithTime(float newTime);
    }
}
