/*
 * Finds and caches a scene object of type T on first read, and searches again once that object is
 * destroyed.
 */
using UnityEngine;

public class EasySingletoneInstance<T> where T : Object
{
	private static T _intance;

	public static T intance
	{
		get
		{
			if (_intance == null)
				_intance = Object.FindObjectOfType<T>();
			return _intance;
		}
	}
}
