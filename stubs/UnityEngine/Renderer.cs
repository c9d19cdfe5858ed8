// Stand-in for UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer: they keep their material and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool _ownMaterial;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        // Like Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!_ownMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    _ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                _ownMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
