/*
 * A point record with point, prefab, level, union icon and name, endTime, delTime and state; Copy
 * takes these from another point and TryGet/TrySet pass string-keyed access to
 * CPointAllianceDepotWrapper.
 */
using UnityEngine;

public partial class CPointAllianceDepot : CPointBase
{
    public string point;                    //[当前点]
    public string prefab;                   //[预制件对象]
    public int level;                       //level
    public string unionIcon;                //unionIcon
    public string unionName;                //unionName
    public double endTime;                  //endTime
    public double delTime;                  //delTime
    public int state;                       //state
    public static new CPointAllianceDepot New()
    {
        return new CPointAllianceDepot();
    }

    public override void Copy(CPointBase point)
    {
        base.Copy(point);
        // For any other point type the cast gives null and only base.Copy takes effect.
        CPointAllianceDepot cObj = point as CPointAllianceDepot;
        if (cObj != null)
        {
            // Every field copied here is a value type or an immutable string, so later edits to
            // the source do not reach this copy.
            this.point = cObj.point;
            this.prefab = cObj.prefab;
            this.level = cObj.level;
            this.unionIcon = cObj.unionIcon;
            this.unionName = cObj.unionName;
            this.endTime = cObj.endTime;
            this.delTime = cObj.delTime;
            this.state = cObj.state;
        }
    }
    public override bool TryGet<T>(string key, out T val)
    {
        return CPointAllianceDepotWrapper._TryGet<T>(this, key, out val);
    }
    public override bool TrySet<T>(string key, T val)
    {
        return CPointAllianceDepotWrapper._TrySet<T>(this, key, val);
    }
}
