/*
 * A map point record that adds point, prefab and size to CPointBase and hands keyed reads and
 * writes to CPointUnknowWrapper.
 */
using UnityEngine;

public class CPointUnknow : CPointBase
{
    public static CPointUnknow New()
    {
        return new CPointUnknow();
    }        

    /// <summary>
    /// Base fields are always copied. The three fields of this class are copied only when point is
    /// also a CPointUnknow; otherwise they keep their current values.
    /// </summary>
    public override void Copy(CPointBase point)
    {
        base.Copy(point);
        CPointUnknow copy = point as CPointUnknow;
        if(copy != null)
        {
            this.point = copy.point;
            this.prefab = copy.prefab;
            this.size = copy.size;
        }
    }

    public string point = null;
    public string prefab = null;
    public int size = 0;

    public override bool TryGet<T>(string key, out T val)
    {
        return CPointUnknowWrapper._TryGet<T>(this, key, out val);
    }
    public override bool TrySet<T>(string key, T val)
    {
        return CPointUnknowWrapper._TrySet<T>(this, key, val);
    }
}
