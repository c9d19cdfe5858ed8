using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The tests' scene objects: the host's own scene, single components, Inspector values.
internal static class SceneObjects
{
	// The host's scene, awake, on a save holding only the given values. LevelManager never lets go of ApplicationManager's events: they are cleared first.
	public static List<GameObject> HostScene(params (string key, object value)[] saved)
	{
		UnityHost.Reset();
		PlayerPrefs.DeleteAll();
		// Values must be boxed ints or strings. Any other type throws on the int cast.
		foreach (var (key, value) in saved)
			if (value is string text)
				PlayerPrefs.SetString(key, text);
			else
				PlayerPrefs.SetInt(key, (int)value);
		return Build();
	}

	// The host's scene loaded again on the save as it stands.
	public static List<GameObject> ReloadHostScene()
	{
		// The save is kept as it stands.
		UnityHost.Reset();
		return Build();
	}

	private static List<GameObject> Build()
	{
		foreach (var name in new[] { "OnConfigLoaded", "OnNextLevel" })
			typeof(ApplicationManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		return GameScene.Build();
	}

	// An Inspector value as the scene holds it.
	public static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

	public static T Add<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

	public static T Set<T>(this T target, string field, object value)
	{
		UnityHost.SetField(target, field, value);
		return target;
	}

	/// <summary>
	/// Added while inactive so its fields can be set before it wakes. On wakes it.
	/// </summary>
	public static T Off<T>() where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	public static T On<T>(this T c) where T : Component
	{
		c.gameObject.SetActive(true);
		return c;
	}
}
