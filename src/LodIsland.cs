/*
 * Switches an island's port and pet-habitat slots by zoom level. On a forced refresh or a reported
 * change at 193, both are shown at or above 193 and hidden below, and sea depth is refreshed;
 * LodConfig, if set, receives every update. Pet-habitat visibility needs both the LOD flag kept
 * here and the base class's camera-view flag, and each toggle despawns or respawns slot models
 * through the pool.
 */
using UnityEngine;

public class LodIsland : LodControlBase
{
    public EIslandLodType islandLodType;

    public GameObject m_grass; //草地特效

    public const float k_islandMapLod = 300f;
	
    private GameObject m_slotsPort;
    private GameObject m_slotsPetHabitat;

    public const float k_isCityPortLod = 193f;

    private const float k_ground_fade_start = 305f; // LOD之上开始渐变
    private const float k_ground_fade_end = 193f; // LOD之上渐变全消失

    public LodConfig lodConfig;

    /// <summary>
    /// Starts true so a camera-view change before the first LOD update still shows the habitats.
    /// </summary>
    private bool m_isPetHabitatInLodView =true;

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
        {
            return;
        }

        if(lodConfig != null)
        {
            // Forwarded first so the config sees the same forced-refresh flag that is cleared at
            // the end of this method.
            lodConfig.LodUpdate(oldLod, newLod, isNeedUpdateOnce);
        }

        bool changed = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_isCityPortLod) ;
        if (changed)
        {
            if(newLod.flod < k_isCityPortLod)
            {
                SetCityPortVisible(false);
                SetPetHabitatInLodView(false);

            }
            else
            {
                SetCityPortVisible(true);
                SetPetHabitatInLodView(true);
            }

            CustomResManager.UpdateSeaDepth();
        }
		
        isNeedUpdateOnce = false;
    }

    protected override void OnCameraViewChanged()
    {
        SetPetHabitatVisible(m_isInCameraView&&m_isPetHabitatInLodView);
    }

    public void SetCityPortVisible(bool bVisible)
    {
        if (m_slotsPort == null)
        {
            // Looked up once and cached; a missing SlotsPort child makes .gameObject throw, unlike
            // the habitat lookup below, which tolerates absence.
            m_slotsPort = m_cachedTransform.FindChild("SlotsPort").gameObject;
        }

        GameUtils.TrySetAcitve(m_slotsPort, bVisible);
    }

    public void SetPetHabitatInLodView(bool inView)
    {
        // Stores the LOD half of the visibility rule so OnCameraViewChanged can combine it later;
        // this immediate call does not consult camera view.
        m_isPetHabitatInLodView = inView;
        SetPetHabitatVisible(inView);
    }

    public void SetPetHabitatVisible(bool bVisible)
    {
        if (m_slotsPetHabitat == null)
        {
            var trans = m_cachedTransform.FindChild("SlotsPetHabitat");
            if (trans)
            {
                m_slotsPetHabitat = trans.gameObject;
            }
        }

        if (m_slotsPetHabitat)
        {
            GameUtils.TrySetAcitve(m_slotsPetHabitat, bVisible);
            var tran = m_slotsPetHabitat.transform;
            
            if(!bVisible)
            {
                // Hiding returns only the first model under each slot to the pool; slots without
                // children are skipped.
                for (int i=0,icnt=tran.childCount;i<icnt;++i)
                {
                    var model_tran = tran.GetChild(i);
                    if (model_tran.childCount > 0)
                    {
                        var model = model_tran.GetChild(0);
                        PoolManager.Despawn(model.gameObject);
                    }
                }
            }
            else
            {
                for (int i = 0, icnt = tran.childCount; i < icnt; ++i )
                {
                    var model_tran = tran.GetChild(i);
                    // Only empty slots get a PetHabitatLocked model, so repeated shows don't stack
                    // models; each model is parented at its slot's origin.
                    if (model_tran.childCount == 0)
                    {
                        //spawn
                        var model = PoolManager.Spawn( "PetHabitatLocked", false );
                        model.SetActive( true );
                        var model_tfn = model.transform;
                        model_tfn.parent = model_tran;
                        model_tfn.localPosition = Vector3.zero;
                    }
                }
            }
        }
    }
}
