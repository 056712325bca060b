/*
 * Scales a PlayerInfo name label and shows or hides it and its flag root as the lod changes. Awake
 * subscribes to PoolObject spawn and despawn only when a PoolObject exists; those events add and
 * remove the lod callback. LodUpdate rescales the label whenever the lod value moves. It sets
 * m_isInLodView from the 150 and 300 bounds, where the player's own city uses only the upper
 * bound, and it toggles the flag root at 193.
 */
using UnityEngine;
using System;

public class LodPlayerInfo : LodControlBase
{
    public const float k_CityNameScaleOneHeight = 30.0f;

    //field of view
    private float standardDisFov = 30f * CameraUtils.Instance.GetFovByCameraDis(30f);

    //去掉名字的显示
    private const float k_NameHideLod = 150.0f;
    public const float k_CityNameHideLod = 300.0f;

    public const float k_flag_appear_flod = 193.0f;

    private const float maxScale = 3.0f;
    private const float minScale = 2.0f;

    private PlayerInfo _playerInfo;

    public PlayerInfo playerInfo
    {
        get
        {
            if (_playerInfo == null)
            {
                _playerInfo = GetComponent<PlayerInfo>();
            }
            return _playerInfo;
        }
    }  
    void Awake()
    {
        PoolObject po = GetComponent<PoolObject>();
        if (po)
        {
            po.Spawned += OnSpawn;
            po.Despawned += OnDespawn;
        }
    }

    public void OnSpawn(object sender, EventArgs e)
    {
        AddLodUpdateCallback();
    }

    public void OnDespawn(object sender, EventArgs e)
    {
        RemoveLodUpdateCallback();
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        // Rescales on any movement of the lod value, not only on threshold crossings. The call
        // after the if/else runs for every found PlayerInfo, so the label is rescaled whatever
        // isMycity or the minimap state.
        if (isNeedUpdateOnce || oldLod.flod != newLod.flod)
        {
            PlayerInfo pi = playerInfo;
            if (pi)
            {
                if (pi.isMycity)
                {
                    setPlayeInfoScale();
                }
                else if (CameraUtils.Instance.CameraCtr.curLodInfo.lodState != ELodState.MiniMap)
                {
                    setPlayeInfoScale();
                }
                setPlayeInfoScale();
            }
        }

        bool LodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_NameHideLod);
        bool HQLodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_CityNameHideLod);
        bool FlagLodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_flag_appear_flod);

        // The own city stays visible while flod is 300 or below. Other players' labels are visible
        // only from 150 to 300 inclusive; for example, flod 120 shows the own city's label but
        // hides the others.
        if (LodChanged || HQLodChanged)
        {
            if ( playerInfo.isMycity )
            {
                if ( newLod.flod > k_CityNameHideLod )
                {
                    m_isInLodView = false;
                }
                else
                {
                    m_isInLodView = true;
                }
            }
            else
            {
                if (newLod.flod > k_CityNameHideLod || newLod.flod < k_NameHideLod )
                {
                    m_isInLodView = false;
                }
                else
                {
                    m_isInLodView = true;
                }
            }
        }

        if ( FlagLodChanged )
        {
            GameObject flagRoot = playerInfo.playerFlagRoot;
            if( flagRoot != null )
            {
                // The flag root is active at 193 or below and inactive above it.
                if ( newLod.flod > k_flag_appear_flod)
                {
                        GameUtils.TrySetAcitve( flagRoot, false );
                }
                else
                {
                        GameUtils.TrySetAcitve( flagRoot, true );
                }

            }
        }

        isNeedUpdateOnce = false;
    }

    /// <summary>
    /// Caps the camera-derived scale at 3 while the camera is closer than standardDisFov × 0.45,
    /// where 0.45 = 3 × 3 / 2 / 10. Otherwise it shrinks the scale by 2/3, so 4.5 becomes 3. The
    /// existing z scale is kept.
    /// </summary>
    private void setPlayeInfoScale()
    {
        float newInfoScale = CameraUtils.Instance.GetScaleFromDic(k_CityNameScaleOneHeight);
        float myDistanceToCiy = standardDisFov * maxScale * maxScale / 2.0f / 10f;

        if (CameraUtils.Instance.CameraCtr && CameraUtils.Instance.CameraCtr.curCameraDis < myDistanceToCiy)
        {
            if (newInfoScale > maxScale)
            {
                newInfoScale = maxScale;
            }
        }
        else
        {
            newInfoScale = newInfoScale * minScale / maxScale;
        }

        transform.localScale = new Vector3(newInfoScale , newInfoScale , transform.localScale.z);
    }
}
