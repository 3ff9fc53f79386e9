/*
 * On a mouse press, opens the reading study screen or the video study screen, as chosen by
 * studyType.
 */
using UnityEngine;

public class SelectStudyType : MonoBehaviour {
    public StudyType studyType;
    public enum StudyType
    {
        Read, Video
    }

	public void OnMouseDown()
    {
        Screens toScreen = studyType == StudyType.Read ? Screens.LeituraEstudo : Screens.VideoEstudo;
        ScreenManager.Instance.GoToScreen(toScreen);
    }
}
