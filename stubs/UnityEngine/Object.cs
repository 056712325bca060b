// Stand-in for Unity's UnityEngine.Object: the base of every engine object (no native side).
namespace UnityEngine
{
    public partial class Object
    {
    }
}
