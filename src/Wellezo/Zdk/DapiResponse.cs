/*
 * Declares a class with an empty body that carries no data.
 */
namespace Wellezo.Zdk
{
    public class DapiResponse
    {
    }
}
