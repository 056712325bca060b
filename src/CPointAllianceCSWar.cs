/*
 * A point record with point, prefab, union icon and name, state, npcType and extraArgs; Copy takes
 * these from another point and TryGet/TrySet pass string-keyed access to
 * CPointAllianceCSWarWrapper.
 */
using UnityEngine;

public partial class CPointAllianceCSWar : CPointBase
{
    public string point;                    //[当前点]
    public string prefab;                   //[预制件对象]
    public string unionIcon;                //unionIcon
    public string unionName;                //unionName
    public int state;                       //state
    public int npcType;                     //npcType
    public double[] extraArgs;              //extraArgs
    /// <summary>
    /// Hides the base New to return this subclass.
    /// </summary>
    public static new CPointAllianceCSWar New()
    {
        return new CPointAllianceCSWar();
    }

    public override void Copy(CPointBase point)
    {
        base.Copy(point);
        // For any other point type the cast gives null and only base.Copy takes effect.
        CPointAllianceCSWar cObj = point as CPointAllianceCSWar;
        if (cObj != null)
        {
            this.point = cObj.point;
            this.prefab = cObj.prefab;
            this.unionName = cObj.unionName;
            this.unionIcon = cObj.unionIcon;
            this.state = cObj.state;
            this.npcType = cObj.npcType;
            // The array reference is shared with the source, not cloned.
            this.extraArgs = cObj.extraArgs;
        }
    }
    public override bool TryGet<T>(string key, out T val)
    {
        return CPointAllianceCSWarWrapper._TryGet<T>(this, key, out val);
    }
    public override bool TrySet<T>(string key, T val)
    {
        return CPointAllianceCSWarWrapper._TrySet<T>(this, key, val);
    }
}
