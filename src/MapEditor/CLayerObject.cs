/*
 * Component that CLayer.OnInitEnd adds to a layer's scene object. Through info it holds the layer
 * it belongs to, plus editor display switches, shape and area selection state, and a tile color
 * palette.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MapEditor
{
    public class CLayerObject : ObjectInfoBase
    {
     

        /// <summary>
        /// Stands for no selected point (y is 1); m_selectPoint starts with it.
        /// </summary>
        public static Vector3 INVALIDPOINT = new Vector3(0, 1, 0);


        public bool m_needShowbrush = false;
        public bool m_showGrid = false;
        public bool m_showShapeID = false;
        public bool m_showCheckPoint = false;

        public Vector3[] lines;

        public bool m_isableArea = false;
        public int m_areaIndex = 0;

        public int m_selectShapeID = 0;
        public int m_selectShapeID2 = 0;
        public int m_selectShapeID3 = 0;

        public bool m_showGizmos = true;
        public bool m_needShowArea = true;

        public CShapeManager shapeManager = null;


        /// <summary>
        /// Area width and height both start at 1.
        /// </summary>
        public int m_areaWidth = 1;
        public int m_areaHeigh = 1;

        public List<Vector3> m_samePoints = new List<Vector3>();
        public Vector3 m_mousePosition = new Vector3();
        public Vector3 m_selectPoint = INVALIDPOINT;
        public int m_minDistance = 5;

        /// <summary>
        /// Twenty-one colors. Entry 0 is Color.clear, so anything drawn with it is invisible.
        /// </summary>
        public Color[] tileColors = new Color[] 
    { 
        Color.clear, 
        Color.black,
        Color.blue, 
        Color.cyan,
        Color.gray, 
        Color.green, 
        Color.magenta, 
        Color.red, 
        Color.white,
        Color.yellow,
        new Color(0.254901975f,0.4117647f,0.88235295f,1f),//  RoyalBlue 
        new Color(0.5176471f,0.4392157f,1.1333333f,1f),//  slateblue 
        new Color(0.09803922f,0.09803922f,0.4392157f,1f), //  midnightblue 
        new Color(0.4117647f,0.54509807f,0.13333334f,1f), //  OliveDrab 
        new Color(0.18431373f,0.30980393f,0.30980393f,1f), //  DarkSlateGray 
        new Color(0.54509807f,0.46666667f,0.39607844f,1f), //  Burlywood 
        new Color(0.4117647f,0.54509807f,0.4117647f,1f), //  DarkSeaGreen 
        new Color(0f, 0.98039216f,0.6039216f,1f), //  MeduimSpringGreen 
        new Color(0.8039216f, 0.36078432f,0.36078432f,1f),//  IndianRed 
        new Color(0.7372549f, 0.56078434f,0.56078434f,1f), //  RosyBrown 
        new Color(0.54509807f, 0.39607844f,0.03137255f,1f), //  GoldenRod 
    };
    }
}
