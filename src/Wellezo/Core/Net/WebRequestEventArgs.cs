/*
 * Declares an event-argument type that adds nothing to System.EventArgs.
 */
namespace Wellezo.Core.Net {
    public class WebRequestEventArgs : System.EventArgs {
    }
}
