// Stand-in for the Spine runtime (spine-csharp): a skeleton instance, its bones and slots. Bones
// hold their local pose and compute their world transform (a 2D affine matrix, flip included)
// from their parent's; slots hold colour and the attachment by name. No drawing.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Bone
    {
        public static bool yDown;

        internal BoneData data;
        internal Skeleton skeleton;
        internal Bone parent;
        internal List<Bone> children = new List<Bone>();
        internal float x, y, rotation, scaleX, scaleY;
        internal float m00, m01, m10, m11;
        internal float worldX, worldY, worldRotation, worldScaleX, worldScaleY;

        public Bone(BoneData data, Skeleton skeleton, Bone parent)
        {
            if (data == null) throw new ArgumentNullException("data");
            if (skeleton == null) throw new ArgumentNullException("skeleton");
            this.data = data;
            this.skeleton = skeleton;
            this.parent = parent;
            SetToSetupPose();
        }

        public BoneData Data { get { return data; } }
        public Skeleton Skeleton { get { return skeleton; } }
        public Bone Parent { get { return parent; } }
        public List<Bone> Children { get { return children; } }
        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        public float Rotation { get { return rotation; } set { rotation = value; } }
        public float ScaleX { get { return scaleX; } set { scaleX = value; } }
        public float ScaleY { get { return scaleY; } set { scaleY = value; } }
        public float M00 { get { return m00; } }
        public float M01 { get { return m01; } }
        public float M10 { get { return m10; } }
        public float M11 { get { return m11; } }
        public float WorldX { get { return worldX; } }
        public float WorldY { get { return worldY; } }
        public float WorldRotation { get { return worldRotation; } }
        public float WorldScaleX { get { return worldScaleX; } }
        public float WorldScaleY { get { return worldScaleY; } }

        /// <summary>World position, rotation and scale from the parent's (a parent updates first).</summary>
        public void UpdateWorldTransform()
        {
            bool flipX = skeleton.flipX;
            bool flipY = skeleton.flipY != yDown;
            if (parent != null)
            {
                worldX = x * parent.m00 + y * parent.m01 + parent.worldX;
                worldY = x * parent.m10 + y * parent.m11 + parent.worldY;
                if (data.inheritScale)
                {
                    worldScaleX = parent.worldScaleX * scaleX;
                    worldScaleY = parent.worldScaleY * scaleY;
                }
                else
                {
                    worldScaleX = scaleX;
                    worldScaleY = scaleY;
                }
                worldRotation = data.inheritRotation ? parent.worldRotation + rotation : rotation;
            }
            else
            {
                worldX = flipX ? -x : x;
                worldY = flipY ? -y : y;
                worldScaleX = scaleX;
                worldScaleY = scaleY;
                worldRotation = rotation;
            }
            double radians = worldRotation * Math.PI / 180.0;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            m00 = cos * worldScaleX;
            m10 = sin * worldScaleX;
            m01 = -sin * worldScaleY;
            m11 = cos * worldScaleY;
            if (flipX)
            {
                m00 = -m00;
                m01 = -m01;
            }
            if (flipY)
            {
                m10 = -m10;
                m11 = -m11;
            }
        }

        public void SetToSetupPose()
        {
            x = data.x;
            y = data.y;
            rotation = data.rotation;
            scaleX = data.scaleX;
            scaleY = data.scaleY;
        }

        public void WorldToLocal(float worldX, float worldY, out float localX, out float localY)
        {
            float dx = worldX - this.worldX, dy = worldY - this.worldY;
            float det = m00 * m11 - m01 * m10;
            // A singular matrix, such as one from a zero scale, gives an inverse determinant of
            // zero here, so WorldToLocal returns (0, 0). The spine-csharp Bone divides without
            // this check.
            float invDet = det == 0 ? 0 : 1 / det;
            localX = (dx * m11 - dy * m01) * invDet;
            localY = (dy * m00 - dx * m10) * invDet;
        }

        public void LocalToWorld(float localX, float localY, out float worldX, out float worldY)
        {
            worldX = localX * m00 + localY * m01 + this.worldX;
            worldY = localX * m10 + localY * m11 + this.worldY;
        }

        public override string ToString()
        {
            return data.name;
        }
    }

    public class Slot
    {
        internal SlotData data;
        internal Bone bone;
        internal float r, g, b, a;
        /// <summary>
        /// The attachment is kept only as a name, so SetToSetupPose copies the setup name without
        /// any lookup. The spine-csharp Slot holds an Attachment object, which it resolves through
        /// the skeleton's skins.
        /// </summary>
        internal string attachmentName;
        internal float attachmentTime;

        public Slot(SlotData data, Bone bone)
        {
            if (data == null) throw new ArgumentNullException("data");
            if (bone == null) throw new ArgumentNullException("bone");
            this.data = data;
            this.bone = bone;
            SetToSetupPose();
        }

        public SlotData Data { get { return data; } }
        public Bone Bone { get { return bone; } }
        public Skeleton Skeleton { get { return bone.skeleton; } }
        public float R { get { return r; } set { r = value; } }
        public float G { get { return g; } set { g = value; } }
        public float B { get { return b; } set { b = value; } }
        public float A { get { return a; } set { a = value; } }

        /// <summary>The attachment shown in this slot, by name (null shows nothing).</summary>
        public string Attachment
        {
            get { return attachmentName; }
            set
            {
                attachmentName = value;
                attachmentTime = bone.skeleton.time;
            }
        }

        public float AttachmentTime
        {
            get { return bone.skeleton.time - attachmentTime; }
            set { attachmentTime = bone.skeleton.time - value; }
        }

        public void SetToSetupPose()
        {
            r = data.r;
            g = data.g;
            b = data.b;
            a = data.a;
            Attachment = data.attachmentName;
        }

        public override string ToString()
        {
            return data.name;
        }
    }

    /// <summary>
    /// This Skeleton keeps no skin, so it has no SetSkin or GetAttachment, and attachments exist
    /// only as names on slots. The spine-csharp Skeleton resolves attachments through its current
    /// and default skins.
    /// </summary>
    public class Skeleton
    {
        internal SkeletonData data;
        internal List<Bone> bones;
        internal List<Slot> slots;
        internal List<Slot> drawOrder;
        internal float r = 1, g = 1, b = 1, a = 1;
        internal float time;
        internal bool flipX, flipY;
        internal float x, y;

        public Skeleton(SkeletonData data)
        {
            if (data == null) throw new ArgumentNullException("data");
            this.data = data;
            bones = new List<Bone>(data.bones.Count);
            foreach (BoneData boneData in data.bones)
            {
                Bone parent = boneData.parent == null ? null : bones[data.bones.IndexOf(boneData.parent)];
                Bone bone = new Bone(boneData, this, parent);
                if (parent != null) parent.children.Add(bone);
                bones.Add(bone);
            }
            slots = new List<Slot>(data.slots.Count);
            drawOrder = new List<Slot>(data.slots.Count);
            foreach (SlotData slotData in data.slots)
            {
                Slot slot = new Slot(slotData, bones[data.bones.IndexOf(slotData.boneData)]);
                slots.Add(slot);
                drawOrder.Add(slot);
            }
            UpdateWorldTransform();
        }

        public SkeletonData Data { get { return data; } }
        public List<Bone> Bones { get { return bones; } }
        public List<Slot> Slots { get { return slots; } }
        public List<Slot> DrawOrder { get { return drawOrder; } }
        public float R { get { return r; } set { r = value; } }
        public float G { get { return g; } set { g = value; } }
        public float B { get { return b; } set { b = value; } }
        public float A { get { return a; } set { a = value; } }
        public float Time { get { return time; } set { time = value; } }
        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        public bool FlipX { get { return flipX; } set { flipX = value; } }
        public bool FlipY { get { return flipY; } set { flipY = value; } }

        public Bone RootBone
        {
            get { return bones.Count == 0 ? null : bones[0]; }
        }

        /// <summary>Bones are held parents first, so one pass updates every world transform.</summary>
        public void UpdateWorldTransform()
        {
            for (int i = 0; i < bones.Count; i++)
            {
                bones[i].UpdateWorldTransform();
            }
        }

        public void SetToSetupPose()
        {
            SetBonesToSetupPose();
            SetSlotsToSetupPose();
        }

        public void SetBonesToSetupPose()
        {
            for (int i = 0; i < bones.Count; i++)
            {
                bones[i].SetToSetupPose();
            }
        }

        public void SetSlotsToSetupPose()
        {
            drawOrder.Clear();
            drawOrder.AddRange(slots);
            for (int i = 0; i < slots.Count; i++)
            {
                slots[i].SetToSetupPose();
            }
        }

        public Bone FindBone(string boneName)
        {
            if (boneName == null) throw new ArgumentNullException("boneName");
            for (int i = 0; i < bones.Count; i++)
            {
                if (bones[i].data.name == boneName) return bones[i];
            }
            return null;
        }

        public int FindBoneIndex(string boneName)
        {
            if (boneName == null) throw new ArgumentNullException("boneName");
            for (int i = 0; i < bones.Count; i++)
            {
                if (bones[i].data.name == boneName) return i;
            }
            return -1;
        }

        public Slot FindSlot(string slotName)
        {
            if (slotName == null) throw new ArgumentNullException("slotName");
            for (int i = 0; i < slots.Count; i++)
            {
                if (slots[i].data.name == slotName) return slots[i];
            }
            return null;
        }

        public int FindSlotIndex(string slotName)
        {
            if (slotName == null) throw new ArgumentNullException("slotName");
            for (int i = 0; i < slots.Count; i++)
            {
                if (slots[i].data.name == slotName) return i;
            }
            return -1;
        }

        /// <summary>Shows the named attachment in the named slot (null clears it).</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            Slot slot = FindSlot(slotName);
            if (slot == null) throw new Exception("Slot not found: " + slotName);
            // Any name is stored without a check here. The spine-csharp Skeleton.SetAttachment
            // resolves a non-null name through the skins and throws when the slot has no
            // attachment by that name.
            slot.Attachment = attachmentName;
        }

        public void Update(float delta)
        {
            time += delta;
        }
    }
}
