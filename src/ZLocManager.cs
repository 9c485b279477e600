using System.Globalization;

/// <summary>
/// The game's localisation settings.
/// </summary>
public static class ZLocManager
{
	/// <summary>
	/// The device's locale from the current UI culture as ll_CC (ja-JP gives "ja_JP", zh-Hant-TW
	/// gives "zh_TW"); a culture without a country gives its language alone.
	/// </summary>
	public static string DefaultLocale
	{
		get
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			if (culture.IsNeutralCulture || culture.Name.Length == 0)
			{
				return culture.TwoLetterISOLanguageName;
			}
			return culture.TwoLetterISOLanguageName + "_" + new RegionInfo(culture.Name).TwoLetterISORegionName;
		}
	}
}
