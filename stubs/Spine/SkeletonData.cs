// Stand-in for the Spine runtime (spine-csharp): the skeleton's setup data, read from a Spine JSON
// export. Bones, slots, events and animations with their bone and event timelines; an animation's
// duration is the time of its last key. No drawing: attachments and skins are kept by name only.
// An animation the data does not hold (the project's skeleton files are placeholders) is made on
// first use with SkeletonData.DefaultAnimationDuration (1 second) and no timelines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Spine
{
    public class BoneData
    {
        internal BoneData parent;
        internal string name;
        internal float length, x, y, rotation, scaleX = 1, scaleY = 1;
        internal bool inheritScale = true, inheritRotation = true;

        public BoneData(string name, BoneData parent)
        {
            if (name == null) throw new ArgumentNullException("name");
            this.name = name;
            this.parent = parent;
        }

        public BoneData Parent { get { return parent; } }
        public string Name { get { return name; } }
        public float Length { get { return length; } set { length = value; } }
        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        public float Rotation { get { return rotation; } set { rotation = value; } }
        public float ScaleX { get { return scaleX; } set { scaleX = value; } }
        public float ScaleY { get { return scaleY; } set { scaleY = value; } }
        public bool InheritScale { get { return inheritScale; } set { inheritScale = value; } }
        public bool InheritRotation { get { return inheritRotation; } set { inheritRotation = value; } }

        public override string ToString()
        {
            return name;
        }
    }

    public class SlotData
    {
        internal string name;
        internal BoneData boneData;
        internal float r = 1, g = 1, b = 1, a = 1;
        internal string attachmentName;

        public SlotData(string name, BoneData boneData)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (boneData == null) throw new ArgumentNullException("boneData");
            this.name = name;
            this.boneData = boneData;
        }

        public string Name { get { return name; } }
        public BoneData BoneData { get { return boneData; } }
        public float R { get { return r; } set { r = value; } }
        public float G { get { return g; } set { g = value; } }
        public float B { get { return b; } set { b = value; } }
        public float A { get { return a; } set { a = value; } }
        public string AttachmentName { get { return attachmentName; } set { attachmentName = value; } }

        public override string ToString()
        {
            return name;
        }
    }

    public class EventData
    {
        internal string name;

        public EventData(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            this.name = name;
        }

        public string Name { get { return name; } }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }

        public override string ToString()
        {
            return name;
        }
    }

    public class SkeletonData
    {
        /// <summary>Duration given to an animation the skeleton data does not hold.</summary>
        public const float DefaultAnimationDuration = 1f;

        internal string name;
        internal List<BoneData> bones = new List<BoneData>();
        internal List<SlotData> slots = new List<SlotData>();
        internal List<EventData> events = new List<EventData>();
        internal List<Animation> animations = new List<Animation>();
        internal float width, height;

        public string Name { get { return name; } set { name = value; } }
        public List<BoneData> Bones { get { return bones; } }
        public List<SlotData> Slots { get { return slots; } }
        public List<EventData> Events { get { return events; } }
        public List<Animation> Animations { get { return animations; } }
        public float Width { get { return width; } set { width = value; } }
        public float Height { get { return height; } set { height = value; } }

        public BoneData FindBone(string boneName)
        {
            if (boneName == null) throw new ArgumentNullException("boneName");
            for (int i = 0; i < bones.Count; i++)
            {
                if (bones[i].name == boneName) return bones[i];
            }
            return null;
        }

        public int FindBoneIndex(string boneName)
        {
            if (boneName == null) throw new ArgumentNullException("boneName");
            for (int i = 0; i < bones.Count; i++)
            {
                if (bones[i].name == boneName) return i;
            }
            return -1;
        }

        public SlotData FindSlot(string slotName)
        {
            if (slotName == null) throw new ArgumentNullException("slotName");
            for (int i = 0; i < slots.Count; i++)
            {
                if (slots[i].name == slotName) return slots[i];
            }
            return null;
        }

        public int FindSlotIndex(string slotName)
        {
            if (slotName == null) throw new ArgumentNullException("slotName");
            for (int i = 0; i < slots.Count; i++)
            {
                if (slots[i].name == slotName) return i;
            }
            return -1;
        }

        public EventData FindEvent(string eventDataName)
        {
            if (eventDataName == null) throw new ArgumentNullException("eventDataName");
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].name == eventDataName) return events[i];
            }
            return null;
        }

        public Animation FindAnimation(string animationName)
        {
            if (animationName == null) throw new ArgumentNullException("animationName");
            for (int i = 0; i < animations.Count; i++)
            {
                if (animations[i].name == animationName) return animations[i];
            }
            return null;
        }

        /// <summary>The named animation, made with the default duration when the data lacks it.</summary>
        internal Animation FindOrAddAnimation(string animationName)
        {
            Animation animation = FindAnimation(animationName);
            if (animation == null)
            {
                animation = new Animation(animationName, new List<Timeline>(), DefaultAnimationDuration);
                animations.Add(animation);
            }
            return animation;
        }

        public override string ToString()
        {
            return name ?? base.ToString();
        }
    }

    /// <summary>Reads a Spine JSON export into SkeletonData (bones, slots, events, animations).</summary>
    public class SkeletonJson
    {
        public float Scale { get; set; }

        public SkeletonJson()
        {
            Scale = 1;
        }

        /// <summary>Empty or blank text gives a skeleton with only a root bone.</summary>
        public SkeletonData ReadSkeletonData(string json, string name)
        {
            SkeletonData data = new SkeletonData();
            data.name = name;
            if (string.IsNullOrWhiteSpace(json))
            {
                data.bones.Add(new BoneData("root", null));
                return data;
            }
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement root = doc.RootElement;
                JsonElement e;
                if (root.TryGetProperty("skeleton", out e) && e.ValueKind == JsonValueKind.Object)
                {
                    data.width = GetFloat(e, "width", 0);
                    data.height = GetFloat(e, "height", 0);
                }
                if (root.TryGetProperty("bones", out e))
                {
                    foreach (JsonElement b in e.EnumerateArray())
                    {
                        BoneData parent = null;
                        string parentName = GetString(b, "parent", null);
                        if (parentName != null)
                        {
                            parent = data.FindBone(parentName);
                            if (parent == null) throw new Exception("Parent bone not found: " + parentName);
                        }
                        BoneData bone = new BoneData(GetString(b, "name", null), parent);
                        bone.length = GetFloat(b, "length", 0) * Scale;
                        bone.x = GetFloat(b, "x", 0) * Scale;
                        bone.y = GetFloat(b, "y", 0) * Scale;
                        bone.rotation = GetFloat(b, "rotation", 0);
                        bone.scaleX = GetFloat(b, "scaleX", 1);
                        bone.scaleY = GetFloat(b, "scaleY", 1);
                        bone.inheritScale = GetBool(b, "inheritScale", true);
                        bone.inheritRotation = GetBool(b, "inheritRotation", true);
                        data.bones.Add(bone);
                    }
                }
                if (data.bones.Count == 0) data.bones.Add(new BoneData("root", null));
                if (root.TryGetProperty("slots", out e))
                {
                    foreach (JsonElement s in e.EnumerateArray())
                    {
                        string boneName = GetString(s, "bone", null);
                        BoneData bone = data.FindBone(boneName);
                        if (bone == null) throw new Exception("Slot bone not found: " + boneName);
                        // Only the slot's bone, name and setup attachment are read. A slot's
                        // "color" in the export is ignored here, so R, G, B and A stay at their
                        // opaque white default of 1. The Spine runtime reads that colour into the
                        // slot data.
                        SlotData slot = new SlotData(GetString(s, "name", null), bone);
                        slot.attachmentName = GetString(s, "attachment", null);
                        data.slots.Add(slot);
                    }
                }
                if (root.TryGetProperty("events", out e) && e.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        EventData ed = new EventData(p.Name);
                        ed.Int = (int)GetFloat(p.Value, "int", 0);
                        ed.Float = GetFloat(p.Value, "float", 0);
                        ed.String = GetString(p.Value, "string", null);
                        data.events.Add(ed);
                    }
                }
                // This stub reads no skins, IK or other constraints from the export, and goes
                // straight from events to animations. The Spine runtime builds those parts of the
                // skeleton data from the same JSON.
                if (root.TryGetProperty("animations", out e) && e.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        data.animations.Add(ReadAnimation(p.Name, p.Value, data));
                    }
                }
            }
            return data;
        }

        private Animation ReadAnimation(string name, JsonElement map, SkeletonData data)
        {
            List<Timeline> timelines = new List<Timeline>();
            float duration = 0;
            JsonElement e;
            if (map.TryGetProperty("bones", out e) && e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty boneMap in e.EnumerateObject())
                {
                    int boneIndex = data.FindBoneIndex(boneMap.Name);
                    if (boneIndex == -1) throw new Exception("Bone not found: " + boneMap.Name);
                    foreach (JsonProperty timelineMap in boneMap.Value.EnumerateObject())
                    {
                        BoneTimeline timeline;
                        float scale = 1;
                        if (timelineMap.Name == "rotate")
                        {
                            timeline = new BoneTimeline(BoneTimeline.Kind.Rotate, boneIndex);
                        }
                        else if (timelineMap.Name == "translate")
                        {
                            timeline = new BoneTimeline(BoneTimeline.Kind.Translate, boneIndex);
                            scale = Scale;
                        }
                        else if (timelineMap.Name == "scale")
                        {
                            timeline = new BoneTimeline(BoneTimeline.Kind.Scale, boneIndex);
                        }
                        else
                        {
                            continue;
                        }
                        foreach (JsonElement key in timelineMap.Value.EnumerateArray())
                        {
                            float time = GetFloat(key, "time", 0);
                            // Only the "stepped" curve value is recognised here. A Bézier curve
                            // given as an array of control values is dropped without error,
                            // whereas the Spine runtime sets it on that key of the timeline.
                            bool stepped = key.TryGetProperty("curve", out JsonElement curve)
                                && curve.ValueKind == JsonValueKind.String && curve.GetString() == "stepped";
                            if (timeline.kind == BoneTimeline.Kind.Rotate)
                            {
                                timeline.AddKey(time, GetFloat(key, "angle", 0), 0, stepped);
                            }
                            else
                            {
                                float d = timeline.kind == BoneTimeline.Kind.Scale ? 1 : 0;
                                timeline.AddKey(time, GetFloat(key, "x", d) * scale, GetFloat(key, "y", d) * scale, stepped);
                            }
                            duration = Math.Max(duration, time);
                        }
                        timelines.Add(timeline);
                    }
                }
            }
            if (map.TryGetProperty("events", out e) && e.ValueKind == JsonValueKind.Array)
            {
                EventTimeline timeline = new EventTimeline();
                foreach (JsonElement key in e.EnumerateArray())
                {
                    string eventName = GetString(key, "name", null);
                    EventData eventData = data.FindEvent(eventName);
                    if (eventData == null) throw new Exception("Event not found: " + eventName);
                    Event ev = new Event(eventData);
                    ev.Int = key.TryGetProperty("int", out _) ? (int)GetFloat(key, "int", 0) : eventData.Int;
                    ev.Float = key.TryGetProperty("float", out _) ? GetFloat(key, "float", 0) : eventData.Float;
                    ev.String = GetString(key, "string", eventData.String);
                    float time = GetFloat(key, "time", 0);
                    timeline.AddKey(time, ev);
                    duration = Math.Max(duration, time);
                }
                timelines.Add(timeline);
            }
            // Slot colour, attachment and draw-order keys only count towards the length.
            foreach (string other in new[] { "slots", "drawOrder", "draworder", "ffd" })
            {
                if (map.TryGetProperty(other, out e)) duration = Math.Max(duration, LastKeyTime(e));
            }
            return new Animation(name, timelines, duration);
        }

        private static float LastKeyTime(JsonElement e)
        {
            float t = 0;
            if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    if (p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number) t = Math.Max(t, p.Value.GetSingle());
                    else t = Math.Max(t, LastKeyTime(p.Value));
                }
            }
            else if (e.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement c in e.EnumerateArray()) t = Math.Max(t, LastKeyTime(c));
            }
            return t;
        }

        private static float GetFloat(JsonElement map, string name, float defaultValue)
        {
            JsonElement v;
            if (map.ValueKind != JsonValueKind.Object || !map.TryGetProperty(name, out v)) return defaultValue;
            if (v.ValueKind == JsonValueKind.Number) return v.GetSingle();
            if (v.ValueKind == JsonValueKind.String)
            {
                float f;
                if (float.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
            }
            return defaultValue;
        }

        private static string GetString(JsonElement map, string name, string defaultValue)
        {
            JsonElement v;
            if (map.ValueKind != JsonValueKind.Object || !map.TryGetProperty(name, out v)) return defaultValue;
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
        }

        private static bool GetBool(JsonElement map, string name, bool defaultValue)
        {
            JsonElement v;
            if (map.ValueKind != JsonValueKind.Object || !map.TryGetProperty(name, out v)) return defaultValue;
            if (v.ValueKind == JsonValueKind.True) return true;
            if (v.ValueKind == JsonValueKind.False) return false;
            return defaultValue;
        }
    }
}
