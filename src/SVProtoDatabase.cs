using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// The game's settings: numbers by name, read once from the settings data file that ships in the
/// assembly (Data/Settings.json).
/// </summary>
public static class SVProtoDatabase
{
	private const string kSettingsResource = "Data.Settings.json";

	private static Dictionary<string, float> s_settings;

	/// <summary>
	/// The setting of that name; a name the file does not hold throws KeyNotFoundException.
	/// </summary>
	public static float GetSetting(string name)
	{
		if (s_settings == null)
		{
			using (Stream stream = typeof(SVProtoDatabase).Assembly.GetManifestResourceStream(kSettingsResource))
			{
				s_settings = JsonSerializer.Deserialize<Dictionary<string, float>>(stream);
			}
		}
		return s_settings[name];
	}
}
