using UnityEngine;

public class ForceUpdateMoney : MonoBehaviour
{
    public UnityEngine.UI.Text moneyDispla;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame so the label follows balance changes made anywhere.
        moneyDispla.text = "" + DatabaseManager.CurrentUser.Money;
    }
}
