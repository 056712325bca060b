// Stand-in for Unity's Instantiate copy: the hierarchy, its components and their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        private const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Assembly s_Engine = typeof(Object).Assembly;

        public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation, bool setPose)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp == null)
                return CloneAsset(original, map);
            if (srcGo == null)
                srcGo = srcComp.gameObject;

            List<Component> created = new List<Component>();
            GameObject root = CopyHierarchy(srcGo, map, created);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            root.name = srcGo.name + "(Clone)";

            Transform rt = root.transform;
            Transform st = srcGo.transform;
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
            }
            if (setPose)
            {
                rt.position = position;
                rt.rotation = rotation;
            }
            else if (parent == null || worldSpace)
            {
                rt.position = st.position;
                rt.rotation = st.rotation;
            }
            foreach (Component c in created)
            {
                if (!c.m_Destroyed)
                    EngineLoop.ComponentAdded(c);
            }
            return srcComp != null ? (Object)map[srcComp] : root;
        }

        private static GameObject CopyHierarchy(GameObject src, Dictionary<object, object> map, List<Component> created)
        {
            GameObject dst = new GameObject(src.name, false);
            map[src] = dst;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            if (src.transform.GetType() != typeof(Transform))
                dst.AddComponent(src.transform.GetType());
            map[src.transform] = dst.transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.AttachComponent(copy);
                map[c] = copy;
                created.Add(copy);
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map, created);
                childCopy.transform.m_Parent = dst.transform;
                dst.transform.m_Children.Add(childCopy.transform);
            }
            return dst;
        }

        private static Object CloneAsset(Object original, Dictionary<object, object> map)
        {
            Object copy = original.ShallowCopy();
            map[original] = copy;
            for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(kFields))
                {
                    object v = f.GetValue(copy);
                    if (v is Array || v is IList || v is IDictionary)
                        f.SetValue(copy, CloneValue(v, map, true));
                }
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Engine types keep all their state; game types keep what Unity serializes (public or [SerializeField]).
        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(kFields))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !IsSerializable(f.FieldType)))
                        continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, engine));
                }
            }
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            if (t.Assembly == s_Engine)
                return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface
                && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        private static object CloneValue(object value, Dictionary<object, object> map, bool engine)
        {
            if (value == null || value is string || value is Delegate)
                return value;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum)
                return value;
            object mapped;
            if (value is Object)
                return map.TryGetValue(value, out mapped) ? mapped : value;
            if (!t.IsValueType && map.TryGetValue(value, out mapped))
                return mapped;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map, engine), i);
                return copy;
            }
            if (value is IList list && t.GetConstructor(Type.EmptyTypes) != null)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (object item in list)
                    copy.Add(CloneValue(item, map, engine));
                return copy;
            }
            if (value is IDictionary dict && engine && t.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                map[value] = copy;
                foreach (DictionaryEntry e in dict)
                    copy[CloneValue(e.Key, map, engine)] = CloneValue(e.Value, map, engine);
                return copy;
            }
            bool ownType = t.Assembly == s_Engine || (t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System")));
            if (!ownType || (t.IsValueType && t.Assembly == s_Engine))
                return value;
            // Each plain serializable object is cloned once and that clone is reused, so fields
            // that shared one instance still share its copy; Unity's serializer, outside
            // SerializeReference, gives each such field its own copy.
            object clone = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType)
                map[value] = clone;
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
