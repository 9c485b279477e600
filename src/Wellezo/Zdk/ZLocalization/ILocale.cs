using System.Globalization;

namespace Wellezo.Zdk.ZLocalization {
    /// <summary>
    /// Representation of a Locale. It's responsible to check the Language and Country for a given code.
    /// </summary>
    public interface ILocale {
        /// <summary>
        /// Locale's Language.
        /// </summary>
        string Language { get; }
        /// <summary>
        /// Locale's Country.
        /// </summary>
        string Country { get; }
        /// <summary>
        /// Locale's Code.
        /// </summary>
        string Code { get; set; }
        /// <see cref="CultureInfo"/>
        CultureInfo CultureInfo { get; }
        /// <summary>
        /// Indicates that the locale is RightToLeft or not
        /// </summary>
        bool IsRtl { get; }
    }
}
