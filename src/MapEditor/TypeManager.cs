/*
 * Resolves a type name to a System.Type, first with Type.GetType and then by searching each
 * registered assembly. Only the assembly containing AnimationState is registered, so the lookup
 * covers the UnityEngine runtime assembly. The result is null when nothing matches. The singleton
 * registers its assemblies on first access, so GetObjectType must be reached through Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace MapEditor
{
    public class TypeManager
    {
        private static TypeManager m_instance = null;
        List<Assembly> m_assembly;

        public static TypeManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new TypeManager();
                    m_instance.Init();
                }
                return m_instance;
            }
        }

        void Init()
        {
            m_assembly = new List<Assembly>();
            m_assembly.Add(typeof(AnimationState).Assembly);
        }

        public System.Type GetObjectType(string name)
        {
            // Type.GetType with an unqualified name searches only the calling assembly and
            // mscorlib, which is why the fallback loop is needed.
            System.Type type = System.Type.GetType(name);
            if (type == null)
            {
                foreach (var ass in m_assembly)
                {
                    type = ass.GetType(name);
                    if (type != null)
                        break;
                }
            }
            return type;
        }
    } 
}
