/*
 * Declares a class that has no fields, properties or methods.
 */
namespace Wellezo.Zdk
{
    public class WellezoUsersession
    {
    }
}
