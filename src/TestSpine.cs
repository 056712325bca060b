/*
 * Test harness that spawns a Spine prefab under itself, waits until its skeleton is built, then
 * plays Idle2 through the boat UV animator. ToUpdate, called from outside each frame, times the
 * current animation. Once that animation's duration has passed and DebugUI.changeAnim is set, it
 * switches to a random animation of the skeleton.
 */
using UnityEngine;
using System.Collections;
public class TestSpine : MonoBehaviour
{
    public GameObject prefab;

    SkeletonAnimation skeletonAnimation;
    SkeletonDataControl spineAnimControl;
    MapBattleBoatUVAnim boatUVAnim;

    private bool animInit = false;

    void Start()
    {
        StartCoroutine(CreateSpineObject());
    }


    float m_spineAnimPastTime = 0;
    string m_animName;            //当前动画名
    float m_animDuration = 0;
    int animDataIndex = 0;            //当前动画数据下标

    public void ToUpdate()
    {
        // Does nothing until the coroutine has found a built skeleton.
        if (!animInit)
        {
            return;
        }
        // m_animDuration starts at 0, so the first call after init passes at once; the timer
        // restarts even when changeAnim is off.
        if (m_spineAnimPastTime >= m_animDuration)
        {
            m_spineAnimPastTime = 0;
            if (DebugUI.changeAnim)
            {
                ChangeAnimation();
            }
        }
        m_spineAnimPastTime += Time.deltaTime;
    }


    private IEnumerator CreateSpineObject()
    {
        GameObject go = Instantiate(prefab) as GameObject;

        go.transform.parent = this.transform;
        go.transform.localPosition = Vector3.zero;

        skeletonAnimation = go.GetComponentInChildren<SkeletonAnimation>();
        spineAnimControl = go.GetComponentInChildren<SkeletonDataControl>();
        boatUVAnim = go.GetComponentInChildren<MapBattleBoatUVAnim>();

        spineAnimControl.m_animName = "Idle2";

        // Polls once per frame until the skeleton exists, because ChangeAnimation reads its
        // animation data.
        while (true)
        {
            if (skeletonAnimation.skeleton != null)
            {
                animInit = true;

                boatUVAnim.PlayTestAnim("Idle2");
				yield break;
            }
            yield return null;
        }
    }

    private void ChangeDirection()
    {
        // Cycles through the animation data entries; the postfix increment uses the old index, so
        // with 3 entries the calls use 0, 1, 2, 0.
        int maxCount = spineAnimControl.m_anim.Length;
        //播放动画数据
        spineAnimControl.SetAnimDataIndex(animDataIndex++ % maxCount, boatUVAnim.m_needFlip);
    }

    /// <summary>
    /// 更换动画
    /// </summary>
    private void ChangeAnimation()
    {
        int count = skeletonAnimation.skeleton.Data.Animations.Count;
        // The integer Random.Range excludes its upper bound, so index stays within the animation
        // list.
        int index = UnityEngine.Random.Range(0, count);
        string aname = skeletonAnimation.skeleton.Data.Animations[index].Name;
        m_animName = aname;
        m_animDuration = skeletonAnimation.skeleton.Data.Animations[index].duration;

		boatUVAnim.PlayTestAnim (aname);
    }
}
