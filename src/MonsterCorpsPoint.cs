/*
 * Map-point component for a monster corps. It tags itself with PointType.MONSTERCORPS, makes sure
 * its mesh is active when reused from the pool, and shows or hides a union icon whose texture and
 * colours are decoded from a packed logo key.
 */
using UnityEngine;

public class MonsterCorpsPoint : ForDemoFakeBase 
{
    public UnionIcon icon;

    void Awake()
    {
        init();
        m_type = (int)PointType.MONSTERCORPS;
    }

    public override void OnSpawn()
    {
        // The mesh is reactivated before base.OnSpawn runs.
        if (mesh != null)
        {
            mesh.SetActive(true);
        }

        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        base.OnDespawn();
    }

    public void SetIcon(bool isShow, int logoIndex)
    {
        if (isShow)
        {
            icon.gameObject.SetActive(true);
            // A positive logoIndex is decoded in two steps: DecLogoKey fills texType1, colType1
            // and bgcolType1, then DecLogoKeyEX turns the first two into the texture and frame
            // keys used below. A zero or negative index uses a fixed icon with red on red.
            if (logoIndex > 0)
            {
                int texType1 = 1;
                int colType1 = 1;
                int bgcolType1 = 1;

                GlobalSetting.DecLogoKey(logoIndex, ref texType1, ref colType1, ref bgcolType1);

                int texType2 = 1;
                int texIndex = 1;
                int frameType = 1;
                int frameColorType = 1;

                GlobalSetting.DecLogoKeyEX(texType1, colType1, ref texType2, ref texIndex, ref frameType, ref frameColorType);

                icon.SetIcon(texType2, texIndex);
                icon.SetColor(WorldMapMgr.GetUnionLogoColor(frameType), WorldMapMgr.GetUnionLogoBGColor(frameColorType));
            }
            else
            {
                icon.SetIcon(-1, 16);
                icon.SetColor(Color.red, Color.red);
            }                
        }
        else
        {
            icon.gameObject.SetActive(false);
        }
    }

}
