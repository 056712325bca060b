// Stand-in for Unity's Joint: a physics joint component (held only; no simulation runs).
namespace UnityEngine
{
    public class Joint : Component
    {
        public Vector3 connectedAnchor { get; set; }
    }
}
