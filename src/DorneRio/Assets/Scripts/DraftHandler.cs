/*
 * Appends a mesh's name and a semicolon to a saved PlayerPrefs string, building a list of drafted
 * characters.
 */
using UnityEngine;

public class DraftHandler : MonoBehaviourSingleton<DraftHandler>
{
    private const string DRAFT_KEY = "DraftCharacters";

    public void AddCharacter(Mesh character)
    {
        PlayerPrefs.SetString(DRAFT_KEY, PlayerPrefs.GetString(DRAFT_KEY, "") + character.name + ";");
    }
}
