namespace Wellezo.Core.Util
{
    public interface ITimer
    {
        /// <summary>
        /// RestartWithTime takes a new delay in seconds, like StartTimer.
        /// </summary>
        void Cancel();
        void RestartWithTime(float newTime);
    }
}
