/*
 * Declares a class with an empty body that carries no data.
 */
namespace Wellezo.Zdk.ZLocalization.Serializer
{
    public class StringPackage
    {
    }
}
