/*
 * Lays out one server's label on the map: a status icon on the left (new, in development, or the
 * default earth), the server name, an optional avatar icon on the right and a background scaled to
 * fit them. It also centers the union icon and union name as a group. Icon widths are cached once
 * in Awake, and later layouts use those cached sizes; each setter ignores unchanged values and
 * otherwise re-runs the matching layout method.
 */
using UnityEngine;

public class ServerView : MonoBehaviour
{
    /// <summary>
    /// Gap added after the left icon and before the avatar icon, in the same units as the renderer
    /// bounds.
    /// </summary>
    public float space = 0.1f;

    public UnionIcon unionIcon;
    public Transform unionTrans;
    public Transform iconAvatar;
    public Transform iconNew;
    public Transform iconEarth;
    public Transform iconDevelope;
    public Transform serverNameBG;
    public TextMesh serverName;
    public TextMesh unionName;

    /// <summary>
    /// Extra background width added on each side of the laid-out row.
    /// </summary>
    public float nameBGExtention;

    bool mIsNew = false;
    bool mIsDevelope = false;
    bool mHasRole = false;

    Vector3 mSizeEarth = Vector3.zero;
    Vector3 mSizeDevelope = Vector3.zero;
    Vector3 mSizeAvatar = Vector3.zero;
    Vector3 mSizeNew = Vector3.zero;

    // 新服优先展示
    public bool isNew
    {
        get
        {
            return mIsNew;
        }
        set
        {
            if (mIsNew == value)
                return;

            mIsNew = value;

            GameUtils.TrySetAcitve(iconEarth.gameObject, !mIsNew);
            // The new marker is toggled through iconNew's parent, and OnServerNameChanged checks
            // that parent to choose which left icon's width to use.
            GameUtils.TrySetAcitve(iconNew.parent.gameObject, mIsNew);

            // New and in-development are exclusive: turning one on clears the other flag directly,
            // hiding its icon without running its setter.
            if (mIsNew)
            {
                mIsDevelope = false;
                GameUtils.TrySetAcitve(iconDevelope.gameObject, false);
            }

            OnServerNameChanged();
        }
    }

    public bool isDevelope
    {
        get
        {
            return mIsDevelope;
        }
        set
        {
            if (mIsDevelope == value)
                return;

            mIsDevelope = value;

            GameUtils.TrySetAcitve(iconEarth.gameObject, !mIsDevelope);
            GameUtils.TrySetAcitve(iconDevelope.gameObject, mIsDevelope);

            if (mIsDevelope)
            {
                mIsNew = false;
                GameUtils.TrySetAcitve(iconNew.parent.gameObject, false);
            }

            OnServerNameChanged();
        }
    }

    public bool hasRole
    {
        get
        {
            return mHasRole;
        }
        set
        {
            if (mHasRole == value)
                return;

            mHasRole = value;
            GameUtils.TrySetAcitve(iconAvatar.gameObject, mHasRole);

            OnServerNameChanged();
        }
    }

    void Awake()
    {
        Init();
    }

    void Init()
    {
        unionIcon.SetIcon(1, 1);

        CacheIconSize();

        GameUtils.TrySetAcitve(iconDevelope.gameObject, false);
        GameUtils.TrySetAcitve(iconNew.parent.gameObject, false);
        GameUtils.TrySetAcitve(iconAvatar.gameObject, false);

        OnUnionNameChanged();
        OnServerNameChanged();
    }

    public void CacheIconSize()
    {
        // Turns all four icons on before reading their renderer bounds; Init then hides the ones
        // not in use, leaving the earth icon visible.
        GameUtils.TrySetAcitve(iconEarth.gameObject, true);
        GameUtils.TrySetAcitve(iconDevelope.gameObject, true);
        GameUtils.TrySetAcitve(iconNew.gameObject, true);
        GameUtils.TrySetAcitve(iconAvatar.gameObject, true);

        if (iconEarth)
            mSizeEarth = iconEarth.renderer.bounds.size;

        if (iconDevelope)
            mSizeDevelope = iconDevelope.renderer.bounds.size;

        if (iconAvatar)
            mSizeAvatar = iconAvatar.renderer.bounds.size;

        if (iconNew)
            mSizeNew = iconNew.renderer.bounds.size;
    }

    public void SetServerName(string name)
    {
        if (!serverName)
            return ;

        if (serverName.text == name)
            return;

        serverName.text = name;

        OnServerNameChanged();
    }

    public void SetUnionName(string name)
    {
        if (!unionName)
            return;

        if (unionName.text == name)
            return;

        unionName.text = name;

        OnUnionNameChanged();
    }

    public void SetUnionIcon(int unionID)
    {
        if (unionID < 0)
        {
            // Negative IDs get a fixed icon tinted red instead of a lookup through WorldMapMgr.
            unionIcon.SetIcon(-1, 16);
            unionIcon.SetColor(Color.red, Color.red);
        }
        else
        {
            WorldMapMgr.SetUnionIcon(unionIcon, unionID);
        }
    }

    void OnServerNameChanged()
    {
        float nameLack = serverName.renderer.bounds.size.x;

        float iconLack = mSizeEarth.x + space;
        // Left icon width priority is new, then in development, then earth.
        if (iconNew.parent.gameObject.activeSelf)
        {
            iconLack = mSizeNew.x + space;
        }
        else if (iconDevelope.gameObject.activeSelf)
        {
            iconLack = mSizeDevelope.x + space;
        }

        float avatarLack = iconAvatar.gameObject.activeSelf ? mSizeAvatar.x + space : 0f;

        float width = iconLack + nameLack + avatarLack;

        Vector3 s = serverNameBG.localScale;
        s.x = width + 2f * nameBGExtention;
        serverNameBG.localScale = s;

        Vector3 p = iconEarth.localPosition;
        // Positions are centers: the left icons sit flush with the row's left edge at -width / 2,
        // and the avatar sits flush with the right edge.
        p.x = (width - mSizeEarth.x) * -0.5f;
        iconEarth.localPosition = p;

        p = iconDevelope.localPosition;
        p.x = (width - mSizeDevelope.x) * -0.5f;
        iconDevelope.localPosition = p;

        p = iconNew.parent.localPosition;
        p.x = (width - mSizeNew.x) * -0.5f;
        iconNew.parent.localPosition = p;

        p = iconAvatar.localPosition;
        p.x = (width - mSizeAvatar.x) * 0.5f;
        iconAvatar.localPosition = p;

        p = serverName.transform.localPosition;
        // Example: earth 0.4, space 0.1, a name 2 wide and no avatar give width 2.5, earth at x
        // -1.05 spanning -1.25..-0.85, and the name at 0.25 spanning -0.75..1.25, which leaves the
        // 0.1 gap.
        p.x = (nameLack - width) * 0.5f + iconLack;
        serverName.transform.localPosition = p;
    }

    void OnUnionNameChanged()
    {
        Bounds nameRange = unionName.renderer.bounds;
        float offsetLength = nameRange.size.x;

        if (offsetLength > 0)
        {
            // This is the group width from the logo's position to the name's right end; shifting
            // unionTrans left by half of it centers icon and name, while an empty name leaves the
            // group at x 0.
            offsetLength = offsetLength + unionName.transform.localPosition.x - unionIcon.logo.transform.localPosition.x;
        }

        Vector3 localPos = unionTrans.localPosition;
        localPos.x = -0.5f * offsetLength;
        unionTrans.localPosition = localPos;
    }
}
