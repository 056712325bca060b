/*
 * Spine runtime contracts: attachment and texture-wrap kinds, a loader that attaches textures to
 * atlas pages and unloads them, and the Timeline interface.
 */
using System.Collections.Generic;

namespace Spine
{
    public enum AttachmentType
    {
        region = 0,
        boundingbox = 1,
        mesh = 2,
        skinnedmesh = 3,
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }

    public enum TextureWrap
    {
        MirroredRepeat = 0,
        ClampToEdge = 1,
        Repeat = 2,
    }

    public interface Timeline
    {
        /// <summary>
        /// Apply receives the previous and current time, a list to add Events to, and an alpha
        /// weight.
        /// </summary>
        void Apply(Skeleton skeleton, float lastTime, float time, List<Event> events, float alpha);
    }
}
