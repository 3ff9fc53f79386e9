/*
 * Keeps the list of badges and shows one badge's detail panel. CheckBadges marks badges 0 to 2
 * complete from the current user's unlocked cards and received likes, and swaps their icons.
 * OpenBadge toggles the panel for one badge, and Close hides it and clears every opened flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Serializable so the list can be filled in the Inspector; BadgeScreen only ever sets completed to
/// true, and opened records whether the panel was last opened for this badge.
/// </summary>
[System.Serializable]
public class Badge
{
    public bool completed;
    public Sprite Sprite;
    public string Description;

    public bool opened;
}


public class BadgeScreen : MonoBehaviour
{
    public Color Title_Completed, Title_Incomplete;
    public Text Title;
    public Text Description;
    public Image Badge;
    public Image badge_AllNaipes, badge_AnyNaipes, badge_Likes;

    public int MinLikes = 255;
    public List<Badge> badges = new List<Badge>();

    public void CheckBadges()
    {

        // The indexer throws KeyNotFoundException if a suit key is missing, and badges needs at
        // least three entries for the fixed indexes below.
        var spades = DatabaseManager.CurrentUser.CardsUnlocked["Spades"];
        var hearts = DatabaseManager.CurrentUser.CardsUnlocked["Hearts"];
        var diamonds = DatabaseManager.CurrentUser.CardsUnlocked["Diamonds"];
        var clubs = DatabaseManager.CurrentUser.CardsUnlocked["Clubs"];

        if (spades.Count == 14 && hearts.Count == 14 && diamonds.Count == 14 && clubs.Count == 14) {
            badges[0].completed = true;
            badge_AllNaipes.sprite = badges[0].Sprite;
        }

        if (spades.Count == 14 || hearts.Count == 14 || diamonds.Count == 14 || clubs.Count == 14) {
            badges[1].completed = true;
            badge_AnyNaipes.sprite = badges[1].Sprite;
        }

        if (DatabaseManager.CurrentUser.ReceivedLikes >= MinLikes) {
            badges[2].completed = true;
            badge_Likes.sprite = badges[2].Sprite;
        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void OpenBadge(int badge)
    {
        // If a second badge is opened while one is open, the first keeps its flag, so tapping the
        // first again closes the panel instead of showing that badge.
        if (badges[badge].opened)
        {
            gameObject.SetActive(false);
            badges[badge].opened = false;
        }
        else
        {
            gameObject.SetActive(true);
            badges[badge].opened = true;

            Description.text = badges[badge].Description;
            Badge.sprite = badges[badge].Sprite;
            if (badges[badge].completed)
            {
                Title.text = "Completo";
                Title.color = Title_Completed;
            }
            else
            {
                Title.text = "Incompleto";
                Title.color = Title_Incomplete;
            }
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
        for(int i =0; i < badges.Count; i++)
        {
            badges[i].opened = false;
        }
    }
}
