// Stand-in for UnityEngine.U2D.SpriteAtlas: finds its sprites by name.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        // Set by the host or a test, as the atlas packing would.
        [SerializeField] private Sprite[] sprites = new Sprite[0];

        public Sprite GetSprite(string name)
        {
            foreach (Sprite sprite in sprites)
                if (sprite.name == name)
                    return sprite;
            return null;
        }
    }
}
