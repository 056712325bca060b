/*
 * Keeps a list of line segments and draws them with GL immediate mode in OnPostRender, which Unity
 * calls on a camera's components after that camera renders. Lines stay until Erase removes them.
 * DrawLine tracks the previous line's type and color and changes the GL matrix or color only when
 * they differ.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MilaLin {
    public class Line {
        public LineType lineType;
        public Vector3 from;
        public Vector3 to;
        public Color color;

        public Line(Vector3 start, Vector3 end, Color c, LineType t)
        {
            from = start;
            to = end;
            color = c;
            lineType = t;
        }
    }

    public class LineDrawer : MonoBehaviour
    {
        public Material lineMaterial;
        LinkedList<Line> lines = new LinkedList<Line>();
        LineType currentType;
        Color currentColor = Color.clear;

        public Line Draw(Vector3 from, Vector3 to, Color c, LineType t)
        {
            Line line = new Line(from, to, c, t);
            lines.AddLast(line);

            return line;
        }

        public void Erase(Line line)
        {
            // Line does not override Equals, so this removes the same Line instance that Draw
            // returned.
            lines.Remove(line);
        }

         void Awake()
        {
            CreateLineMaterial();
        }

         void CreateLineMaterial()
         {
             if (lineMaterial)
                 return;

             Shader shader = Shader.Find("Custom/Internal-Colored");
             lineMaterial = new Material(shader);
             lineMaterial.hideFlags = HideFlags.HideAndDontSave;
             lineMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
             lineMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
             lineMaterial.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
             lineMaterial.SetInt("_ZWrite", 0);
         }

         void Begin()
         {
             // SetPass comes before GL.Begin so the blend, cull and depth-write settings apply to
             // the lines.
             lineMaterial.SetPass(0);

             GL.PushMatrix();
             GL.Begin(GL.LINES);
         }

         void End()
         {
             GL.End();
             GL.PopMatrix();

             // Resetting the tracked type and color makes the first line of the next frame set its
             // matrix and color again.
             currentType = LineType.LINE_NONE;
             currentColor = Color.clear;
         }

         void DrawLine(Line line)
         {
             if (line == null)
                 return;

             if (currentType != line.lineType)
             {
                 // The matrix cannot change inside a Begin/End block, so the batch is closed, the
                 // matrix set and a new batch opened; LoadOrtho maps x and y from 0 to 1, so (0.5,
                 // 0.5) is the screen centre.
                 GL.End();
                 if (line.lineType == LineType.LINE_2D)
                     GL.LoadOrtho();
                 else
                 {
                    // Popping and pushing restores the matrix saved in Begin before loading
                    // identity, so End's PopMatrix still pairs up.
                    GL.PopMatrix();
                    GL.PushMatrix();
                    GL.LoadIdentity();
                 }
                 GL.Begin(GL.LINES);

                 currentType = line.lineType;
             }

             if (currentColor != line.color)
             {
                 GL.Color(line.color);
                 currentColor = line.color;
             }

             GL.Vertex(line.from);
             GL.Vertex(line.to);
         }

         public void OnPostRender()
         {
             Begin();

             for (LinkedListNode<Line> node = lines.First; node != null; node = node.Next)
                 DrawLine(node.Value);

             End();
         }
    }

}
