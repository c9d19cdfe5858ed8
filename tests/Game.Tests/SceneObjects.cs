using UnityEngine;

internal static class T7
{
	public static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

	public static T Set<T>(this T target, string field, object value)
	{
		UnityHost.SetField(target, field, value);
		return target;
	}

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
