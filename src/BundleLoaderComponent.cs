/*
 * Drives bundle loading as a persistent Unity component. Start waits on startup flags, runs each
 * queued SExcuteLoad in turn, then starts a periodic garbage collection. Each SExcuteLoad's
 * bundles load concurrently through LoadSingleBundle, and completion is found by comparing
 * bitmasks from BundleManager.bundleBits against bundle_loaded_bits. Destruction is put off
 * through needDestroy until no bundle is mid-load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BundleLoaderComponent : MonoBehaviour
{
    private const float m_gc_time = 60f;

    public List<SExcuteLoad> loadQueue;

    public bool needDestroy;

    public bool isDestroy;

    /// <summary>
    /// Bitwise OR of the bits of bundles currently inside BundleManager.LoadBundle;
    /// TryToDelayDestroy waits for it to reach zero.
    /// </summary>
    public long bundle_loading_bits;

    void Awake()
    {
        this.loadQueue = new List<SExcuteLoad>();
        BundleManager.Instance.delegateScript = this;     
        BundleManager.Instance.AddToBundleLoader();
        DontDestroyOnLoad(this.gameObject);
    }

    IEnumerator IntervalGC()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_gc_time);
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }
    }

    public void OnLoadComplete()
    {
        Loading.hasSendLoadingDoneMsg = true;
        Loading.isLoadingDataDone = true;        
        LuaMessageMgr.SendMessage("DataLoadingDone", string.Empty);
    }

    IEnumerator WaitForLoadQueueComplete()
    {
        // Polls once per frame until BundleManager reports state 3 for each of 4, 5 and 8.
        while (BundleManager.Instance.GetBundleState(4) != 3
            || BundleManager.Instance.GetBundleState(5) != 3
            || BundleManager.Instance.GetBundleState(8) != 3)
        {
            yield return null;
        }

        OnLoadComplete();
    }

    IEnumerator Start()
    {
        //清空上次的log日志
        GameUtils.ClearLog("test.txt");

        //等待AutoUpdate的Dll加进来
        while (swf2D.IsCheckLoadAutoUpdate == false)
        {
            yield return null;
        }

        //如果进行了Bundle更新，等待读取文件并等待init文件加载完成后才能执行后面的预加载
        if (swf2D.IsBundleAutoUpdated == true)
        {
            while (!BundleConfigManager.Instance.isStart || !BundleConfigManager.Instance.isBegin || !BundleConfigManager.Instance.isUserAgree)
            {
                yield return null;
            }
        }

        //等待Android存放路径设置好
        while (swf2D.IsAndroidPathSet == false)
        {
            yield return null;
        }

        //进行预加载的执行
        if (this.loadQueue.Count > 0)
        {
            while (this.loadQueue.Count > 0)
            {
                // An item stays at index 0 while it loads and is removed only after it finishes,
                // so loadQueue[0] is always the current item.
                SExcuteLoad el = this.loadQueue[0];
                float beginTime = Time.realtimeSinceStartup;
                yield return StartCoroutine(this.Load(el));
                float costTime = Time.realtimeSinceStartup - beginTime;
                LuaMessageMgr.SendMessage("LoadBundle_" + el.tag, el.tag + "\u0001" + costTime);
                // On a bundle error this coroutine waits forever, leaving the failed item queued
                // and never reaching WaitForLoadQueueComplete.
                if (BundleManager.isBundleError == true)
                {
                    while (true)
                    {
                        yield return null;
                    }
                }
                this.loadQueue.RemoveAt(0);
            }
        }

        //等待所有预加载的Queue里面的资源加载完毕
        yield return StartCoroutine(this.WaitForLoadQueueComplete());

        //开启周期性的GC
        StartCoroutine(IntervalGC());
    }

    public void ExLoad(SExcuteLoad el)
    {
        StartCoroutine(Load(el));
    }

    public IEnumerator LoadSingleBundle(string bundle_name, SExcuteLoad el)
    {
        // A name missing from bundleBits leaves bit at 0, so it is neither tracked as loading nor
        // counted as loaded; a bundle with bit 4 sets 0b100 in bundle_loading_bits during the load
        // and in bundle_loaded_bits afterwards.
        long bit = 0;
        
        if (this.needDestroy == true)
        {
            TryToDelayDestroy();
            yield break;
        }

        //检测Bundle有没有

        BundleManager.Instance.bundleBits.TryGetValue(bundle_name, out bit);
        
        //读取一个正在loading的Bundle标识
        this.bundle_loading_bits |= bit;

        //加载Bundle
        yield return StartCoroutine(BundleManager.Instance.LoadBundle(bundle_name));

        //清除正在loading的Bundle标识
        this.bundle_loading_bits &= (~bit);

        // A destroy requested during this load is handled here: this bundle and
        // BundleManager.tempBundle are released, then TryToDelayDestroy runs again and destroys
        // the object once the last in-flight bit clears.
        if (this.needDestroy == true)
        {
            BundleManager.Instance.DisposeBundle(bundle_name, false);

            if (BundleManager.tempBundle != null)
            {
                if (BundleManager.tempBundle.assetBundle != null)
                {
                    BundleManager.tempBundle.assetBundle.Unload(false);
                }

                BundleManager.tempBundle.Dispose();
                BundleManager.tempBundle = null;
            }

            TryToDelayDestroy();
            yield break;
        }

        //如果el标记需要进行场景初始化
        if (el.loadObject == true)
        {
            yield return StartCoroutine(BundleManager.Instance.LoadObjectFromBundle(bundle_name, el));            
        }

        //如果el要求bundle在第一次加载完之后直接dispose
        if (el.disposBundle == true)
        {
            BundleManager.Instance.DisposeBundle(bundle_name, false);
        }

        //标记此Bundle已经加载完成
        BundleManager.Instance.bundle_loaded_bits |= bit;
    }

    public IEnumerator WaitForExcuteLoadComplete(SExcuteLoad el)
    {
        if ((el.queue == null) || (el.queue.Length == 0))
        {
            yield break;
        }

        long requireBundle = BundleManager.Instance.CalculateRequire(string.Empty, el.queue);

        while (true)
        {
            // Done when every required bit is set, e.g. required 0b0110 and loaded 0b0111 give
            // 0b0110, which ends the wait.
            bool loadComplete = ((requireBundle & BundleManager.Instance.bundle_loaded_bits) == requireBundle);

            if (loadComplete == true)
            {
                break;
            }

            yield return null;
        }        
    }

    public IEnumerator Load(SExcuteLoad el)
    {
        // state goes 0 when created, 1 while loading, 2 once its bundles are loaded.
        el.state = 1;

        if (el.OnBegin != null)
        {
            //开始事件
            yield return StartCoroutine(el.OnBegin(el));
        }

        // These coroutines are not awaited, so all listed bundles load at once and the mask check
        // below decides completion.
        foreach (string bundle_name in el.queue)
        {
            //加载单个Bundle
            StartCoroutine(LoadSingleBundle(bundle_name, el));
        }

        //等待执行顺序中的Bundle全部加载完成
        yield return StartCoroutine(WaitForExcuteLoadComplete(el));

        el.state = 2;

        // OnDelayEnd takes precedence and is not awaited, so Load returns at once and OnEnd is
        // skipped.
        if (el.OnDelayEnd != null)
        {
            StartCoroutine(el.OnDelayEnd(el));
        }
        else if (el.OnEnd != null)
        {
            //加载完成事件
            yield return StartCoroutine(el.OnEnd(el));
        }
    }

    /// <summary>
    /// With nothing mid-load it destroys the object at once and clears BundleManager.isBundleError;
    /// otherwise needDestroy makes each LoadSingleBundle call back here after its load.
    /// </summary>
    public void TryToDelayDestroy()
    {
        //等待所有的Bundle加载结束
        if (this.bundle_loading_bits == 0)
        {
            isDestroy = true;
            StopAllCoroutines();
            Destroy(this.gameObject); 
            BundleManager.isBundleError = false;
        }
        else
        {            
            StopCoroutine("IntervalGC");     
            this.needDestroy = true;
        }
    }
}
