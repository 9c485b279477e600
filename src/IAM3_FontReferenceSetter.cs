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
		string font;
		string font2;
		switch (ZLocManager.DefaultLocale)
		{
		case "ja_JP":
		case "ru_RU":
		case "zh_CN":
		case "zh_TW":
		case "ko_KR":
			font = HeaderSystemFont;
			font2 = BodySystemFont;
			break;
		default:
			font = HeaderBitmapFont;
			font2 = BodyBitmapFont;
			break;
		}
		GameObject gameObject = SVAssetManager.Load<GameObject>(font, false);
		if (gameObject != null)
		{
			HeaderReferenceFont.replacement = gameObject.GetComponent<UIFont>();
		}
		GameObject gameObject2 = SVAssetManager.Load<GameObject>(font2, false);
		if (gameObject2 != null)
		{
			BodyReferenceFont.replacement = gameObject2.GetComponent<UIFont>();
		}
	}
}
