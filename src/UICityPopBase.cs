/*
 * Base component for building pops. It keeps show, idle and hide clip names for the legacy
 * Animation component and plays them or reports their lengths. It also offers virtual InitPop and
 * UpdateExtraInfo hooks, which subclasses fill on first display and on refresh.
 */
using UnityEngine;
using System;


//所有城市pop独有类型的基类
//1.撤离
//2.集结

//流程 Init 第一次显示 InitPopArg
//流程 UpdateExtra InitPopArg extra     //刷新

//Init阶段完成数据填充
public class UICityPopBase : MonoBehaviour
{   
    //动画名称需要必须动画名称唯一性
    public string ShowAnimName = string.Empty;
    public string IdleAnimName = string.Empty;
    public string HideAnimName = string.Empty;

    /// <summary>
    /// Fills each empty clip name from the GameObject name, so an object named "Foo" gets
    /// "FooShow", "FooIdle" and "FooHide". Names already set are kept.
    /// </summary>
    public void Init()
    {
        if (ShowAnimName.Equals(string.Empty))
        {
            ShowAnimName = base.name + "Show";
        }
        if (IdleAnimName.Equals(string.Empty))
        {
            IdleAnimName = base.name + "Idle";
        }
        if (HideAnimName.Equals(string.Empty))
        {
            HideAnimName = base.name + "Hide";
        }
    }

    /// <summary>
    /// Show uses Play, which starts the clip outright, while idle and hide cross-fade from the
    /// current clip. Sample applies the new pose in the same frame.
    /// </summary>
    public virtual void ShowWithAnimation()
    {
        if ( animation != null && animation.GetClip( ShowAnimName ) != null )
        {
            animation.Play(ShowAnimName); 
            animation.Sample();
        }
    }

    public void IdleWithAnimation()
    {
        if ( animation != null && animation.GetClip( IdleAnimName ) != null )
        {
            animation.CrossFade(IdleAnimName);
            animation.Sample();
        }
    }

    public void HideWithAnimation()
    {
        if ( animation != null && animation.GetClip( HideAnimName ) != null )
        {
            animation.CrossFade (HideAnimName);
            animation.Sample();
        }
    }

    /// <summary>
    /// Each length getter returns 0 when there is no Animation component or the clip is missing.
    /// </summary>
    public float GetShowAnimLenth()
    {
        if (animation != null && animation.GetClip(ShowAnimName) != null)
        {
            return animation[ShowAnimName].length;
        }
        return 0f;
    }

    public float GetIdleAnimLenth()
    {
        if (animation != null && animation.GetClip(IdleAnimName) != null)
        {
            return animation[IdleAnimName].length;
        }
        return 0f;
    }

    public float GetHideAnimLenth()
    {
        if (animation != null && animation.GetClip(HideAnimName) != null)
        {
            return animation[HideAnimName].length;
        }
        return 0f;
    }

    public virtual void InitPop( string popArg )
    {
    }

    public virtual void UpdateExtraInfo(String popArg)
    {
    }
}
