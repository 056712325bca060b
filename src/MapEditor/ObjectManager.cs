/*
 * Owns the editor's scene objects: a lazily built singleton that finds or creates three named
 * container objects, clones prefabs or makes empty objects under them, and keeps a key-to-object
 * table. Template objects are built from their data by CreateObjectFromTemplateData, which
 * resolves the parent from that table, picks the prefab from the Prefab attribute, attaches a
 * TemplateObject and registers the object by id before replaying every attribute's change handler.
 * For new objects NewTemplateData runs first, copying the template defaults, assigning the id and
 * registering a plain parent. Destroyed objects' data and disabled objects are kept in side
 * tables.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MapEditor
{
    public class ObjectManager
    {
        /// <summary>
        /// Created on first access, and Init runs only then, so the containers are registered once.
        /// </summary>
        private static ObjectManager m_intance = null;
        public static ObjectManager Instance
        {
            get
            {
                if (m_intance == null)
                {
                    m_intance = new ObjectManager();
                    m_intance.Init();
                }
                return m_intance;
            }
        }

        private GameObject m_conReferenceOjb;
        public GameObject ConReferOjb
        {
            get
            {
                // The object is found by name in the scene, else created. UnityEngine.Object's ==
                // null also holds for a destroyed object, so a container that was destroyed is
                // looked up or recreated on the next access.
                if (m_conReferenceOjb == null)
                {
                    m_conReferenceOjb = GameObject.Find(MapGlobalConfig.m_containerReference);
                    if (m_conReferenceOjb == null)
                    {
                        m_conReferenceOjb = new GameObject();
                        m_conReferenceOjb.name = MapGlobalConfig.m_containerReference;
                    }
                }
                return m_conReferenceOjb;
            }
            private set
            {
                m_conReferenceOjb = value;
            }
        }

        private GameObject m_conExportOjb;
        public GameObject ConExportOjb
        {
            get
            {
                // Same find-or-create rule as ConReferOjb.
                if (m_conExportOjb == null)
                {
                    m_conExportOjb = GameObject.Find(MapGlobalConfig.m_containerExport);
                    if (m_conExportOjb == null)
                    {
                        m_conExportOjb = new GameObject();
                        m_conExportOjb.name = MapGlobalConfig.m_containerExport;
                    }
                }
                return m_conExportOjb;
            }
            private set
            {
                m_conExportOjb = value;
            }
        }

        private GameObject m_conUnExportOjb;
        public GameObject ConUnExportOjb
        {
            get
            {
                if (m_conUnExportOjb == null)
                {
                    m_conUnExportOjb = GameObject.Find(MapGlobalConfig.m_containerUnExport);
                    if (m_conUnExportOjb == null)
                    {
                        m_conUnExportOjb = new GameObject();
                        m_conUnExportOjb.name = MapGlobalConfig.m_containerUnExport;
                    }
                }
                return m_conUnExportOjb;
            }
            private set
            {
                m_conUnExportOjb = value;
            }  
        }

        /// <summary>
        /// Objects by key: template objects by their id, plain parents by their name, and the
        /// containers by their EObjType name.
        /// </summary>
        SerializableDictionary<string, GameObject> m_objects = new SerializableDictionary<string, GameObject>();
        Dictionary<string, GameObject> m_rootObject = new Dictionary<string, GameObject>();
        /// <summary>
        /// Data of template objects whose GameObject was destroyed, kept so RedoDestroyObject can
        /// hand it back.
        /// </summary>
        Dictionary<GameObject, CSerialize> destroyObjs = new Dictionary<GameObject, CSerialize>();

        public List<GameObject> disableCObjs = new List<GameObject>();

        /// <summary>
        /// Only the three container types map to a parent; any other value returns null, and
        /// callers that use parent.transform would then throw.
        /// </summary>
        public GameObject getParent(EObjType type)
        {
            GameObject parent = null;
            switch (type)
            {
                case EObjType.Reference:
                    parent = ConReferOjb;
                    break;
                case EObjType.Export:
                    parent = ConExportOjb;
                    break;
                case EObjType.UnExport:
                    parent = ConUnExportOjb;
                    break;
            }
            return parent;
        }

        public GameObject Instantiate(EObjType type, GameObject obj)
        {
            GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
            GameObject parent = getParent(type);
            // Assigning transform.parent keeps the clone's world position and rotation.
            cloneObj.transform.parent = parent.transform;
            return cloneObj;
        }

        public void Init()
        {
            // Reading each container property here finds or creates that object; m_rootObject.Add
            // would throw on a second Init, which Instance avoids by calling it once.
            m_rootObject.Add(EObjType.Reference.ToString(), ConReferOjb);
            m_rootObject.Add(EObjType.Export.ToString(), ConExportOjb);
            m_rootObject.Add(EObjType.UnExport.ToString(), ConUnExportOjb);
            foreach (var item in m_rootObject)
            {
                Push(item.Key, item.Value);
            }
        }

        public GameObject Instantiate(GameObject parent, GameObject obj)
        {
            GameObject cloneObj = GameObject.Instantiate(obj) as GameObject;
            cloneObj.transform.parent = parent.transform;
            // Setting the parent keeps the world rotation, so the source's local rotation is
            // copied back to make the clone's rotation relative to its new parent match the
            // source.
            cloneObj.transform.localEulerAngles = obj.transform.localEulerAngles;
            return cloneObj;
        }
        
        public void Destroy(GameObject obj)
        {
            // GameObject.Destroy takes effect at the end of the frame, while DestroyImmediate
            // below removes the object at once.
            GameObject.Destroy(obj);
        }

        public void DestroyImmediate(GameObject obj)
        {
            GameObject.DestroyImmediate(obj);
        }

        public void Push(string key, GameObject obj)
        {
            // A key is reused only when its old object is gone. Unity's == null is true for
            // destroyed objects, so such entries are dropped first; a live entry is not removed
            // here.
            if (m_objects.ContainsKey(key))
            {
                // 清理
                if (m_objects[key] == null)
                {
                    m_objects.Remove(key);
                }
            }
            m_objects.Add(key, obj);
        }
        
        public void SaveObjectTree()
        {

        }
        
        public GameObject CreateObject(EObjType type)
        {
            GameObject obj = new GameObject();
            GameObject parent = getParent(type);
            obj.transform.parent = parent.transform;
            return obj;
        }

        public GameObject CreateObject(string key, EObjType type)
        {
            GameObject obj = new GameObject();
            GameObject parent = getParent(type);
            obj.transform.parent = parent.transform;
            Push(key, obj);
            return obj;
        }

        #region 逻辑基础相关操作
        /// <summary>
        /// Builds the scene object of a template object's data: its prefab (the template's Prefab
        /// attribute: group in debugValues[0], index in values[0]) or an empty object, under its
        /// parent (parentId) or the export container, with a TemplateObject carrying the data;
        /// every attribute is then applied to it.
        /// </summary>
        public GameObject CreateObjectFromTemplateData(CSerialize cser)
        {
            cser.RestoreTemplateInfo();
            GameObject parent = null;
            // The parent is the object registered for parentId. A null id, an unknown key or a
            // destroyed object (Unity's == null) falls back to the export container.
            if (cser.parentId != null && m_objects.ContainsKey(cser.parentId))
            {
                parent = m_objects[cser.parentId];
            }
            if (parent == null)
            {
                parent = getParent(EObjType.Export);
            }

            GameObject obj;
            // The code treats a null typeName as no Prefab attribute; TemplateData is a struct,
            // and its default value has a null typeName.
            TemplateData prefab = cser.GetAttributeByType(TemplateKeyWord.k_prefab);
            // values[0] is parsed through ToString, so the index may be stored as a boxed int or
            // as text. For example, values[0] = 2 clones the third prefab of the group named in
            // debugValues[0].
            GameObject res = prefab.typeName != null
                ? PrefabManager.Instance.GetPefab((string)prefab.debugValues[0], int.Parse(prefab.values[0].ToString())) as GameObject
                : null;
            if (res != null)
            {
                obj = Instantiate(parent, res);
            }
            else
            {
                obj = new GameObject();
                obj.transform.parent = parent.transform;
            }
            obj.name = cser.objTemplate;
            cser.gameObject = obj;
            TemplateObject tobj = obj.AddComponent<TemplateObject>();
            tobj.info = cser;
            // The object and its data are linked both ways (cser.gameObject, tobj.info) and
            // registered by id before the attribute handlers run below.
            Push(cser.id, obj);

            // The handler for each attribute's typeName is replayed, so stored values are applied
            // once the parent, the prefab clone and the component all exist.
            foreach (var pair in cser.allNumberfields)
            {
                AttributeManager.Instance.CallOnManualChanged(pair.Value.typeName, cser, pair.Value);
            }
            return obj;
        }

        /// <summary>
        /// A new object of the template, with the template's default values, placed at pos.
        /// </summary>
        public GameObject CreateObjectFromTemplate(GameObject parent, string name, Vector3 pos)
        {
            CGameObject cser = NewTemplateData(parent, name);
            GameObject obj = CreateObjectFromTemplateData(cser);
            // The position is set after CreateObjectFromTemplateData returns, so the attribute
            // handlers run before the object is moved to pos; CheckSystemAttributes runs after the
            // move.
            obj.transform.position = pos;
            cser.CheckSystemAttributes();
            // Unity throws when this tag is not defined in the project's tag list.
            obj.tag = typeof(CGameObject).FullName;
            return obj;
        }

        /// <summary>
        /// A new object of the template whose Prefab attribute takes the prefabIndex-th prefab of
        /// its group.
        /// </summary>
        public GameObject CreateObjectFromTemplate(GameObject parent, string name, int prefabIndex)
        {
            CGameObject cser = NewTemplateData(parent, name);
            string prefabName = TemplateManager.Instance.GetTemplateData(cser.allNumberfields, TemplateKeyWord.k_prefab);
            // Templates without a Prefab attribute ignore prefabIndex.
            if (prefabName != null)
            {
                // TemplateData is a struct, so the indexer returns a copy, but values is an array
                // reference, so the write lands in the stored entry. NewTemplateData cloned that
                // array, which leaves the template's defaults unchanged.
                cser.allNumberfields[prefabName].values[0] = prefabIndex;
            }
            GameObject obj = CreateObjectFromTemplateData(cser);
            obj.tag = typeof(CGameObject).FullName;
            return obj;
        }

        private CGameObject NewTemplateData(GameObject parent, string name)
        {
            // GetTemplate returns null for an unknown name, and the loop below would then throw,
            // so name must be a loaded template.
            Dictionary<string, TemplateData> tmp = TemplateManager.Instance.GetTemplate(name);
            CGameObject cser = new CGameObject();
            cser.objTemplate = name;
            cser.id = UdidManager.NewUdid(name);
            cser.allNumberfields = new SerializableDictionary<string, TemplateData>();
            foreach (var pair in tmp)
            {
                // Copied through the TemplateData copy constructor, so each object owns its values
                // arrays.
                cser.allNumberfields.Add(pair.Key, new TemplateData(pair.Value));
            }
            if (parent != null)
            {
                // A template parent is referenced by its id. Any other parent is referenced by its
                // name and registered in m_objects so CreateObjectFromTemplateData can resolve it;
                // two plain parents sharing a name resolve to the first one registered.
                TemplateObject pobj = parent.GetComponent<TemplateObject>();
                if (pobj != null)
                {
                    cser.parentId = pobj.info.id;
                }
                else
                {
                    cser.parentId = parent.name;
                    if (!m_objects.ContainsKey(parent.name))
                    {
                        Push(parent.name, parent);
                    }
                }
            }
            return cser;
        }
        #endregion

        #region 模板系统的删除
        public void OnDestroyObject(CSerialize cser)
        {
            // Keyed by the GameObject; recording the same object twice throws, as Dictionary.Add
            // does for a duplicate key.
            destroyObjs.Add(cser.gameObject, cser);
        }

        public void RedoDestroyObject(GameObject obj, TemplateObject sp)
        {
            // Hands the stored data to sp and forgets it, so each record is restored at most once;
            // an unknown object leaves sp untouched.
            if (destroyObjs.ContainsKey(obj))
            {
                sp.info = destroyObjs[obj];
                destroyObjs.Remove(obj);
            }
        }

        public void DisableCObj(GameObject o)
        {
            // The list allows duplicates, and EnableCObj removes one occurrence per call.
            disableCObjs.Add(o);
        }

        public void EnableCObj(GameObject o)
        {
            if (disableCObjs.Contains(o))
            {
                disableCObjs.Remove(o);
            }
        }
        #endregion
    }
}
