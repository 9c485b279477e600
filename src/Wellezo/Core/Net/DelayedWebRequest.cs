/*
 * Declares a void delegate that takes a single bool argument named failure.
 */
namespace Wellezo.Core.Net
{
    public delegate void DelayedWebRequest(bool failure);
}
