/*
 * Edits saved user data: reads JSON from PlayerPrefs, starting from an empty object with zero
 * counts, applies the edit, then saves the result back.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class SavingData
{
	private const string USER_DATA = "USER_DATA";

	public int bulletCount;
	public int vampireBulletCount;

	public static void UserEditData(Action<SavingData> edit)
	{
		var data = JsonConvert.DeserializeObject<SavingData>(PlayerPrefs.GetString(USER_DATA, "{}"));
		edit(data);
		PlayerPrefs.SetString(USER_DATA, JsonConvert.SerializeObject(data));
	}
}
