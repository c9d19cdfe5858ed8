// Stand-in for UnityEngine.AudioClip, AudioSource and AudioLowPassFilter: no sound is played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
    }

    public class AudioLowPassFilter : Behaviour
    {
    }
}
