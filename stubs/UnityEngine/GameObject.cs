// Stand-in for Unity's GameObject: a named node that holds components, with an active flag.
namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
    }
}
