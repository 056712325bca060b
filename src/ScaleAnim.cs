/*
 * Plays a queue of uniform scale clips on the object, in order, through a coroutine. Each clip
 * snaps to its start scale, waits out its delay, interpolates linearly to its end scale and then
 * snaps to it. After each scale change the sea depth is refreshed through CustomResManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public struct ScaleClip
{
    public float startDelay;
    public float duration;
    public float scaleFrom;
    public float scaleTo;

    public ScaleClip(float delay, float time, float from, float to)
    {
        startDelay = delay;
        // The floor keeps duration positive, so the t / duration division in PlayEnum never
        // divides by zero.
        duration = Mathf.Max(0.000001f, time);
        scaleFrom = from;
        scaleTo = to;
    }
}

public class ScaleAnim : MonoBehaviour
{
    private LinkedList<ScaleClip> clips = new LinkedList<ScaleClip>();

    private Transform cachedTrans;

    void Awake()
    {
        cachedTrans = transform;
    }

    public ScaleClip AddClip(float delay, float time, float from, float to)
    {
        ScaleClip clip = new ScaleClip(delay, time, from, to);
        AddClip(clip);
        return clip;
    }

    public void AddClip(ScaleClip clip)
    {
        clips.AddLast(clip);
    }

    public bool RemoveClip(ScaleClip clip)
    {
        // Removes the first clip equal field by field, since ScaleClip is a struct compared by
        // value.
        bool ret = clips.Remove(clip);
        return ret;
    }

    public void Play()
    {
        // Started by name so Stop can end it by the same name; calling Play twice runs two
        // overlapping sequences.
        StartCoroutine("PlayEnum");
    }

    public void Stop()
    {
        StopCoroutine("PlayEnum");
    }

    private IEnumerator PlayEnum()
    {
        LinkedListNode<ScaleClip> clipNode = clips.First;
        while (clipNode != null)
        {
            ScaleClip clip = clipNode.Value;

            float startDelay = clip.startDelay;
            // The start scale is set before the delay, so the object holds it while waiting.
            cachedTrans.localScale = clip.scaleFrom * Vector3.one;
            while (startDelay > 0f)
            {
                startDelay -= Time.deltaTime;
                yield return null;
            }

            float t = 0f;
            while (t < clip.duration)
            {
                cachedTrans.localScale = Mathf.Lerp(clip.scaleFrom, clip.scaleTo, t / clip.duration) * Vector3.one;
                CustomResManager.UpdateSeaDepth();
                t += Time.deltaTime;
                yield return null;
            }
            cachedTrans.localScale = clip.scaleTo * Vector3.one;
            CustomResManager.UpdateSeaDepth();
            clipNode = clipNode.Next;
        }
    }
}
