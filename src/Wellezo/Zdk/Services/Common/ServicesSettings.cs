/*
 * Declares a class with an empty body that carries no data.
 */
namespace Wellezo.Zdk.Services.Common {
    public class ServicesSettings {
    }
}
