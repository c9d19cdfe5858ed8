/*
 * Gives one shared instance per T, taking the object registered in Awake or else searching the
 * scene, and caches the component's Transform on first access.
 */
using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour
{
    private static T instance;

    public static T Instance {
        get
        {
            // Comparing as UnityEngine.Object makes a destroyed object equal null, which triggers
            // a fresh scene search.
            if (instance as Object == null)
                instance = (T)(object)FindObjectOfType(typeof(T));
            return instance;;
        }

        protected set
        {
            instance = value;
        }
    }

    protected void Awake()
    {
        instance = (T)(object)this;
    }

    private Transform cachedTransform;

    public Transform CachedTransform {
        get
        {
            if (cachedTransform == null)
                cachedTransform = transform;

            return cachedTransform;
        }
    }
}
