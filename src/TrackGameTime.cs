/*
 * While the object is enabled, sends a round-start event to Mixpanel and adds 5 to the user's
 * TempoEmJogo counter after each five-second wait; disabling stops the loop.
 */
using UnityEngine;
using System.Collections;
using mixpanel;
public class TrackGameTime : MonoBehaviour {


    void OnEnable()
    {
        Mixpanel.Track("Iniciou Rodada de Jogo");
        StartCoroutine("Track");
    }
    IEnumerator Track()
    {
        while (true)
        {
            yield return new WaitForSeconds(5.0f);
            Mixpanel.people.Increment("TempoEmJogo", 5);
            yield return null;
        }
    }
    void OnDisable()
    {
        StopCoroutine("Track");
    }
}
