// Stand-in for Unity 4's physics shortcuts on Component and GameObject (.collider).
namespace UnityEngine
{
    public partial class Component
    {
        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }
    }

    public sealed partial class GameObject
    {
        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }
    }
}
