/*
 * Declares Inspector property attributes for Spine slot, skin, animation, bone and atlas-region
 * fields; the first four store a name prefix and a data field name, and SpineBone also offers two
 * static bone lookups.
 */
using UnityEngine;
using Spine;

/// <summary>Spine Inspector-only PropertyAttribute. Convenient for designer polish.</summary>
public class SpineSlot : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;

	/// <summary>
	/// Both arguments default to empty, and the constructor overwrites the field initialisers, so
	/// unset options end up empty rather than null.
	/// </summary>
	public SpineSlot (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

public class SpineSkin : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;

	public SpineSkin (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

public class SpineAnimation : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;

	public SpineAnimation (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

public class SpineBone : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;

	public SpineBone (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}

	/// <summary>
	/// Returns null while the renderer has no skeleton yet; otherwise returns whatever FindBone
	/// gives for the name.
	/// </summary>
	public static Bone GetBone (string boneName, SkeletonRenderer renderer) {
		if (renderer.skeleton == null) return null;
		return renderer.skeleton.FindBone(boneName);
	}

	/// <summary>
	/// Reads setup data from the asset itself, so it needs no live skeleton; true is passed
	/// straight to GetSkeletonData.
	/// </summary>
	public static BoneData GetBoneData (string boneName, SkeletonDataAsset skeletonDataAsset) {
		SkeletonData sd = skeletonDataAsset.GetSkeletonData(true);
		return sd.FindBone(boneName);
	}
}

public class SpineAtlasRegion : PropertyAttribute {}
