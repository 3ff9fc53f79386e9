/*
 * Go hands this component's id and its own Image to the selection screen's SelectCharacter.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCharButton : MonoBehaviour
{
    public CharacterSelectionScreen selectionScreen;
    public int id;
    
	public void Go()
    {
        selectionScreen.SelectCharacter(id, GetComponent<Image>());
    }

}
