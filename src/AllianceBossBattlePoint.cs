/*
 * Sets the alliance boss battle map-point type in Awake, shows the mesh again on spawn, and resets
 * shieldEndTime to 0 on despawn, before the base despawn runs, so the next spawn starts without a
 * shield timer.
 */
using UnityEngine;

public class AllianceBossBattlePoint : ForDemoFakeBase
{
    public UnityEngine.GameObject mTower;
    public int beToPos = -1;
    public int checkPoint = -1;
    public double shieldEndTime = 0;
    private UnityEngine.GameObject shield;
    public int level = 0;
    public Texture2D friendlyFlag;
    public GameObject txt;
    public int strategySide = 0;
    public double bTowerEndTime = 0;
    // Use this for initialization

    void Awake()
    {
        init();
        
        m_type = WorldMapConfig.MapPointTypeAllianceBossBattle;
    }

    public override void OnSpawn()
    {
        if (null != mesh)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        shieldEndTime = 0;
        base.OnDespawn();
    }
}
