/*
 * Updates a city tower's map building, birds, size and info bar, but only while it is in camera
 * view. An update calls EnterView when the zoom reaches 176 or higher, adds birds at or above 190
 * and removes them below, rescales the building from the camera scale table, and hides the info
 * bar above 300. The MapCityBuilding is fetched from BaseObject on the first update, and a forced
 * refresh re-runs each threshold branch.
 */
using UnityEngine;

public class LodMTower : LodControlBase {
    public const float k_CityBuildingOneHeight = 24f;
    public const float k_CityInLodView = 176f;
    public const float k_CityNameHideLod = 300f;
    public const float k_CityBuildingHideLod = 190f;

    public GameObject m_buildingParent;
    public MapCityBuilding m_mapCityBuilding;

    private TileObjectControl m_tileObjectControl;
    private ForDemoFakeMTower m_mTowerControl;
    /// <summary>
    /// Guards the one-time MapCityBuilding fetch; if that fetch returns null, the building branches
    /// in LodUpdate stay skipped.
    /// </summary>
    private bool m_firstLodUpdate = true;

    public ForDemoFakeMTower mTowerControl
    {
        get
        {
            if (m_mTowerControl == null)
            {
                m_mTowerControl = transform.GetComponent<ForDemoFakeMTower>();
            }
            return m_mTowerControl;
        }
    }

    public TileObjectControl tileObjectControl
    {
        get
        {
            if (m_tileObjectControl == null && m_buildingParent != null)
            {
                m_tileObjectControl = m_buildingParent.GetComponent<TileObjectControl>();
            }
            return m_tileObjectControl;
        }
    }

    public MapCityBuilding mapCityBuilding
    {
        get
        {
            if (m_mapCityBuilding == null)
            {
                m_mapCityBuilding = BaseObject.GetComponent<MapCityBuilding>();
            }
            return m_mapCityBuilding;
        }
    }

    private void ScaleUpdate(LodInfo newLod)
    {
        if (tileObjectControl != null)
        {
            // Example: a table scale of 3 passes the first clamp, then 3*1.5-0.5 gives 4; inputs
            // of 1 or less give 1, and the cap of 8 yields at most 11.5.
            float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
            scale = Mathf.Clamp(scale, 1f, 8f);
            scale = Mathf.Clamp(scale * 1.5f - 0.5f, 1f, 12f);
            tileObjectControl.SetScale(scale, false);
        }
    }

    private void OnFirstLodUpdate()
    {
        if (m_firstLodUpdate)
        {
            m_mapCityBuilding = BaseObject.GetComponent<MapCityBuilding>();
            m_firstLodUpdate = false;
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!m_isInCameraView)
        {
            return;
        }

        OnFirstLodUpdate();

        if (m_mapCityBuilding != null)
        {
            bool inLodView = newLod.flod >= k_CityInLodView;
            if (inLodView)
            {
                // EnterView runs only on the move into view or on a forced refresh, not on every
                // frame spent at or above 176.
                if (!m_mapCityBuilding.isInLodView || isNeedUpdateOnce)
                {
                    m_mapCityBuilding.EnterView();
                }
            }
            m_mapCityBuilding.isInLodView = inLodView;

            bool buildingChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_CityBuildingHideLod);
            if (buildingChanged || isNeedUpdateOnce)
            {
                if (newLod.flod < k_CityBuildingHideLod)
                {
                    m_mapCityBuilding.DeleteBird();
                }
                else
                {
                    m_mapCityBuilding.AddBirdByFourPlace();
                }
            }
        }

        ScaleUpdate(newLod);

        bool nameChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_CityNameHideLod);
        if (nameChanged)
        {
            // Strictly above 300 hides the bar, so exactly 300 still shows it.
            if (newLod.flod > k_CityNameHideLod)
            {
                mTowerControl.SetInfoBarShow(false);
            }
            else
            {
                mTowerControl.SetInfoBarShow(true);
            }
        }
    }
}
