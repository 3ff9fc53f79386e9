/*
 * Builds a horizontal strip of video study cards for the current company and loads their
 * thumbnails. Start shows the load modal and either builds at once or waits for the company data
 * event. The coroutine first creates every card, bracketed by two invisible cards and scaled to
 * the screen's aspect, then downloads thumbnails one by one in list order, filling each card and
 * fading it in. The first finished download hides the modal and scrolls to the start.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class VideoStudyScreen : MonoBehaviour
{
    public GameObject cardPrefab;
    public Transform parentObj;
    public GameObject invisibleCard;

    /// <summary>
    /// Real cards only, in VideoStudy order, so the download loop can pair each item with its card
    /// by position.
    /// </summary>
    public List<GameObject> objs = new List<GameObject>();

    public ScrollRect scroolRect;

    public float distance = 200;
    public Image hamburgerMenu;
    /// <summary>
    /// Set at the end of the coroutine; a later run exits at once, so cards are never built twice.
    /// </summary>
    public bool finishedLoading;
    /// <summary>
    /// Makes the modal hide and the scroll reset happen on the first downloaded thumbnail only.
    /// </summary>
    private bool hasSetScrool;

    private void Start()
    { 
        Debug.Log("should happen");
        OverlayController.Instance.ShowLoadModal();
        // Without a company yet, building waits for the companies-loaded event.
        if (DatabaseManager.CurrentCompany == null)
            DatabaseManager.Instance.OnCompaniesDataLoaded.AddListener(CreateCards);
        else
            CreateCards(DatabaseManager.CurrentCompany);

    }

    private void CreateCards(Company company)
    {
        // The coroutine reads DatabaseManager.CurrentCompany itself rather than the passed
        // company.
        StartCoroutine("InternalCreateCards");
    }

    private IEnumerator InternalCreateCards()
    {
        if (finishedLoading) yield break;
        Debug.Log("should happen");
        // Scale is 2.1654 over the aspect ratio: at 1920x1080 (aspect 1.778) ratio is about 1.218
        // and spacing about 511.6; at aspect 2.1654 both stay at 1 and 420.
        float ratio = 2.1654f / ((float)Screen.width / (float)Screen.height);
        parentObj.GetComponent<HorizontalLayoutGroup>().spacing = 420 * ratio;

        Debug.Log(ratio);
        // One invisible card goes before the real cards and one after, bracketing them in the
        // layout group.
        GameObject invisible = Instantiate(invisibleCard);
        invisible.transform.SetParent(parentObj);
        invisible.transform.localScale = Vector3.one * (ratio);
        invisible.transform.localPosition = new Vector3(0, -2);
        // All cards exist before any download, so the layout is complete while thumbnails are
        // still loading.
        foreach (var item in DatabaseManager.CurrentCompany.VideoStudy)
        {
            GameObject c = Instantiate(cardPrefab);
            c.transform.SetParent(parentObj);
            c.transform.localScale = Vector3.one * (ratio);
            c.transform.localPosition = new Vector3(0, -2);
            objs.Add(c);
        }

        invisible = Instantiate(invisibleCard);
        invisible.transform.SetParent(parentObj);
        invisible.transform.localScale = Vector3.one * (ratio);
        invisible.transform.localPosition = new Vector3(0, -2);

        int counter = 0;
        foreach (var item in DatabaseManager.CurrentCompany.VideoStudy)
        {
            // Downloads run one at a time; yielding the WWW waits until this thumbnail is done.
            WWW www = new WWW(item["ThumbURL"]);
            yield return www;
            if(hasSetScrool == false)
            {
                OverlayController.Instance.HideLoadModal();
                scroolRect.horizontalNormalizedPosition = 0;
                hasSetScrool = true;
            }

            // counter follows the first loop's creation order, matching this item to its card.
            GameObject c = objs[counter];
            CreateAndSet(c, www.texture, item["Chips"], item["Name"], item["URL"], item["Name"]);
            www.Dispose();
            // Each card fades in only once its thumbnail and values are set.
            c.GetComponent<DOTCanvasGroupAlpha>().Play();
            counter++;
        }

        // With no study items no download hid the modal.
        OverlayController.Instance.HideLoadModal();
        // Marks the build complete after every thumbnail has been applied.
        finishedLoading = true;
    }

    /// <summary>
    /// The caller passes the item's Name as both matName and title.
    /// </summary>
    private void CreateAndSet(GameObject card, Texture2D tex, string val, string matName, string url, string title)
    {
        card.GetComponent<StudyCard>().SetImageAndValue(tex, val, matName, url, title);       
    }
}
