/*
 * Shows the visual states of a map NPC on a pooled object. Reset returns the material, animation,
 * fire, treasure box and wave to their default state on Awake and on each spawn. SetEffect applies
 * an effect bitmask on top of a fresh Reset. Each bit value is read from a Lua constant through
 * InvokeLua, and an effect applies when its bit is set in the mask.
 */
using UnityEngine;

public class NPCEffect : MonoBehaviour
{
    public GameObject m_meshObj;

    public Material m_defaultMat;
    public Material m_transparentMat;
    public GameObject m_objFire;
    public GameObject m_flag;
    public GameObject m_treasureBox;
    public GameObject m_movingWave;

    void Awake()
    {
        Reset();
        ((PoolObject)GetComponent("PoolObject")).Spawned += OnSpawn;
    }

    public void OnSpawn(object sender, System.EventArgs e)
    {
        Reset();
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// 重置初始化
    /// </summary>
    public void Reset()
    {
        //材质置为默认
        if(m_defaultMat)
        {
            // Needs m_meshObj assigned whenever m_defaultMat is set.
            m_meshObj.transform.renderer.sharedMaterial = m_defaultMat;
        }
        
        //动画停止
        Animation animation = this.gameObject.animation;
        if (animation)
        {
            animation.Stop();
        }

        //着火关闭
        if (m_objFire)
        {
            m_objFire.SetActive(false);
        }

        //宝箱关闭
        if (m_treasureBox)
        {
            Animation temp = m_treasureBox.animation;
            // The box goes back to its idle clip rather than being deactivated.
            temp.Play("baoxiang_idle");
        }

        //搓波浪关闭
        if (m_movingWave)
        {
            m_movingWave.SetActive(false);
        }
    }

    /// <summary>
    /// 半透明
    /// </summary>
    private void SetShowTransparent()
    {
        if(m_transparentMat)
        {
            m_meshObj.transform.renderer.sharedMaterial = m_transparentMat;
        }
    }

    /// <summary>
    /// 探测
    /// </summary>
    private void SetShowProbe()
    {
        Animation animation = this.gameObject.animation;
        // Probe and Float play clips on the same Animation. With the default Play mode, a later
        // Play stops other clips on that layer, so when both bits are set, SetEffect leaves Float
        // playing.
        animation.Play("wood_probe");
    }
    
    /// <summary>
    /// 漂浮
    /// </summary>
    private void SetShowFloat()
    {
        Animation animation = this.gameObject.animation;
        animation.Play("wood_idle");
    }
    
    /// <summary>
    /// 着火
    /// </summary>
    private void SetShowFire()
    {
        if (m_objFire)
        {
            m_objFire.SetActive(true);
        }
    }

    /// <summary>
    /// 宝箱开箱
    /// </summary>
    private void SetShowOpenBox()
    {
        if (m_treasureBox)
        {
            Animation temp = m_treasureBox.animation;
            temp.Play("baoxiang_open");
        }
    }

    private void SetShowMovingWave()
    {
        if (m_movingWave)
        {
            m_movingWave.SetActive(true);
        }
    }

    public void SetEffect(int effect)
    {
        Reset();
        // Reset runs first, so bits missing from this mask turn their effects off. For example, a
        // mask with only the Transparent and Fire bits gives the transparent material and active
        // fire. The box, wave and animations stay at their reset state.
        if ((InvokeLua.Instance.GetLuaConst("SA_MapNPCEffect.Transparent") & effect) > 0)
        {
            SetShowTransparent();
        }
        if ((InvokeLua.Instance.GetLuaConst("SA_MapNPCEffect.Probe") & effect) > 0)
        {
            SetShowProbe();
        }
        if ((InvokeLua.Instance.GetLuaConst("SA_MapNPCEffect.Float") & effect) > 0)
        {
            SetShowFloat();
        }
        if ((InvokeLua.Instance.GetLuaConst("SA_MapNPCEffect.Fire") & effect) > 0)
        {
            SetShowFire();
        }
        if ((InvokeLua.Instance.GetLuaConst("SA_MapNPCEffect.OpenBox") & effect) > 0)
        {
            SetShowOpenBox();
        }
        if ((InvokeLua.Instance.GetLuaConst("SA_MapNPCEffect.MovingWave") & effect) > 0)
        {
            SetShowMovingWave();
        }
        if (m_flag)
        {
            //播放旗帜摆动的animation
            MapBattleBoatUVAnim temp = m_flag.GetComponent<MapBattleBoatUVAnim>();
            // The flag animation starts on every SetEffect call, whatever the mask.
            temp.SetPlayUVAnim(new UVAnimStruct(0, 15, 0.175f), false, false, false);
        }
    }
}
