// What the overlay, moving-NPC and own-city prefabs carry (the project ships no art), as the host registers
// them with the engine stand-in's PrefabContents, and the world map scene's SeaMapConfig.
using UnityEngine;

namespace Example
{
    public static class OverlayPrefabs
    {
        // The moving NPC ship Lua names in NPCMgr.AddNPC.
        public const string k_npcShip = "NPCShip";

        public static void Register()
        {
            PrefabContents.Register(k_npcShip, FillNPCShip);
        }

        /// <summary>
        /// A moving NPC: the point (NPCPoint) with its ship mesh and the rigid body NPCMoving moves.
        /// </summary>
        static void FillNPCShip(GameObject root)
        {
            GameObject mesh = PrefabContents.AddChild(root, "Mesh");
            mesh.AddComponent<MeshFilter>();
            mesh.AddComponent<MeshRenderer>();
            mesh.AddComponent<BoxCollider>();
            root.AddComponent<Rigidbody>();
            NPCPoint point = root.AddComponent<NPCPoint>();
            point.mesh = mesh;
        }
    }
}
