/*
 * A point record with point, prefab, level, union icon and name, three times, state, percentPro,
 * isBurn, supportCnt and extraArgs; Copy takes these from another point and TryGet/TrySet pass
 * string-keyed access to CPointAllianceDockWrapper.
 */
using UnityEngine;

public partial class CPointAllianceDock : CPointBase
{
    public string point;                    //[当前点]
    public string prefab;                   //[预制件对象]
    public int level;                       //level
    public string unionIcon;                //unionIcon
    public string unionName;                //unionName
    public double endTime;                  //endTime
    public double delTime;                  //delTime
    public double nextTime;                 //nextTime
    public int state;                       //state
    public double percentPro;               //percentPro
    public bool isBurn;                     //isBurn
    public int supportCnt;                  //supportCnt
    public double[] extraArgs;              //extraArgs
    /// <summary>
    /// Hides the base New to return this subclass.
    /// </summary>
    public static new CPointAllianceDock New()
    {
        return new CPointAllianceDock();
    }

    public override void Copy(CPointBase point)
    {
        base.Copy(point);
        // For any other point type the cast gives null and only base.Copy takes effect.
        CPointAllianceDock cObj = point as CPointAllianceDock;
        if (cObj != null)
        {
            this.point = cObj.point;
            this.prefab = cObj.prefab;
            this.level = cObj.level;
            this.unionIcon = cObj.unionIcon;
            this.unionName = cObj.unionName;
            this.endTime = cObj.endTime;
            this.delTime = cObj.delTime;
            this.nextTime = cObj.nextTime;
            this.state = cObj.state;
            this.percentPro = cObj.percentPro;
            this.isBurn = cObj.isBurn;
            this.supportCnt = cObj.supportCnt;
            // The array reference is shared with the source, not cloned.
            this.extraArgs = cObj.extraArgs;
        }
    }
    /// <summary>
    /// The result and val come entirely from CPointAllianceDockWrapper._TryGet for the given key.
    /// </summary>
    public override bool TryGet<T>(string key, out T val)
    {
        return CPointAllianceDockWrapper._TryGet<T>(this, key, out val);
    }
    public override bool TrySet<T>(string key, T val)
    {
        return CPointAllianceDockWrapper._TrySet<T>(this, key, val);
    }
}
