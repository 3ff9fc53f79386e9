using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene list of avatars; a user's Avatar id is the index into it.
/// </summary>
public class CharactersInfo : MonoBehaviour
{
    private static CharactersInfo instance;

    public List<CharacterImage> characters = new List<CharacterImage>();

    void Awake()
    {
        instance = this;
    }

    public static CharacterImage GetCharacterImage(int id)
    {
        return instance.characters[id];
    }
}
