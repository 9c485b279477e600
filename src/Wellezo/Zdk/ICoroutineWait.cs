namespace Wellezo.Zdk
{
    /// <summary>
    /// Interface for a coroutine to allow cancellation.
    /// </summary>
    public interface ICoroutineWait
    {
        /// <summary>
        /// Did this coroutine finish already?
        /// </summary>
        bool IsDone();

        /// <summary>
        /// Cancels the coroutine.
        /// </summary>
        void Cancel();
    }
}
