/*
 * Serializable holder for one asset path string, so it can be stored in Unity serialized data.
 */
using System;

[Serializable]
public class AssetRef
{
	public string assetPath;
}
