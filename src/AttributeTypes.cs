/*
 * Declares Unity property attributes that tag serialized string fields as naming a slot, skin,
 * animation, bone or atlas region. All but the atlas region attribute store a name prefix and a
 * data field name. The bone attribute also offers static lookups of a bone by name.
 */
using UnityEngine;

/// <summary>
/// Spine slot.
/// </summary>
public class SpineSlot : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;
	/// <summary>
	/// Both arguments default to empty, so a bare attribute leaves both fields empty.
	/// </summary>
	public SpineSlot (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

/// <summary>
/// Spine skin.
/// </summary>
public class SpineSkin : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;
	public SpineSkin (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

/// <summary>
/// Spine animation.
/// </summary>
public class SpineAnimation : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;
	public SpineAnimation (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}
}

/// <summary>
/// Spine bone.
/// </summary>
public class SpineBone : PropertyAttribute {
	public string startsWith = string.Empty;
	public string dataField = string.Empty;
	public SpineBone (string startsWith = "", string dataField = "") {
		this.startsWith = startsWith;
		this.dataField = dataField;
	}

	/// <summary>
	/// Returns null while the renderer has no skeleton, instead of calling FindBone on it.
	/// </summary>
	public static Spine.Bone GetBone (string boneName, SkeletonRenderer renderer) {
		if (renderer.skeleton == null) return null;
		return renderer.skeleton.FindBone(boneName);
	}
	
	public static Spine.BoneData GetBoneData (string boneName, SkeletonDataAsset skeletonDataAsset) {
		// Reads from the data asset rather than a live skeleton, so the result is the bone's setup
		// data, not a posed Bone.
		var skeletonData = skeletonDataAsset.GetSkeletonData(true);
		return skeletonData.FindBone(boneName);
	}
}

/// <summary>
/// Spine atlas region.
/// </summary>
public class SpineAtlasRegion : PropertyAttribute {
}
