/*
 * Shows one of three fire effects on a burning city and loops a matching ambient sound, chosen by
 * the camera's flod. LodUpdate picks the far effect below 199.5, the near effect above 300 and the
 * normal effect in between. It reruns that choice when IsLodChanged reports either threshold, or
 * after spawn. Despawn hides all three effects and stops both sounds. For the player's own city,
 * Update counts down the shared myCityFireTime on WorldMapMgr while the near fire is shown and
 * hides the near fire once the time runs out.
 */
using UnityEngine;
using System;

public class LodCityFire: LodControlBase {
    public const float k_ShieldHideMinimapLod = 176;
    public const float k_ShieldHideCityLod = 300;
    public const float k_ShieldFarNormal = 199.5f;

	public GameObject m_fireFar;
    public GameObject m_fireNormal;
    public GameObject m_fireNear;

    public bool m_isMyCity = false;
    public bool m_isAllianceFort = false;

    private void Awake () {
        PoolObject po = GetComponent<PoolObject>();
        po.Spawned += OnSpawn;
        po.Despawned += OnDespawn;
    }
	
	public void OnSpawn(object sender, System.EventArgs e) {
		AddLodUpdateCallback();
        // No sound starts on spawn; the first update decides which band applies and starts its loop.
        isNeedUpdateOnce = true;

    }
	
	public void OnDespawn(object sender, System.EventArgs e) {
		RemoveLodUpdateCallback();
        // Cleared so the next user of the pooled object must set both flags again.
        m_isMyCity = false;
        m_isAllianceFort = false;
    
        GameUtils.TrySetAcitve(m_fireNear, false);
        GameUtils.TrySetAcitve(m_fireNormal, false);
        GameUtils.TrySetAcitve(m_fireFar, false);
        SoundManager.StopSound("sfx_amb_burning_close");
        SoundManager.StopSound("sfx_amb_burning_far");

    }
	
	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
	{
        // Only m_isInLodView follows the 176 threshold; the fire objects follow the two thresholds
        // below.
        bool isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShieldHideMinimapLod);
        if (isNeedUpdateOnce || isLodChanged)
        {
            if (newLod.flod < k_ShieldHideMinimapLod)
            {
                m_isInLodView = false;
            }
            else
            {
                m_isInLodView = true;
            }
        }

        isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShieldHideCityLod);
        bool  isLodChange2 = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShieldFarNormal);
        if (isNeedUpdateOnce || isLodChanged || isLodChange2)
        {
            // Both sounds are stopped before one is restarted, so only one burning loop plays; the
            // normal band also uses the far sound.
            if (newLod.flod < k_ShieldFarNormal)
            {
                GameUtils.TrySetAcitve(m_fireNear, false);
                GameUtils.TrySetAcitve(m_fireNormal, false);
                GameUtils.TrySetAcitve(m_fireFar, true);
             
                SoundManager.StopSound("sfx_amb_burning_close");
                SoundManager.StopSound("sfx_amb_burning_far");
                SoundManager.Play2DSound("sfx_amb_burning_far", true, false, 1.0f);
            }
            else if (newLod.flod > k_ShieldHideCityLod)
            {
                // For the own city, the near fire is switched on only while myCityFireTime is
                // positive; other cities always show it.
                if (!m_isMyCity ||  WorldMapMgr.getInstance().myCityFireTime > 0)
                {
                    GameUtils.TrySetAcitve(m_fireNear, true);
                }
                GameUtils.TrySetAcitve(m_fireNormal, false);
                GameUtils.TrySetAcitve(m_fireFar, false);
                SoundManager.StopSound("sfx_amb_burning_close");
                SoundManager.StopSound("sfx_amb_burning_far");
                SoundManager.Play2DSound("sfx_amb_burning_close", true, false, 1.0f);
            }
            else
            {
                GameUtils.TrySetAcitve(m_fireNear, false);
                GameUtils.TrySetAcitve(m_fireNormal, true);
                GameUtils.TrySetAcitve(m_fireFar, false);
                SoundManager.StopSound("sfx_amb_burning_close");
                SoundManager.StopSound("sfx_amb_burning_far");
                SoundManager.Play2DSound("sfx_amb_burning_far", true, false, 1.0f);
            }
		}

        isNeedUpdateOnce = false;
	}

    void Update()
    {
        // Runs every frame, but counts down only for the own city with the near fire active and
        // time left; e.g. 2.0 loses deltaTime each frame until it drops below zero.
        if (m_isMyCity && m_fireNear.activeSelf && WorldMapMgr.getInstance().myCityFireTime > 0)
        {
            WorldMapMgr.getInstance().myCityFireTime -= Time.deltaTime;
            if (WorldMapMgr.getInstance().myCityFireTime < 0)
            {
                // Set to -1 so the time stays non-positive and both this check and LodUpdate keep
                // the near fire off.
                WorldMapMgr.getInstance().myCityFireTime = -1;
                GameUtils.TrySetAcitve(m_fireNear, false);
            }
        }

    }
}
