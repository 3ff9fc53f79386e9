/*
 * Lays out a horizontal strip of study cards for the current company's ReadStudy entries, with an
 * invisible card at each end, scaled to the screen's aspect ratio. All cards are created first and
 * then filled one by one as each thumbnail downloads. Both loops walk ReadStudy in the same order,
 * so objs[counter] always matches the current entry. If the company is not loaded yet, creation
 * waits for OnCompaniesDataLoaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class ReadStudyScreen : MonoBehaviour {

    public GameObject cardPrefab;
    public Transform parentObj;
    public GameObject invisibleCard;
    public ScrollRect scroolRect;
    public Image hamburgerMenu;
    /// <summary>
    /// Set when the coroutine completes; any later run exits at once, so cards are not created
    /// twice.
    /// </summary>
    public bool finishedLoading = false;
    private bool hasSetScrool;

    public float distance = 200f;

    public List<GameObject> objs = new List<GameObject>();

	void Start () {
        OverlayController.Instance.ShowLoadModal();
        if (DatabaseManager.CurrentCompany == null) {
            DatabaseManager.Instance.OnCompaniesDataLoaded.AddListener(CreateCards);
        } else {
            CreateCards(DatabaseManager.CurrentCompany);
        }
    }

    private void CreateCards(Company company) {
        // The company argument is ignored; the coroutine reads DatabaseManager.CurrentCompany.
        StartCoroutine("InternalCreateCards");
    }

    IEnumerator InternalCreateCards() {
        

        if (finishedLoading)
            yield break;

        Debug.Log("should happen");

        // The ratio grows as the screen gets narrower. Example: 1920x1080 gives an aspect of 1.778
        // and a ratio of about 1.218, so the spacing is about 512 and each card is scaled by
        // 1.218.
        float ratio = 2.1654f / ((float)Screen.width / (float)Screen.height);
        HorizontalLayoutGroup layout = parentObj.GetComponent<HorizontalLayoutGroup>();
        layout.spacing = 420 * ratio;


        GameObject invisible = Instantiate(invisibleCard);
        invisible.transform.SetParent(parentObj);
        invisible.transform.localScale = Vector3.one * ratio;
        invisible.transform.localPosition = new Vector3(0, -2, 0);

        foreach (Dictionary<string, string> data in DatabaseManager.CurrentCompany.ReadStudy) {
            GameObject card = Instantiate(cardPrefab);
            card.transform.SetParent(parentObj);
            card.transform.localScale = Vector3.one * ratio;
            card.transform.localPosition = new Vector3(0, -2, 0);            
            objs.Add(card);
        }

        invisible = Instantiate(invisibleCard);
        invisible.transform.SetParent(parentObj);
        invisible.transform.localScale = Vector3.one * ratio;
        invisible.transform.localPosition = new Vector3(0, -2, 0);

        int counter = 0;

        foreach (Dictionary<string, string> data in DatabaseManager.CurrentCompany.ReadStudy) {

            // Each entry needs ThumbURL, Chips, Name and URL keys. Downloads run one at a time
            // because each is awaited before the next starts.
            WWW w = new WWW(data["ThumbURL"]);
            yield return w;

            // The first finished download hides the modal and scrolls to the start of the strip;
            // later downloads skip this step.
            if (!hasSetScrool) {
                OverlayController.Instance.HideLoadModal();
                scroolRect.horizontalNormalizedPosition = 0f;
                hasSetScrool = true;
            }

            GameObject card = objs[counter];
            CreateAndSet(card, w.texture, data["Chips"], data["Name"], data["URL"], data["Name"]);
            // The texture has already been handed to the card before Dispose releases the request.
            w.Dispose();
            card.GetComponent<DOTCanvasGroupAlpha>().Play();
            
            counter++;
        }

        // With no study items no download hid the modal.
        OverlayController.Instance.HideLoadModal();
        finishedLoading = true;
        
    }

    private void CreateAndSet(GameObject card, Texture2D tex, string val, string matName, string url, string title) {
        card.GetComponent<StudyCard>().SetImageAndValue(tex, val, matName, url, title);
    }
}
