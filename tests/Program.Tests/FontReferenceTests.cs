/*
 * Checks that IAM3_FontReferenceSetter points the two reference UIFonts at the system fonts for
 * the Japanese and Traditional Chinese locales, and at the bitmap fonts for US English. Four font
 * prefabs are registered as resources under Fonts/. The UI culture is switched for each case and
 * restored in finally, and each case first asserts the locale ZLocManager derives from it.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// Fonts by locale.
public class FontReferenceTests : SceneTest
{
    [Fact]
    public void SystemFontLocalesGetTheSystemFontsAndOthersTheBitmapFonts()
    {
        foreach (string name in new[] { "HeaderSystem", "BodySystem", "HeaderBitmap", "BodyBitmap" })
        {
            GameObject font = Prefab(name);
            font.AddComponent<UIFont>();
            EngineHost.AddResource("Fonts/" + name, font);
        }
        CultureInfo saved = CultureInfo.CurrentUICulture;
        try
        {
            foreach ((string culture, string locale, string kind) in new[] { ("ja-JP", "ja_JP", "System"), ("zh-Hant-TW", "zh_TW", "System"), ("en-US", "en_US", "Bitmap") })
            {
                CultureInfo.CurrentUICulture = new CultureInfo(culture);
                Assert.Equal(locale, ZLocManager.DefaultLocale);
                GameObject go = new GameObject("Fonts");
                // Built inactive so all the fields are in place before the component wakes;
                // activating it then runs the font choice.
                go.SetActive(false);
                IAM3_FontReferenceSetter setter = go.AddComponent<IAM3_FontReferenceSetter>();
                setter.HeaderReferenceFont = new GameObject("HeaderReference").AddComponent<UIFont>();
                setter.BodyReferenceFont = new GameObject("BodyReference").AddComponent<UIFont>();
                setter.HeaderSystemFont = "Fonts/HeaderSystem";
                setter.BodySystemFont = "Fonts/BodySystem";
                setter.HeaderBitmapFont = "Fonts/HeaderBitmap";
                setter.BodyBitmapFont = "Fonts/BodyBitmap";

                go.SetActive(true);

                // Each reference font's replacement carries the name of the prefab chosen for this
                // locale.
                Assert.Equal("Header" + kind, setter.HeaderReferenceFont.replacement.name);
                Assert.Equal("Body" + kind, setter.BodyReferenceFont.replacement.name);
            }
        }
        finally
        {
            CultureInfo.CurrentUICulture = saved;
        }
    }
}
