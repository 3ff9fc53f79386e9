/*
 * Tracks the chips each player has committed in the current betting round and moves them into the
 * pot when the round ends. A player's betsDict entry must be created by SetupPlayer before DoBet,
 * Pay, GiveMoneyBack or HowMuchHasToPay index it; the Debug.Log checks only report a missing key.
 * The amount bet comes from currentBetValue, which the bet slider's change event keeps updated,
 * and highestBet is recomputed after each bet.
 */
using System.Collections.Generic;
using UnityEngine;

public class BetController : MonoBehaviour
{

    public static BetController Instance;
    public int currentBetValue;
    public int highestBet;
    public int pot;

    public GameObject FichaPrefab;
    public GameObject FichaDest;

    /// <summary>
    /// Chips committed this round by each player; FinishRound sets every entry to zero for the
    /// players it is given.
    /// </summary>
    public Dictionary<Player, int> betsDict = new Dictionary<Player, int>();

    void Awake ()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        GameEvents.Interaction.OnBetSliderChange.AddListener(UpdateCurrentBet);
	}

    [Header("BetButtons")]
    public float addPerTap = 0.01f;

    public void DoBet(Player player)
    {

        if(!betsDict.ContainsKey(player))
            Debug.Log("Something wrong");

        Debug.Log(currentBetValue);
        // Spends whatever value the slider last reported, so PrepareToBet and a slider change must
        // come first for the amount to be right.
        player.Money -= currentBetValue;
        betsDict[player] += currentBetValue;
        WorldUIController.Instance.SetBetText(player, betsDict[player]);
        highestBet = GetCurrentHighestBet();
    }

    public void PrepareToBet(Player player)
    {
        if (!betsDict.ContainsKey(player))
            Debug.Log("Something wrong");

        // The amount needed to match the table: a highest bet of 20 and an own bet of 5 give a
        // minimum of 15.
        int min = highestBet - betsDict[player];

        if (!player.isAI) {
            GameOverlayController.Instance.betSlider.SetupSlider(min, player.Money);
        }
    }

    public void UpBetButton()
    {
        GameOverlayController.Instance.betSlider.AddToSliderVal(.005f);
    }

    public void DownBetButton()
    {
        GameOverlayController.Instance.betSlider.AddToSliderVal(-.005f);
    }

    public void AllIn()
    {
        GameOverlayController.Instance.betSlider.AllIn();
    }

    public void GiveMoneyBack(Player player)
    {
        player.Money += betsDict[player];
        betsDict[player] = 0;
        WorldUIController.Instance.SetBetText(player, betsDict[player]);
    }

    public void SetupPlayer(Player player)
    {
        if (!betsDict.ContainsKey(player)) {
            betsDict.Add(player, 0);
        }

        if(player.isAI) {
            return;
        }

        // Works out the same amount as min above: a positive value means the human still owes that
        // much and is shown on the pay button, while zero or less resets the button.
        int diff = highestBet - betsDict[player];

        if (diff == 0) {
            GameOverlayController.Instance.ResetPayButton();
        }
        else if(diff < 0) {
            GameOverlayController.Instance.ResetPayButton();
            Debug.Log("There may be something wrong");
        }
        else if(diff > 0) {
            player.toPay = diff;

            if(!player.isAI) {
                GameOverlayController.Instance.SetPayButtonValue(diff);
            }
        } 
    }

    public void Pay(Player player)
    {
        DoBet(player);
    }



    public void UpdateCurrentBet(float bet)
    {
        currentBetValue = (int) bet;
    }

    public bool HasToRaiseOrPay(Player player)
    {
        int currentBet;

        if (!betsDict.TryGetValue(player, out currentBet))
            Debug.Log("Something wrong with bet");

        return currentBet < highestBet;
    }

    public int HowMuchHasToPay(Player player)
    {
        // Clamped to 0..5000, so a player already at or above the highest bet owes 0.
        return Mathf.Clamp(GetCurrentHighestBet() - betsDict[player], 0, 5000);
    }


    public int GetCurrentHighestBet()
    {
        int currentHighest = 0;

        foreach (KeyValuePair<Player, int> entry in betsDict) {
            if(entry.Value > currentHighest)
                currentHighest = entry.Value;
        }

        return currentHighest;
    }

    /// <summary>
    /// True when every player who hasn't folded has the same amount in; with no active players it
    /// is also true.
    /// </summary>
    public bool CanEndTurn()
    {
        bool first = true;
        int cachedvalue = 0;

        foreach (KeyValuePair<Player, int> entry in betsDict) {
            if(entry.Key.folded) {
                continue;
            }

            if(first) {
                first = false;
                cachedvalue = entry.Value;
            }
            else {
                if(entry.Value != cachedvalue) {
                    return false;
                }
            }
        }

        return true;
    }

    public void FinishRound(List<Player> playerList)
    {
        for (int i = 0; i < playerList.Count; i++) {
            var player = playerList[i];

            AddToPot(betsDict[player]);

            player.avatar.FichaDest.SetActive(false);

            // Spawns one chip per 5 in the bet, up to five: a bet of 17 spawns 3 chips and a bet
            // of 40 spawns 5. Each chip's timer is 0.15 lower than the one before it, which
            // staggers them.
            for(int j = 0; j < betsDict[player] / 5; j++) {
                if(j == 5)
                    break;
                
                var go = Instantiate(FichaPrefab);
                go.GetComponent<FichaAnim>().Destination = FichaDest.transform.position;
                go.GetComponent<FichaAnim>().StartingPosition = player.avatar.FichaDest.transform.position;
                go.GetComponent<FichaAnim>().DestObj = FichaDest;
                go.GetComponent<FichaAnim>().timer = j * -.15f;
            }


            betsDict[player] = 0;
            WorldUIController.Instance.SetBetText(player, betsDict[player]);
        }

        // pot is kept across rounds; only the per-round values are reset here.
        highestBet = 0;
        currentBetValue = 0;
    }


    public void AddToPot(int val)
    {
        pot += val;
        WorldUIController.Instance.UpdatePotTextValue(pot);
    }
}
