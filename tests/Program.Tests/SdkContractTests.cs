/*
 * Collects the types in the assembly holding FenroRiaSignalManager whose namespace starts with
 * Wellezo or equals com.adjust.sdk. Both named interfaces must be among them, and each
 * non-delegate class in the set may declare no public member other than constructors. No type
 * outside the set may implement one of its interfaces.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

// The SDK contracts.
public class SdkContractTests
{
    [Fact]
    public void SdkTypesAreContractsThatNothingInTheProjectImplements()
    {
        Type[] types = typeof(FenroRiaSignalManager).Assembly.GetTypes();
        Type[] sdk = types.Where(t => t.Namespace != null && (t.Namespace.StartsWith("Wellezo") || t.Namespace == "com.adjust.sdk")).ToArray();

        Assert.Contains(sdk, t => t.FullName == "com.adjust.sdk.IAdjust" && t.IsInterface);
        Assert.Contains(sdk, t => t.FullName == "Wellezo.Core.Net.IWebClient" && t.IsInterface);
        foreach (Type t in sdk.Where(t => t.IsClass && !typeof(Delegate).IsAssignableFrom(t)))
            Assert.DoesNotContain(t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly), m => !(m is ConstructorInfo));
        foreach (Type t in types.Except(sdk))
            Assert.DoesNotContain(t.GetInterfaces(), i => sdk.Contains(i));
    }
}
