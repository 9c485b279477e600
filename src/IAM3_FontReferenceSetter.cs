/*
 * At Awake, chooses the system-font asset names for Japanese, Russian, Chinese and Korean locales
 * and the bitmap-font names otherwise. It loads each name as a GameObject and points the header
 * and body reference fonts' replacement at its UIFont.
 */
using UnityEngine;

public class IAM3_FontReferenceSetter : MonoBehaviour
{
	public UIFont HeaderReferenceFont;
	public string HeaderSystemFont;
	public string HeaderBitmapFont;
	public UIFont BodyReferenceFont;
	public string BodySystemFont;
	public string BodyBitmapFont;

	private void Awake()
	{
		string headerFont;
		string bodyFont;
		switch (ZLocManager.DefaultLocale)
		{
		case "ja_JP":
		case "ru_RU":
		case "zh_CN":
		case "zh_TW":
		case "ko_KR":
			headerFont = HeaderSystemFont;
			bodyFont = BodySystemFont;
			break;
		default:
			headerFont = HeaderBitmapFont;
			bodyFont = BodyBitmapFont;
			break;
		}
		GameObject headerFontObject = SVAssetManager.Load<GameObject>(headerFont, false);
		// If the load returns null, the reference font keeps whatever replacement it already had.
		if (headerFontObject != null)
		{
			HeaderReferenceFont.replacement = headerFontObject.GetComponent<UIFont>();
		}
		GameObject bodyFontObject = SVAssetManager.Load<GameObject>(bodyFont, false);
		if (bodyFontObject != null)
		{
			BodyReferenceFont.replacement = bodyFontObject.GetComponent<UIFont>();
		}
	}
}
