/*
 * Each time the object is enabled, shows the question whose index SetDesafio last drew, or logs a
 * warning without a company.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDesafioVoting : MonoBehaviour {
    public Text desafioText;

	void OnEnable ()
    {
        if(DatabaseManager.CurrentCompany != null)
        {
            desafioText.text = DatabaseManager.CurrentCompany.Questions[SetDesafio.LastUsedDesafio];
        }
        else
        {
            Debug.LogWarning("CurrentCompany NOT SET");
        }
	}
}
