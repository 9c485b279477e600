/*
 * Declares a class with an empty body that carries no data.
 */
namespace com.adjust.sdk
{
    public class AdjustEvent
    {
    }
}
