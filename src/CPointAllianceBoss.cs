/*
 * A point record with point, prefab, hpPercent and level fields; it can be copied from another
 * point or read and written by string key through CPointAllianceBossWrapper.
 */
using UnityEngine;

public partial class CPointAllianceBoss : CPointBase
{
    public string point;                    //[当前点]
    public string prefab;                   //[预制件对象]
    public int hpPercent;                   //hpPercent
    public int level;                       //level
    public static new CPointAllianceBoss New()
    {
        return new CPointAllianceBoss();
    }

    public override void Copy(CPointBase point)
    {
        base.Copy(point);
        CPointAllianceBoss cObj = point as CPointAllianceBoss;
        // Any other CPointBase type fails the cast, so only base.Copy applies and these fields
        // keep their values.
        if (cObj != null)
        {
            this.point = cObj.point;
            this.prefab = cObj.prefab;
            this.hpPercent = cObj.hpPercent;
            this.level = cObj.level;
        }
    }
    public override bool TryGet<T>(string key, out T val)
    {
        return CPointAllianceBossWrapper._TryGet<T>(this, key, out val);
    }
    public override bool TrySet<T>(string key, T val)
    {
        return CPointAllianceBossWrapper._TrySet<T>(this, key, val);
    }
}
