/*
 * A map object that XmlSerializer writes as the gameobject element. OnInitEnd builds its scene
 * object from its template data through ObjectManager and tags it with the type's full name, which
 * CMap searches for when it gathers objects to save. Its binary form is only the common CSerialize
 * part.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

namespace MapEditor
{
    [XmlRootAttribute("gameobject")]
    public class CGameObject : CSerialize, IBinSerial
    {
        public CGameObject()
        {

        }

        public CGameObject(GameObject obj)
        {
        }

        public override void OnInitEnd()
        {
            gameObject = ObjectManager.Instance.CreateObjectFromTemplateData(this);
            gameObject.tag = this.GetType().FullName;
        }

        public override void CollectSerializeInfoStart()
        {
          
        }

        public override void CollectSerializeInfoEnd()
        {
        }

        public override void OnInitCoroutineEnd(GameObject coroutineObject)
        {
        }

        public void WriteBin(BinaryWriter writer)
        {
            WriteSerializeBin(writer);
        }

        public void ReadBin(BinaryReader reader)
        {
            ReadSerializeBin(reader);
        }
    }
}
