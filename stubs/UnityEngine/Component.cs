// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the parts a GameObject carries.
namespace UnityEngine
{
    public partial class Component : Object
    {
    }

    public partial class Behaviour : Component
    {
    }

    public partial class MonoBehaviour : Behaviour
    {
    }
}
