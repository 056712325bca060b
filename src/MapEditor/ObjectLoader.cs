/*
 * Base component for objects that carry a prefab path and implement their own serialize and
 * deserialize steps.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor
{
    public  abstract class ObjectLoader : MonoBehaviour
    {

        public string prefabPath { get; set; }

        public abstract void Serialization();
        public abstract void DeSerialization();



    }
}
