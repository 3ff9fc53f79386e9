using UnityEngine;

/// <summary>
/// The two looks of one avatar: the 3D card and the round sprite used in lists.
/// </summary>
[System.Serializable]
public class CharacterImage
{
    public GameObject cardModel;
    public Sprite ballVersion;
}
