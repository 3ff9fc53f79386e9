using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StudyCard : MonoBehaviour {

	public Text chipValue;
	public string matName;
	public Image image;
	public string url;
	public Text title;

	public void SetImageAndValue(Texture2D tex, string chipVal, string matName, string urlpath, string title)
	{
		// Cuts up to 230x280 pixels from the texture's bottom-left corner at 100 pixels per unit;
		// a failed download leaves the image as it was.
		if (tex != null)
		{
			Sprite sprite = Sprite.Create(tex, new Rect(0, 0, Mathf.Min(230, tex.width), Mathf.Min(280, tex.height)), Vector2.zero, 100);
			image.sprite = sprite;
		}
		chipValue.text = chipVal;
		this.url = urlpath;
		this.matName = matName;
		this.title.text = title;

	}

	public void Click()
	{
		// The material is recorded and saved before the modal shows. The link opens only from the
		// modal's confirm callback.
		DatabaseManager.CurrentUser.StudyContent.Add(matName);
		DatabaseManager.Instance.SaveChangesToCurrentUser ();
		OverlayController.Instance.ShowStudyModal (chipValue.text, matName, () => 
		{
			Application.OpenURL(url);
		});
	}
}
