/*
 * Declares a class that has no fields, properties or methods.
 */
namespace com.adjust.sdk
{
    public class AdjustConfig
    {
    }
}
