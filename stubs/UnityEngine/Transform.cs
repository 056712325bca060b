// Stand-in for Unity's Transform: the position, rotation and scale hierarchy.
namespace UnityEngine
{
    public partial class Transform : Component
    {
    }
}
