/*
 * Builds three leaderboards from DatabaseManager.UserList each time the screen is enabled: by
 * Money, by ReceivedLikes and by GamesWon. Each is capped at 50 users and placed in its own
 * container, and one of three tab objects is visible at a time. A rebuild destroys the rows made
 * last time before creating new RankRow instances. A load modal is shown during the build and
 * hidden by a coroutine 1.5 s after each rank update, whether started here or by the OnRankUpdated
 * event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

public class RankingScreen : MonoBehaviour {

    public GameObject rankLinePrefab;
    public GameObject container;
    public GameObject likesContainer;
    public GameObject solucoesContainer;

    public GameObject Likes;
    public GameObject Score;
    public GameObject Solucoes;

    public List<GameObject> rankPlayers = new List<GameObject>();
    public List<GameObject> rankLikes = new List<GameObject>();
    public List<GameObject> rankSolucoes = new List<GameObject>();

    /// <summary>
    /// The cap is applied with Take before zero values are skipped, so a list can show fewer rows
    /// than this.
    /// </summary>
    private int number_players = 50;

    void Start() {
        // Each rank-updated event starts another delayed modal hide; rows are rebuilt only from
        // OnEnable.
        DatabaseManager.Instance.OnRankUpdated.AddListener(HandleRankUpdate);
    }

    public void SelectLikes() {
        Likes.SetActive(true);
        Score.SetActive(false);
        Solucoes.SetActive(false);
    }

    public void SelectScore() {
        Likes.SetActive(false);
        Score.SetActive(true);
        Solucoes.SetActive(false);
    }

    public void SelectSolucoes() {
        Likes.SetActive(false);
        Score.SetActive(false);
        Solucoes.SetActive(true);
    }

    void BuildRank() {

        OverlayController.Instance.ShowLoadModal();
        
        // Starts the 1.5 s timer that hides the modal shown above; the rebuild below then runs
        // within this same call.
        HandleRankUpdate();
        rankPlayers.ForEach(x => Destroy(x));
        rankLikes.ForEach(x => Destroy(x));
        rankSolucoes.ForEach(x => Destroy(x));

        // Sort by score
        List<User> sorted = new List<User>(DatabaseManager.UserList);
        // OrderBy followed by Reverse gives descending order. Example: Money values 30, 0, 10
        // become 30, 10, 0, giving rank 1 with 30 and rank 2 with 10; the zero is skipped without
        // using up a rank number.
        sorted = sorted.OrderBy(x => x.Money).ToList();
        sorted.Reverse();

        int rank = 1;

        foreach (User u in sorted.Take(number_players)) {
            if (u.Money == 0) continue;
            GameObject newRank = Instantiate(rankLinePrefab);
            // SetParent keeps the world transform, so scale and anchored position are reset to one
            // and zero afterwards.
            newRank.transform.SetParent(container.transform);
            newRank.transform.localScale = Vector3.one;
            newRank.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            Sprite img = CharactersInfo.GetCharacterImage(u.Avatar).ballVersion;

            newRank.GetComponent<RankRow>().SetVals(u.Name, rank.ToString(), u.Money.ToString(), img);
            rankPlayers.Add(newRank);
            rank++;
        }

        // Sort by likes
        List<User> sorted2 = new List<User>(DatabaseManager.UserList);
        // List.Sort is not stable, so users with equal likes may come out in any order. The money
        // and games lists use stable OrderBy, so after Reverse their tied users appear in reverse
        // list order.
        sorted2.Sort((a, b) => a.ReceivedLikes.CompareTo(b.ReceivedLikes));
        sorted2.Reverse();

        rank = 1;
        foreach (User u in sorted2.Take(number_players)) {
            if (u.ReceivedLikes == 0) continue;
            GameObject newRank = Instantiate(rankLinePrefab);
            newRank.transform.SetParent(likesContainer.transform);
            newRank.transform.localScale = Vector3.one;
            newRank.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            Sprite img = CharactersInfo.GetCharacterImage(u.Avatar).ballVersion;

            newRank.GetComponent<RankRow>().SetVals(u.Name, rank.ToString(), u.ReceivedLikes.ToString(), img);
            rankLikes.Add(newRank);
            rank++;
        }


        // Sort by solucoes
        List<User> sorted3 = new List<User>(DatabaseManager.UserList);
        sorted3 = sorted3.OrderBy(x => x.GamesWon).ToList();
        sorted3.Reverse();
        rank = 1;
        foreach (User u in sorted3.Take(number_players)) {
            if (u.GamesWon == 0) continue;
            GameObject newRank = Instantiate(rankLinePrefab);
            newRank.transform.SetParent(solucoesContainer.transform);
            newRank.transform.localScale = Vector3.one;
            newRank.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            Sprite img = CharactersInfo.GetCharacterImage(u.Avatar).ballVersion;
            newRank.GetComponent<RankRow>().SetVals(u.Name, rank.ToString(), u.GamesWon.ToString(), img);
            rankSolucoes.Add(newRank);
            rank++;
        }
        // The score tab is the one visible after every rebuild.
        SelectScore();
    }

    private void HandleRankUpdate() {
        StartCoroutine(InternalHandleRankUpdate());
    }

    private IEnumerator InternalHandleRankUpdate() {
        // This is a fixed delay, not a wait on data: the modal hides 1.5 s after each call.
        yield return new WaitForSeconds(1.5f);
        OverlayController.Instance.HideLoadModal();
    }

    void OnEnable() {
        // The rank update is requested first, and BuildRank reads UserList right away.
        DatabaseManager.Instance.UpdateRank();
        BuildRank();
    }
}
