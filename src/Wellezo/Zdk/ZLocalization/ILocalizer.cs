using System.Collections.Generic;

namespace Wellezo.Zdk.ZLocalization {
    /// <summary>
    /// Represents a Wellezo Localizer to be used by the engine towards localizing a game.
    /// </summary>
    public interface ILocalizer {
        /// <summary>
        /// Current localizer's Locale.
        /// </summary>
        ILocale Locale { get; }

        /// <see cref="ILocale.Code"/>
        string LocaleCode { get; }

        /// <see cref="ILocale.Language"/>
        string Language { get; }


        /// <see cref="ILocale.IsRtl"/>
        bool LocaleIsRtl { get; }

        /// <summary>
        /// Retrieves the translated string.
        /// </summary>
        /// <param name="pkg">Package name (stringstable file name).</param>
        /// <param name="key">Key to find the string within package.</param>
        /// <param name="replacements">Optional replacements.</param>
        /// <returns>Translated string, if not found, the key is returned.</returns>
        string T(string pkg, string key, Dictionary<string, object> replacements = null);

        /// <see cref="Localizer.TK(string, string, string, int)"/>
        ILocalizerToken TK(string pkg, string key, string attributes = null, int count = -1);

        /// <see cref="Localizer.TN(string, string)"/>
        ILocalizerToken TN(string name, string gender = null);

        /// <see cref="Localizer.TS(string)"/>
        ILocalizerToken TS(string gender);

        /// <summary>
        /// Translates a key in a given package.
        /// </summary>
        /// <param name="pkg">Name of the package that has the strings. <see cref="ZLocalizationConstants.DEFAULT_PACKAGE"/>.</param>
        /// <param name="key">The key for which the string should be translated.</param>
        /// <param name="replacements">Params to be replaced.</param>
        /// <returns>The translated string</returns>
        string Translate(string pkg, string key, Dictionary<string, object> replacements = null);

        /// <see cref="Localizer.Token"/>
        ILocalizerToken CreateToken(string pkg, string key, string attributes = null, int count = -1);

        /// <see cref="Localizer.Name"/>
        ILocalizerToken CreateName(string name, string gender = null);

        /// <see cref="Localizer.Silent"/>
        ILocalizerToken CreateSilent(string gender = null);

        /// <summary>
        /// Check if a key exists in global or the package
        /// </summary>
        /// <param name="pkg">Name of the package that has the strings. <see cref="ZLocalizationConstants.DEFAULT_PACKAGE"/>.</param>
        /// <param name="key">The key for which the string should be translated.</param>
        /// <returns>If the key is present or not</returns>
        bool Exists(string pkg, string key);

        /// <summary>
        /// Returns the string that was used to translate and represents original string.
        /// Eg: myKey=I'm a boss. to TL will return "I'm a boss."
        /// </summary>
        /// <param name="pkg">Name of the package that has the strings. <see cref="ZLocalizationConstants.DEFAULT_PACKAGE"/>.</param>
        /// <param name="key">The key for which the string should be returned.</param>
        /// <returns>The string that was translated</returns>
        string GetOriginalString(string pkg, string key);

        /// <summary>
        /// Check if a key is an object
        /// </summary>
        /// <param name="pkg">Name of the package that has the strings. <see cref="ZLocalizationConstants.DEFAULT_PACKAGE"/>.</param>
        /// <param name="key">The key for which is being checked.</param>
        /// <returns>True if the object is found</returns>
        bool IsObject(string pkg, string key);

        /// <summary>
        /// Return the attributes of a known string (using the key - @@Format-Attributes).
        /// Eg: decorationStart-@@Format-Attributes=CCDisabled
        /// </summary>
        /// <param name="pkg">Name of the package that has the strings. <see cref="ZLocalizationConstants.DEFAULT_PACKAGE"/>.</param>
        /// <param name="key">The key whose attributes are returned.</param>
        /// <returns>The attributes.</returns>
        object GetStringAttributes(string pkg, string key);

        /// <see cref="Localizer.Context"/>
        ILocalizerContext Context(string value);

        /// <summary>
        /// Truncates a string to a given limit with ellipses.
        /// </summary>
        /// <param name="str">The string.</param>
        /// <param name="limit">The character limit.</param>
        /// <param name="modRange">A modifier will let you add/subtract a few characters to the limit.</param>
        /// <returns>The final string.</returns>
        string Truncate(string str, int limit, int modRange);
    }
}
