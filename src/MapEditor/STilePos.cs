/*
 * Integer tile coordinate with value equality, arithmetic and a single-int key x * 10000 + y,
 * which TilePostion decodes the same way. The key round-trips only while y stays in 0..9999; for
 * example, (12, 34) gives 120034 and back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace MapEditor
{
    public class STilePos
    {
        #region var
        private const bool k_assertPos = false;
        
        public int x;
        public int y;

        #endregion

        public STilePos() { x = 0; y = 0; }
        public STilePos(int x, int y) { this.x = x; this.y = y; }
        public STilePos(float x, float y) { this.x = (int)x; this.y = (int)y; }
        public STilePos(object x, object y) { this.x = int.Parse(x.ToString()); this.y = int.Parse(y.ToString()); }
        public STilePos(Vector2 pos) { this.x = (int)pos.x; this.y = (int)pos.y; }
        public STilePos(STilePos pos) { this.x = pos.x; this.y = pos.y; }
        /// <summary>
        /// poskey / 10000 is integer division, done before Floor, so 120034 gives x = 12 and y =
        /// 34.
        /// </summary>
        public STilePos(int poskey)
        {
            this.x = (int)Mathf.Floor((float)(poskey / 10000));
            this.y = poskey % 10000;
        }

        public void Set(float x, float y)
        {
            this.x = (int)x;
            this.y = (int)y;
        }

        /// <summary>
        /// Only neighbours with both coordinates above zero are yielded, so row and column 0 never
        /// come out. From (1, 1), only (2, 1), (1, 2) and (2, 2) are returned.
        /// </summary>
        public IEnumerable<STilePos> GetNear8Tiles()
        {
            int[] nearOff = new int[] { -1, -1, 0, -1, 1, -1, -1, 0, 1, 0, -1, 1, 0, 1, 1, 1 };
            for (int i = 0; i < nearOff.Length; i += 2)
            {
                if (x + nearOff[i] > 0 && y + nearOff[i + 1] > 0)
                {
                    yield return new STilePos(x + nearOff[i], y + nearOff[i + 1]);
                }
            }
        }

        public int ToInt()
        {
            return x * 10000 + y;
        }

        public Vector2 ToVector2()
        {
            return new Vector2(this.x, this.y);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }
            STilePos p = obj as STilePos;
            if ((System.Object)p == null)
            {
                return false;
            }
            return (x == p.x) && (y == p.y);
        }

        public bool Equals(STilePos p)
        {
            if ((object)p == null)
            {
                return false;
            }
            return (x == p.x) && (y == p.y);
        }

        public override int GetHashCode()
        {
            return x ^ y;
        }

        /// <summary>
        /// Compares fields directly, so neither operand may be null; use Equals where null is
        /// possible.
        /// </summary>
        public static bool operator ==(STilePos lhs, STilePos rhs)
        {
            return lhs.x == rhs.x && lhs.y == rhs.y;
        }
        public static bool operator !=(STilePos lhs, STilePos rhs)
        {
            return lhs.x != rhs.x || lhs.y != rhs.y;
        }

        public static STilePos operator +(STilePos lhs, STilePos rhs)
        {
            return new STilePos(lhs.x + rhs.x, lhs.y + rhs.y);
        }

        /// <summary>
        /// Integer division truncates toward zero: (-3, 5) / 2 is (-1, 2).
        /// </summary>
        public static STilePos operator /(STilePos lhs, int a)
        {
            return new STilePos(lhs.x / a, lhs.y / a);
        }

        public static STilePos operator *(STilePos lhs, int a)
        {
            return new STilePos(lhs.x * a, lhs.y * a);
        }
    }
}
