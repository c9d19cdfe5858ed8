// Stand-in for UnityEngine.Sprite: only a named asset here.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
