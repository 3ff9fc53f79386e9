/*
 * On Start, shows a random question of the current company and keeps its index in a static field
 * that SetDesafioVoting reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDesafio : MonoBehaviour
{
    public Text desafioText;
    /// <summary>
    /// Shared across instances, so the voting screen can show the same question this component
    /// drew.
    /// </summary>
    public static int LastUsedDesafio;

    void Start ()
    {
        if (DatabaseManager.CurrentCompany == null) return;
        var questions = DatabaseManager.CurrentCompany.Questions;
        LastUsedDesafio = Random.Range(0, questions.Count);
        desafioText.text = questions[LastUsedDesafio];
	}
}
