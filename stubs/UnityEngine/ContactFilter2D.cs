// Stand-in for UnityEngine.ContactFilter2D: which colliders a 2D query may hit.
namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        public ContactFilter2D NoFilter()
        {
            useTriggers = true;
            useLayerMask = false;
            layerMask = -1;
            return this;
        }

        public void SetLayerMask(LayerMask mask)
        {
            layerMask = mask;
            useLayerMask = true;
        }

        internal bool Accepts(Collider2D collider)
        {
            if (collider.isTrigger && !useTriggers)
                return false;
            return !useLayerMask || (layerMask.value & (1 << collider.gameObject.layer)) != 0;
        }
    }
}
