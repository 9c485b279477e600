/*
 * Declares a class with an empty body that carries no data.
 */
namespace Wellezo.Core.Net {
    public class WebResult {
    }
}
