using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour
{
    private static T instance;

    public static T Instance {
        get
        {
            return instance;;
        }

        protected set
        {
            instance = value;
        }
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
