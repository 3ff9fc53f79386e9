using UnityEngine;

/// <summary>
/// The material used for the big cards of one suit.
/// </summary>
[System.Serializable]
public class CardRenderData
{
    public SuitType suit;
    public Material material;
}
