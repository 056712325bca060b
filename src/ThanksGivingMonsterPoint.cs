/*
 * Map point for a monster whose mesh carries a ThanksGivingMonster. While battleID is positive, it
 * asks that component to attack every frame, and TryAttack ignores calls until its two-second
 * attack ends, so the fire clip repeats through a battle. SetPointData stores the record, reads
 * the head icon index from it and builds the map flag.
 */
using UnityEngine;
using UnityEngine.Serialization;


public class ThanksGivingMonsterPoint : ForDemoFakeBase
{
    public GameObject txt;
    private CPointThanksGivingMonster m_data = null;
    private bool m_isInit = false;
    private int m_state = -1;
    private int HeadIndex = 0; //头像索引
    // Use this for initialization
    void Awake()
    {
        init();
        // The type is set after init() runs.
        m_type = 30;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateState();
    }
    private void UpdateState()
    {
        bool hasBattle  = battleID > 0;

        ThanksGivingMonster monster = mesh.GetComponent<ThanksGivingMonster>();
        if (monster != null)
        {
            if (m_BattleField != null && m_BattleField.battlePoint != null)
            {
            }
            if (hasBattle)
            {
                monster.TryAttack();
            }
        }
    }

    public void SetPointData(CPointThanksGivingMonster data)
    {
        m_data = data;
        // Index 1 of extraArgs holds the head icon index, truncated to an int.
        HeadIndex = (int)(m_data.extraArgs[1]);
        m_isInit = true;
        ShowMapFlag();
    }

    public override void OnSpawn()
    {
        if (mesh != null)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        if (mesh != null)
        {
        }
        base.OnDespawn();
    }

    public void ShowMapFlag()
    {
        CreateMapFlag();
        if (m_mapFlag != null)
        {
            Texture2D icon = GetMapFlagTextureBySide(owner, true);
            ShowMapFlagResource(icon, null);
            SetResourceIcon(HeadIndex);
            // Fixed offset and unit scale for the flag resource, applied after its icon is set.
            mapFlagBaseResource.transform.localPosition = new Vector3(0.2f, 0.55f, -0.11f);
            mapFlagBaseResource.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

}
