/*
 * Declares the map editor's shared vocabulary: export, saving, area, island and tile enums,
 * several of them tagged for XmlSerializer. It also holds a binary serialization contract and
 * delegates through which editor hooks draw a CSerialize object with its TemplateData or react to
 * it. NodeData is the only type with logic: its constructor picks a member's XML node name from
 * that member's attributes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;

namespace MapEditor
{
    public enum AreaTType
    {
        Ordinary = 0,
        Resourceful = 1,
        Center = 2,
    }

    public enum EExportMode
    {
        minSize = 0,
        readerable = 1,
        /// <summary>
        /// single and compact are aliases of minSize, and all three equal 0. A comparison with any
        /// one of them therefore matches the other two, and Enum.ToString on 0 may print any of the
        /// three names.
        /// </summary>
        single = minSize,           // Data2Lua/Head2Lua: one line, trimmed
        compact = minSize,          // Const2Lua: trimmed
    }

    public enum EExportType
    {
        Xml = 0,
        Lua = 1,
        Json = 2,
        Bin = 3,
    }

    public enum EInState
    {
        Unknow = 0,
        AllIn = 1,
        AllOut = 2,
        InOut = 3,
    }

    public enum EMapType
    {
        Normal = 0,
        Degree45 = 1,
    }

    public enum EObjType
    {
        Reference = 0,
        Export = 1,
        UnExport = 2,
    }

    public enum ETemplateDataType
    {
        DEFAULT = 0,
        LIST = 1,
        TEXTFIELD = 2,
        ENUM = 3,
        CATEGORY = 4,
    }

    public enum ETextFieldType
    {
        TFloat = 0,
        TInt = 1,
        TString = 2,
    }

    public interface IBinSerial
    {
        /// <summary>
        /// When a stream holds several objects, it stays aligned only if ReadBin consumes exactly
        /// the bytes WriteBin wrote for the same object.
        /// </summary>
        void WriteBin(BinaryWriter writer);
        void ReadBin(BinaryReader reader);
    }

    [XmlRoot("IslandPortType")]
    public enum IslandPortType
    {
        Short = 0,
        Long = 1,
    }

    public enum IslandSize
    {
        /// <summary>
        /// The members are listed from R down, but their values run from A = 0 to R = 17, so
        /// comparison and sorting follow the letters, not the listing order.
        /// </summary>
        R = 17,
        Q = 16,
        P = 15,
        O = 14,
        N = 13,
        M = 12,
        L = 11,
        K = 10,
        J = 9,
        I = 8,
        H = 7,
        G = 6,
        F = 5,
        E = 4,
        D = 3,
        C = 2,
        B = 1,
        A = 0,
    }

    [XmlRoot("IslandSlotDir")]
    public enum IslandSlotDir
    {
        D90 = 0,
        D180 = 1,
        D270 = 2,
        D360 = 3,
    }

    [XmlRoot("IslandSlotType")]
    public enum IslandSlotType
    {
        /// <summary>
        /// The values leave gaps at 5 to 9 and 13 to 29, so casting an int from a gap gives an
        /// unnamed value.
        /// </summary>
        Disable = 0,
        City = 1,
        Enemy = 2,
        CityAndEnemy = 3,
        NPCPort = 4,
        Building01 = 10,
        Building02 = 11,
        Building03 = 12,
        Res01 = 30,
        Res02 = 31,
        Res03 = 32,
    }

    public struct MethodData
    {
        public MethodInfo mi;
        public TemplateData data;
    }

    [Flags]
    [XmlRoot("MyStaticEditorFlags")]
    public enum MyStaticEditorFlags
    {
        /// <summary>
        /// The values are distinct powers of two declared out of order, so they combine bitwise;
        /// for example, LightmapStatic | BatchingStatic is 1 + 4 = 5.
        /// </summary>
        [XmlElement(typeof(int))]
        LightmapStatic = 1,
        [XmlElement(typeof(int))]
        OccluderStatic = 2,
        [XmlElement(typeof(int))]
        OccludeeStatic = 16,
        [XmlElement(typeof(int))]
        BatchingStatic = 4,
        [XmlElement(typeof(int))]
        NavigationStatic = 8,
        [XmlElement(typeof(int))]
        OffMeshLinkGeneration = 32,
    }

    public struct NodeData
    {
        public string memberName;
        public string nodeName;
        public object val;

        /// <summary>
        /// A member with its attributes: the node is named by its XmlElement attribute, else by
        /// the member.
        /// </summary>
        public NodeData(string memberName, object[] attrs, object val)
        {
            // Both names start as the member name, so a member with no named XmlElement keeps its
            // own name as its node name.
            this.memberName = memberName;
            this.nodeName = memberName;
            // Every attribute is checked, so when several XmlElement attributes carry names, the
            // last one wins; a null attrs array makes the foreach throw NullReferenceException.
            foreach (object attr in attrs)
            {
                XmlElementAttribute element = attr as XmlElementAttribute;
                // The as cast skips attributes of other types, and an empty ElementName is
                // ignored; for example, member pos with XmlElement("Position") gets nodeName
                // Position.
                if (element != null && !string.IsNullOrEmpty(element.ElementName))
                {
                    this.nodeName = element.ElementName;
                }
            }
            this.val = val;
        }
    }

    /// <summary>
    /// The two custom GUI hooks return TemplateData, so the callee can hand back changed data,
    /// while the gizmo and change hooks return nothing.
    /// </summary>
    public delegate TemplateData OnCustomInspectorGUIDelegate(string attributeName, CSerialize csObj, TemplateData data);

    public delegate TemplateData OnCustomSceneGUIDelegate(string attributeName, CSerialize csObj, TemplateData data);

    public delegate void OnDrawGizmosDelegate(CSerialize cSer, TemplateData vdata);

    public delegate void OnDrawGizmosSelectedDelegate(CSerialize cSer, TemplateData vdata);

    public delegate void OnManualChangedDelegate(CSerialize csObj, TemplateData data);

    public delegate void OnSystemChangedDelegate(CSerialize csObj, TemplateData data);

    [XmlRoot("PhysicsFlags")]
    [Flags]
    public enum PhysicsFlags
    {
        Earth = 1,
        Water = 2,
    }

    [Flags]
    [XmlRoot("RectAreaDecorate")]
    public enum RectAreaDecorate
    {
        [XmlElement(typeof(int))]
        None = 0,
        [XmlElement(typeof(int))]
        Border = 1,
        [XmlElement(typeof(int))]
        Fill = 2,
    }

    [XmlRoot("RectAreaUsage")]
    [Flags]
    public enum RectAreaUsage
    {
        /// <summary>
        /// SafeArea is 0, the value with no bits set, so OccupiedArea is the only bit this enum
        /// defines.
        /// </summary>
        [XmlElement(typeof(int))]
        SafeArea = 0,
        [XmlElement(typeof(int))]
        OccupiedArea = 1,
    }

    public struct SMiniMapIconConfig
    {
        public string name;
        public string matName;
        public Vector3 pos;
        public Vector3 scale;
    }

    public struct STFList
    {
        public int valueNum;
        public string valueString;
    }

    public struct STextField
    {
        public string name;
        public string type;
        public int length;
    }

    public enum SavingFormat
    {
        /// <summary>
        /// These numbers differ from EExportType, where Bin is 3, so the two enums cannot be cast
        /// into each other.
        /// </summary>
        Xml = 0,
        Bin = 1,
    }

    public struct TileRect
    {
        public int x;
        public int y;
        public int w;
        public int h;
    }

    public enum TowerTType
    {
        T0 = 0,
        T1 = 1,
        T2 = 2,
        T3 = 3,
        T4 = 4,
    }
}
