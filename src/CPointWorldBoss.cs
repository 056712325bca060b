/*
 * A map point record that adds boss fields to CPointBase and routes keyed reads and writes through
 * CPointWorldBossWrapper.
 */
using UnityEngine;

public class CPointWorldBoss : CPointBase
{
    public static CPointWorldBoss New()
    {
        return new CPointWorldBoss();
    }        

    /// <summary>
    /// This class's fields are copied only from another CPointWorldBoss. Because extraArgs is an
    /// array, both points then share the same array object.
    /// </summary>
    public override void Copy(CPointBase point)
    {
        base.Copy(point);
        CPointWorldBoss copy = point as CPointWorldBoss;
        if(copy != null)
        {
            this.point = copy.point;
            this.prefab = copy.prefab;
            this.level = copy.level;
            this.rotateY = copy.rotateY;
            this.extraArgs = copy.extraArgs;
            this.state = copy.state;
            this.bossType = copy.bossType;
        }
    }

    /// <summary>
    /// Returns the second extra argument, truncated toward zero to a long, so 1500.7 gives 1500. It
    /// returns -1 when extraArgs is null, and otherwise needs at least two elements.
    /// </summary>
    public long GetCurHP()
    {
        return extraArgs != null ? (long)extraArgs[1] : -1;
    }

    public string point = null;
    public string prefab = null;
    public int level = 0;
    public int rotateY = 0;
    public double[] extraArgs = null;
    public int state = 0;
    public int bossType = 0;

    public override bool TryGet<T>(string key, out T val)
    {
        return CPointWorldBossWrapper._TryGet<T>(this, key, out val);
    }
    public override bool TrySet<T>(string key, T val)
    {
        return CPointWorldBossWrapper._TrySet<T>(this, key, val);
    }
}
