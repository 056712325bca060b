// Stand-in for Unity's LODGroup and LOD: the levels of detail and the level forced on the group.
namespace UnityEngine
{
    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public sealed class LODGroup : Component
    {
        LOD[] m_lods = new LOD[0];

        public bool enabled { get; set; } = true;

        public int lodCount
        {
            get { return m_lods.Length; }
        }

        /// <summary>The level forced by ForceLOD; -1 when the camera distance chooses.</summary>
        public int forcedLOD { get; private set; } = -1;

        public LOD[] GetLODs()
        {
            return (LOD[])m_lods.Clone();
        }

        public void SetLODs(LOD[] lods)
        {
            m_lods = lods == null ? new LOD[0] : (LOD[])lods.Clone();
        }

        /// <summary>Shows only the given level (a negative index gives the choice back to the distance).</summary>
        public void ForceLOD(int index)
        {
            forcedLOD = index;
        }

        public void RecalculateBounds()
        {
        }
    }
}
