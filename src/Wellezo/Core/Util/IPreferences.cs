/*
 * Key-value store for int, float and string settings, with per-call defaults, key checks, deletion
 * and an explicit Save.
 */
namespace Wellezo.Core.Util
{
    public interface IPreferences
    {
        /// <summary>
        /// Getters take a fallback value, which defaults to zero for the numeric types.
        /// </summary>
        int GetInt(string key, int defaultVal = 0);
        float GetFloat(string key, float defaultVal = 0);
        string GetString(string key, string defaultVal ="");
        void SetInt(string key, int val);
        void SetFloat(string key, float val);
        void SetString(string key, string val);
        bool HasKey(string key);
        void DeleteKey(string key);
        void DeleteAll();
        void Save();
    }
}
