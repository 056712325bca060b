/*
 * A point record with point, prefab, viewKey, objName and beToPos fields; Copy takes them from
 * another point and TryGet/TrySet pass string-keyed access to CPointAllianceBossBattleWrapper.
 */
using UnityEngine;

public partial class CPointAllianceBossBattle : CPointBase
{
    public string point;                    //[当前点]
    public string prefab;                   //[预制件对象]
    public string viewKey;                  //viewKey
    public string objName;                  //objName
    public int beToPos;                     //beToPos
    /// <summary>
    /// Hides CPointBase.New so this factory returns this subclass.
    /// </summary>
    public static new CPointAllianceBossBattle New()
    {
        return new CPointAllianceBossBattle();
    }

    public override void Copy(CPointBase point)
    {
        base.Copy(point);
        // as yields null for any other point type, leaving these fields untouched after base.Copy.
        CPointAllianceBossBattle cObj = point as CPointAllianceBossBattle;
        if (cObj != null)
        {
            this.point = cObj.point;
            this.prefab = cObj.prefab;
            this.viewKey = cObj.viewKey;
            this.objName = cObj.objName;
            this.beToPos = cObj.beToPos;
        }
    }
    public override bool TryGet<T>(string key, out T val)
    {
        return CPointAllianceBossBattleWrapper._TryGet<T>(this, key, out val);
    }
    public override bool TrySet<T>(string key, T val)
    {
        return CPointAllianceBossBattleWrapper._TrySet<T>(this, key, val);
    }
}
