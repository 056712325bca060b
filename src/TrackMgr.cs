/*
 * A static lookup from track names to TrackInfo. Init and ReloadTrackResource both empty the map
 * through LoadTrackResource. GetTrack falls back to an arbitrary entry, and GetTrackName builds
 * indexed or random variant names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TrackMgr
{
    public static bool isInit = false;
    public static Dictionary<string, TrackInfo> TrackInfoMap = new Dictionary<string, TrackInfo>();

    static void LoadTrackResource()
    {
        TrackInfoMap.Clear();
    }

	public static void Init()
    {
        LoadTrackResource();
    }

    public static void ReloadTrackResource()
    {
        LoadTrackResource();
    }

	public static TrackInfo GetTrack(string name)
	{
		TrackInfo trackInfo;
		if (!TrackInfoMap.TryGetValue(name, out trackInfo))
		{
			// On a miss this returns whichever entry the enumeration yields first, or null if the
			// map is empty, and logs an error either way.
			foreach (var tmp in TrackInfoMap)
			{
				trackInfo = tmp.Value;
				break;
			}

			Debug.LogError("not found Track:" + name);
		}
		return trackInfo;
	}

    public static string GetTrackName(string baseName, bool needIndexTrack = false, bool needRandomTrack = false, int maxIndex = 1, int curIndex = 0)
    {
        if (needIndexTrack)
        {
            // Cycles from 1 to maxIndex; for example, maxIndex 3 and curIndex 4 give "base2". A
            // maxIndex of 0 throws on the modulo.
            int index = curIndex % maxIndex + 1;
            return baseName + index;
        }
        else if(needRandomTrack)
        {
            // The integer Range excludes its upper bound, so the result is 1 to maxIndex
            // inclusive.
            int index = UnityEngine.Random.Range(1, maxIndex + 1);
            return baseName + index;
        }

        return baseName;
    }
}
