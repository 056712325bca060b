/*
 * A point record with point, prefab, playerIcon, state and extraArgs fields; Copy takes them from
 * another point and TryGet/TrySet pass string-keyed access to CPointAllianceCSAirDropWrapper.
 */
using UnityEngine;

public partial class CPointAllianceCSAirDrop : CPointBase
{
    public string point;                    //[当前点]
    public string prefab;                   //[预制件对象]
    public string playerIcon;               //playerIcon
    public int state;                       //state
    public double[] extraArgs;              //extraArgs
    public static new CPointAllianceCSAirDrop New()
    {
        return new CPointAllianceCSAirDrop();
    }

    public override void Copy(CPointBase point)
    {
        base.Copy(point);
        // For any other point type the cast gives null and only base.Copy takes effect.
        CPointAllianceCSAirDrop cObj = point as CPointAllianceCSAirDrop;
        if (cObj != null)
        {
            this.point = cObj.point;
            this.prefab = cObj.prefab;
            this.playerIcon = cObj.playerIcon;
            this.state = cObj.state;
            // The array is assigned by reference, so both points share the same extraArgs instance
            // afterwards.
            this.extraArgs = cObj.extraArgs;
        }
    }
    public override bool TryGet<T>(string key, out T val)
    {
        return CPointAllianceCSAirDropWrapper._TryGet<T>(this, key, out val);
    }
    public override bool TrySet<T>(string key, T val)
    {
        return CPointAllianceCSAirDropWrapper._TrySet<T>(this, key, val);
    }
}
