/*
 * A mini-map icon for a point that can travel between two map coordinates. SetIcon picks a
 * material by point type, hands the data to the child MiniMapIconWorldBoss, and CheckUpdate
 * decides from endTime whether the point is still moving; while it is, Update repositions the icon
 * every frame, and the direction icon is mirrored and given one of four small materials by
 * heading.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniRealMapWorldBoss : MiniMapBaseIcon
{
    public MiniMapIconWorldBoss m_mapIcon;
    public Transform m_mapIconParent;
    public Material[] m_materials;  // 方向球材质

    public Material[] m_smallMats;  // 小图标材质

    bool needUpdate = false;

    /// <summary>
    /// Scale per direction index: indices 1 and 3 flip the X axis to mirror the direction icon.
    /// </summary>
    public static Dictionary<int, Vector3> scale = new Dictionary<int, Vector3>
    {
        {0, new Vector3(1f,1f,1f)
        },
        {1, new Vector3(-1f,1f,1f)
        },
        {2, new Vector3(1f,1f,1f)
        },
        {3, new Vector3(-1f,1f,1f)
        },
    };

    void Awake()
    {
        Init();
    }

    public void Init()
    {
    }

    public void SetMaterial()
    {
        if (logo != null)
        {
            // Indexed by the point type, so m_materials needs an entry for every type used.
            logo.GetComponent<Renderer>().sharedMaterial = m_materials[m_data.type];
        }
    }

    void Update()
    {
        if (needUpdate)
        {
            transform.position = NewMiniMapMgr.GetTopMiniMapIconPos(m_data);
        }
    }


    public override void SetIcon()
    {
        SetMaterial();
        m_mapIcon.SetShowData(m_data);
        m_mapIcon.SetIcon();

        CheckUpdate();
    }

    public void CheckUpdate()
    {
        double serverTime = GameUtils.ServerTimeMSec;
        // needUpdate is only recomputed here, so Update keeps following the point until SetIcon
        // runs again after endTime has passed.
        needUpdate = (m_data.endTime > serverTime);

        ResetDir();
    }

    public void ResetDir()
    {
        SetDirIcon(needUpdate, m_data.srcPos, m_data.dstPos);
    }

    public int GetDirIconIndex(bool needUpdate, float angle)
    {
        if (!needUpdate)
        {
            return 0;
        }
        // Wraps the angle into 0..360 for inputs from -360 up, e.g. -90 becomes 270, which falls
        // past 225 and returns 2; when not moving the index is always 0.
        angle = (angle + 360) % 360;
        if (angle > 315 || angle <= 45)
        {
            return 3;
        }
        if (angle > 45 && angle <= 135)
        {
            return 0;
        }
        if (angle > 135 && angle <= 225)
        {
            return 1;
        }
        return 2;
    }

    public Vector3 GetDirIconScale(int index)
    {
        return scale[index];
    }

    public void SetDirIcon(bool needUpdate, int srcP, int dstP)
    {
        Vector2 src = WorldMapConfig.CoordinateToPos(srcP);
        Vector2 dst = WorldMapConfig.CoordinateToPos(dstP);
        float angle = GameUtils.CalcRotateAngleBetween(src, dst);


        int index = GetDirIconIndex(needUpdate, angle);
        Vector3 newScale = GetDirIconScale(index);

        SetTransScale(newScale);

        if (needUpdate)
        {
            m_mapIcon.SetMaterial(m_smallMats[index]);
        }

    }

    public void SetTransScale(Vector3 scale)
    {
        m_mapIconParent.localScale = scale;
    }

    


    public override void SetCheckPoint(int _owner)
    {

    }

    public override void SetText(string txt)
    {
    }

    public override void SetScale(float s)
    {
    }

    public override void SetAlpha(float a)
    {
        logo.GetComponent<Renderer>().material.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }
}
