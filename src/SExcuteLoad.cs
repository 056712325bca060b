/*
 * Describes one batch of bundles to load, along with callbacks and options read by
 * BundleLoaderComponent. Assigning queue registers each new bundle name in the shared
 * BundleManager.bundleBits table.
 */
using System;
using System.Collections.Generic;

using System.Linq;

public class SExcuteLoad
{
    public int state;
    public int loadType;
    public string tag;

    public LoadEvent OnBegin;
    public LoadEvent OnEnd;
    public LoadEvent OnDelayEnd;

    private string[] _queue;

    //加载的同时是否要初始化场景    
    public bool loadObject;
    public bool disposBundle;

    //同步加载，可实现假进度条
    public bool useSync;
    public int syncSpeed;
    public int syncCount;

    //循序加载，可实现派发带关卡编号的结束事件
    public int index;

    public string[] queue
    {
        get
        {
            return this._queue;
        }
        set
        {
            this._queue = value;

            if (this._queue == null)
            {
                return;
            }

            Dictionary<string, long> bundleBits = BundleManager.Instance.bundleBits;

            for (int i = 0, max = this._queue.Length; i < max; ++i)
            {
                string bundle_name = this._queue[i];

                if (bundleBits.ContainsKey(bundle_name) == true)
                {
                    continue;
                }

                // Each new name gets the next power of two in registration order: first 1, second
                // 2, third 4. C# masks the shift count to six bits, so values repeat from the 65th
                // name.
                bundleBits.Add(bundle_name, 1L << bundleBits.Count);
            }
        }
    }

    public SExcuteLoad()
    {
        this.state = 0;
        this.loadType = -1;

        this.OnBegin = null;
        this.OnEnd = null;

        // Passing null through the setter registers nothing.
        this.queue = null;

        this.syncSpeed = 1;
        this.syncCount = 0;
    }
}
