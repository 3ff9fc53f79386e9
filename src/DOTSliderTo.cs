using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour yet; its Start and Update are empty.
/// </summary>
public class DOTSliderTo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
