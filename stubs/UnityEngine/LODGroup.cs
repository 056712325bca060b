// Stand-in for Unity's LODGroup: the level of detail forced on the group.
namespace UnityEngine
{
    public sealed class LODGroup : Component
    {
        /// <summary>The level forced by ForceLOD; -1 when the camera distance chooses.</summary>
        internal int forcedLOD { get; private set; } = -1;

        /// <summary>Shows only the given level (a negative index gives the choice back to the distance).</summary>
        public void ForceLOD(int index)
        {
            forcedLOD = index;
        }
    }
}
