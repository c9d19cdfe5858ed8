/*
 * Gets and sets saved strings in PlayerPrefs, giving an empty string when the key is missing.
 */
using UnityEngine;

public class PlayerDataProvider
{
    public string Get(string key) => PlayerPrefs.GetString(key, string.Empty);

    public void Set(string key, string value) => PlayerPrefs.SetString(key, value);
}
