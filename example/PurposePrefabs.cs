// What the world map's purpose prefabs and clips carry (the project ships no art): the tutorial's blink clip and
// the FTE point's disappear effect, as the host registers them with the engine stand-in's PrefabContents.
using UnityEngine;

namespace Example
{
    public static class PurposePrefabs
    {
        // Length of the tutorial's blink clip (WorldMapUI/FTEZooming) and of the FTE point's disappear state (seconds).
        public const float k_fteZoomingLength = 1f;
        public const float k_disappearLength = 0.5f;

        public static void Register()
        {
            PrefabContents.RegisterAsset("FTEZooming", () => new AnimationClip { length = k_fteZoomingLength, wrapMode = WrapMode.Once });
        }

        /// <summary>
        /// The effect a map NPC's mesh carries first: its Animator idles, and its "disappear" state ends with
        /// NPCEvent.OnFTEAnimEnd, which resets the effect's alpha on its material.
        /// </summary>
        public static void FillNPCEffect(GameObject mesh)
        {
            GameObject effect = PrefabContents.AddChild(mesh, "Effect");
            effect.AddComponent<MeshFilter>();
            effect.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
            effect.AddComponent<NPCEvent>();
            AnimationClip idle = new AnimationClip { name = "idle", length = 1f, wrapMode = WrapMode.Loop };
            AnimationClip disappear = new AnimationClip { name = "disappear", length = k_disappearLength, wrapMode = WrapMode.Once };
            disappear.AddEvent(new UnityEngine.AnimationEvent { time = k_disappearLength, functionName = "OnFTEAnimEnd" });
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.animationClips = new AnimationClip[] { idle, disappear };
            effect.AddComponent<Animator>().runtimeAnimatorController = controller;
        }
    }
}
