/*
 * Drives a monster's Animator through an integer state parameter and reports its appearance and
 * disappearance to Lua. It starts in the Born state with the water effect hidden. OnBornComplete
 * switches to the first idle, shows the effect and calls the registered Lua handler; OnDead calls
 * the disappear handler before deactivating the object.
 */
using UnityEngine;


/// <summary>
/// 八爪怪物
/// </summary>
public class OctMonster: MonoBehaviour
{
    public enum eAnimState
    {
        /// <summary>
        /// These numeric values are what the Animator sees, Born 0 through Hit2 7, so reordering or
        /// inserting entries changes which state each value selects.
        /// </summary>
        Born = 0,
        Idle1,
        Idle1_1,
        Idle1_2,
        Idle1_3,
        Flee,
        Hit1,
        Hit2,
    }

    public GameObject[] hitPoints;				//伤害点
    public GameObject waterEffect;				//水面漩涡

    private Animator mAnimator;

    void Awake()
    {
        mAnimator = GetComponent<Animator>();
        OnBorn();
    }

    private void OnBorn()
    {
        SetAnimState(eAnimState.Born);

        ShowWaterEffect(false);
    }

    /// <summary>
    /// 出生完成回调函数
    /// </summary>
    public void OnBornComplete()
    {
        PlayIdle();

        ShowWaterEffect(true);

        LuaOctOnMonsterOccured lua = LuaMessageWrapper.Instance.GetLuaFunction<LuaOctOnMonsterOccured>(LuaMessageID.OctOnMonsterOccured);
        if (lua != null)
        {
            lua();
        }
    }

    public void PlayIdle()
    {
        SetAnimState(eAnimState.Idle1);
    }

    private void ShowWaterEffect(bool show)
    {
        if (!waterEffect)
        {
            return;
        }

        GameUtils.TrySetAcitve(waterEffect, show);
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void OnDead()
    {
        LuaOctOnMonsterDisappear lua = LuaMessageWrapper.Instance.GetLuaFunction<LuaOctOnMonsterDisappear>(LuaMessageID.OctOnMonsterDisappear);
        if (lua != null)
        {
            lua();
        }

        GameUtils.TrySetAcitve(gameObject, false);
    }

    public void SetAnimState(eAnimState animState)
    {
        mAnimator.SetInteger("AnimState", (int)animState);
    }
}
