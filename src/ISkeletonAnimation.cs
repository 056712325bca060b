using UnityEngine;

/// <summary>Show an animation from a spine skeleton</summary>
public interface ISkeletonAnimation {
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;
	/// <summary>
	/// LateUpdate is public on the interface, so callers can invoke it directly.
	/// </summary>
	void LateUpdate ();
}
