/*
 * Keeps table UI in step with the game: turn timers, bet labels and the pot. StartTimeSlider
 * tweens two avatar fill images per player to full over GlobalConfigs.TimeOut and stores the
 * tweens by player; StopTimeSlider kills them and drains the fills. SetupWorldUI must run before
 * SetBetText.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class WorldUIController : MonoBehaviour
{
    List<Player> playerList;
    public Text potText;

    static public WorldUIController Instance;

    /// <summary>
    /// The fill tweens of each player's running turn; StopTimeSlider kills and forgets them.
    /// </summary>
    Dictionary<Player, List<Tween>> tweenDict = new Dictionary<Player, List<Tween>>();
    void Awake()
    {
        Instance = this;
    }

    public void SetupWorldUI(List<Player> playerList)
    {
        this.playerList = playerList;
    }

    public void StartTimeSlider(Player player)
    {
		Image slider = player.container.GetComponent<PlayerAvatar>().timeSlider;
		// SetTarget lets StopTimeSlider recover the Image; fill grows linearly from its current
		// amount.
		Tweener t1 = DOTween.To(() => slider.fillAmount, x => slider.fillAmount = x, 1, GlobalConfigs.TimeOut).SetTarget(slider).SetEase(Ease.Linear);

		Image internalFill = player.container.GetComponent<PlayerAvatar>().internalFill;
		Tweener t2 = DOTween.To(() => internalFill.fillAmount, x => internalFill.fillAmount = x, 1, GlobalConfigs.TimeOut).SetTarget(internalFill).SetEase(Ease.Linear);

		if (tweenDict.ContainsKey (player)) {
			tweenDict [player].Add (t1);
			tweenDict [player].Add (t2);
		} else {
			tweenDict.Add (player, new List<Tween> () { t1, t2 });
		}
	
    }

    public void StopTimeSlider( Player player )
    {
        List<Tween> tweenList;

        if ( tweenDict.TryGetValue ( player, out tweenList ) )
        {
            foreach ( Tween t in tweenList )
            {
                Image target = t.target as Image;
                Debug.Log(target);
                t.Kill ( false );

                // SetSpeedBased makes 2 a fill rate per second, so a full bar drains in half a
                // second; drain tweens aren't stored.
                DOTween.To ( () => target.fillAmount, x => target.fillAmount = x, 0, 2 ).SetTarget ( target ).SetEase ( Ease.Linear ).SetSpeedBased ( true );
            }
            tweenList.Clear ();
        }
        else
        {
            Debug.Log ( "Something Wrong around here" );
        }
    }

    public void SetBetText(Player player, int val)
    {

        // Throws if player is missing from the SetupWorldUI list.
        playerList.Find(x => x == player).avatar.playerBetText.text = val.ToString();
    }

    public void UpdatePotTextValue(int val)
    {
        potText.text = val.ToString();
    }



}
