using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The march ship of a troop: the slots (m_marchPos) where the main ship and the boat groups of
/// the march form stand, their direction pictures, and the troop's loop sound.
/// </summary>
public class MarchPos : MonoBehaviour
{
    public Transform[] m_marchPos = new Transform[0];
    public List<string> m_playingSound = new List<string>();
    public string m_loopSound = "sfx_map_marching";
    public string m_endSound = string.Empty;
    public Material m_simpleMaterial;

    private int m_troopType = -1;
    private GameObject m_mainShip;
    private List<GameObject> m_boats = new List<GameObject>();
    private Dictionary<Renderer, Material> m_savedMaterials = new Dictionary<Renderer, Material>();

    public void SetTroopType(int troopType)
    {
        m_troopType = troopType;
    }

    /// <summary>
    /// The whole march: the main ship in the first slot, the boat groups in the others, and for
    /// the player's own march its loop sound (not while paused).
    /// </summary>
    public void CreateMarchBoat(MarchForm form, GameObject troopObj, bool isSelf, bool isPause)
    {
        ClearAllBoats();
        if (form != null && form.MainShips != null && form.MainShips.Length > 0 && form.MainShips[0] != 0)
        {
            m_mainShip = PoolManager.Spawn(WorldMapMgr.getInstance().GetMainShipPrefab(form.MainShips[0]), false);
            PlaceAt(m_mainShip, 0);
        }
        CreateGroupBoat(form, troopObj);
        if (isSelf && !isPause)
        {
            PlayLoopSound();
        }
    }

    /// <summary>
    /// One boat group per boat type the march form sends (MainCost), at the slots after the first.
    /// </summary>
    public void CreateGroupBoat(MarchForm form, GameObject troopObj)
    {
        if (form == null || form.MainCost == null)
        {
            return;
        }
        int slot = 1;
        for (int i = 0; i < form.MainCost.Length; i++)
        {
            if (form.MainCost[i] <= 0)
            {
                continue;
            }
            int level = form.BoatLevel != null && i < form.BoatLevel.Length ? form.BoatLevel[i] : 1;
            GameObject boat = UVAnimConfig.getBattleBoatObjByBoatType((UVAnimBoatType)i, false, level);
            if (boat == null)
            {
                continue;
            }
            PlaceAt(boat, slot);
            m_boats.Add(boat);
            slot++;
        }
    }

    private void PlaceAt(GameObject obj, int slot)
    {
        if (obj == null)
        {
            return;
        }
        Transform t = obj.transform;
        t.parent = transform;
        if (slot < m_marchPos.Length && m_marchPos[slot] != null)
        {
            t.position = m_marchPos[slot].position;
            t.rotation = m_marchPos[slot].rotation;
        }
        else
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
        }
    }

    public void ClearAllBoats()
    {
        for (int i = 0; i < m_boats.Count; i++)
        {
            if (m_boats[i] != null)
            {
                PoolManager.Despawn(m_boats[i]);
            }
        }
        m_boats.Clear();
        if (m_mainShip != null)
        {
            PoolManager.Despawn(m_mainShip);
            m_mainShip = null;
        }
    }

    /// <summary>
    /// The position the main ship of the march stands at (the first slot).
    /// </summary>
    public Vector3 getPrimaryPos()
    {
        if (m_marchPos.Length > 0 && m_marchPos[0] != null)
        {
            return m_marchPos[0].position;
        }
        return transform.position;
    }

    public void PlayLoopSound()
    {
        if (string.IsNullOrEmpty(m_loopSound) || m_playingSound.Contains(m_loopSound))
        {
            return;
        }
        m_playingSound.Add(m_loopSound);
        SoundManager.PlayMainShip2DSound(this, m_loopSound, true, 0);
    }

    public void ClearLoopSound()
    {
        if (m_playingSound.Count > 0)
        {
            SoundManager.getInstance().StopAllMainShip2DSound(m_playingSound);
            m_playingSound.Clear();
        }
    }

    public void PlayEndSound()
    {
        if (!string.IsNullOrEmpty(m_endSound))
        {
            SoundManager.Play2DSound(m_endSound, false);
        }
    }

    /// <summary>
    /// The direction pictures of all ships follow the troop's heading.
    /// </summary>
    public void SetMatAndRot(float angle)
    {
        P_MapMonsterChangeMat[] mats = GetComponentsInChildren<P_MapMonsterChangeMat>();
        for (int i = 0; i < mats.Length; i++)
        {
            mats[i].SetMatAndLocalRotByAngle(angle, false);
        }
    }

    /// <summary>
    /// Far away the ships drop their outline material for the plain one; RevertMaterial gives it
    /// back.
    /// </summary>
    public void ChangeMaterial(GameObject root)
    {
        if (m_simpleMaterial == null)
        {
            return;
        }
        Renderer[] renderers = root.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            if (!m_savedMaterials.ContainsKey(renderers[i]))
            {
                m_savedMaterials.Add(renderers[i], renderers[i].sharedMaterial);
                renderers[i].sharedMaterial = m_simpleMaterial;
            }
        }
    }

    public void RevertMaterial(GameObject root)
    {
        foreach (KeyValuePair<Renderer, Material> kv in m_savedMaterials)
        {
            if (kv.Key != null)
            {
                kv.Key.sharedMaterial = kv.Value;
            }
        }
        m_savedMaterials.Clear();
    }

    public void SetGroupActive(bool active, bool immediate = false)
    {
        for (int i = 0; i < m_boats.Count; i++)
        {
            if (m_boats[i] != null)
            {
                m_boats[i].SetActive(active);
            }
        }
    }

    public void SetMainShipActive(bool active, bool immediate = false)
    {
        if (m_mainShip != null)
        {
            m_mainShip.SetActive(active);
        }
    }
}
