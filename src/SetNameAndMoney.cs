/*
 * On Start, writes the current user's name and money into the two text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetNameAndMoney : MonoBehaviour
{
    public Text userName, userMoney;

    void Start ()
    {
        userName.text = DatabaseManager.CurrentUser.Name;
        userMoney.text = DatabaseManager.CurrentUser.Money.ToString();
	}
	
}
