namespace Wellezo.Zdk.ZLocalization.Pluralizer
{
    /// <summary>
    /// Determines the quantity representation for a given number.
    /// </summary>
    public interface IPluralizer {
        /// <summary>
        /// Determines which plural representation should be used according to the count that was passed.
        /// This is used when a string is translated with a number and the Token Formatter needs to determine
        /// which quantity to return.
        /// Example: 
        /// ForestRangers-message=<<fish-fc=@nfish&0=0%fish,1=%fish,MORE=%fishes>>
        /// 
        /// As you can see in the example above, there are different quantity forms (one, zero, more), which one to use
        /// depends on the language. You can read more about pluralizers in POST.
        /// </summary>
        /// <param name="count">number with which you are translating</param>
        /// <returns>a TokenFormatter String. Example: "0" indicates to use the quantity for "zero" according to the translation.</returns>
        string DeterminePluralType(double count);
    }
}
