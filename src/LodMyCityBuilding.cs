/*
 * Switches city-building features when IsLodChanged reports a change against flod 310. Below it,
 * scout building selection is disabled, birds are removed and a ViewZoomOut message goes to Lua.
 * At or above it, the reverse happens with AddBirdByFourPlace and ViewZoomIn. No forced first
 * update exists here, so nothing fires until a change is reported.
 */
using UnityEngine;

public class LodMyCityBuilding : LodControlBase
{
    public const float k_CityBuildingHideLod = 310f;

    void Awake()
    {
        // Registers height 55 with CameraUtils' distance-to-scale table once when the component
        // wakes.
        CameraUtils.Instance.AddDisToScaleDic(55f);
    }

    public float GetScale(LodInfo newInfo)
    {
        return 0f;
    }

    public override void LodUpdate(LodInfo oldInfo, LodInfo newInfo)
    {
        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_CityBuildingHideLod);
        if (needUpdate)
        {
            if (newInfo.flod < k_CityBuildingHideLod)
            {
                CityBuildingMgr.getInstance().m_enableScoutSelectBuilding = false;
                CityBuildingMgr.getInstance().DeleteBird();
                LuaMessageMgr.SendMessage("ViewZoomOut", string.Empty);
            }
            else
            {
                CityBuildingMgr.getInstance().m_enableScoutSelectBuilding = true;
                CityBuildingMgr.getInstance().AddBirdByFourPlace();
                LuaMessageMgr.SendMessage("ViewZoomIn", string.Empty);
            }
        }
    }
}
