/*
 * Builds a physics clone of this skeleton hierarchy that keeps the joints, rigidbodies and
 * colliders, while those parts are removed from the original. Each FixedUpdate moves the clone's
 * root rigidbody to the original's pose. It then copies each simulated clone bone's local position
 * and rotation onto the matching original bone, so the visible bones follow the physics.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkeletonUtilityKinematicShadow : MonoBehaviour {
	public Transform parent;
	Dictionary<Transform, Transform> shadowTable;
	GameObject shadowRoot;
	public bool hideShadow = true;

	void Start () {
		shadowRoot = Instantiate(gameObject);
		if (hideShadow) shadowRoot.hideFlags = HideFlags.HideInHierarchy;

		if (parent == null)
			shadowRoot.transform.parent = transform.root;
		else
			shadowRoot.transform.parent = parent;

		shadowTable = new Dictionary<Transform, Transform>();

		Destroy(shadowRoot.GetComponent<SkeletonUtilityKinematicShadow>());
		shadowRoot.transform.position = transform.position;
		shadowRoot.transform.rotation = transform.rotation;

		// dist is the world length of one local x unit. The clone is reset to unit scale and its
		// joint anchors are multiplied by dist to keep the same world spacing; at scale 2, an
		// anchor of 1 becomes 2.
		Vector3 v = transform.TransformPoint(Vector3.right);
		float dist = Vector3.Distance(transform.position, v);
		shadowRoot.transform.localScale = Vector3.one;
		Joint[] j = shadowRoot.GetComponentsInChildren<Joint>();
		foreach (Joint joint in j)
			joint.connectedAnchor *= dist;

		Joint[] sourceJoints = GetComponentsInChildren<Joint>();
		foreach (Joint joint in sourceJoints)
			Destroy(joint);

		Rigidbody[] sourceBodies = GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody body in sourceBodies)
			Destroy(body);

		Collider[] sourceColliders = GetComponentsInChildren<Collider>();
		foreach (Collider collider in sourceColliders)
			Destroy(collider);

		SkeletonUtilityBone[] clonedUtilityBones = shadowRoot.GetComponentsInChildren<SkeletonUtilityBone>();
		SkeletonUtilityBone[] sourceUtilityBones = GetComponentsInChildren<SkeletonUtilityBone>();
		foreach (SkeletonUtilityBone sourceBone in sourceUtilityBones) {
			if (sourceBone.gameObject == gameObject) // if this is the root gameObject with SkeletonUtility on it
				continue;

			foreach (SkeletonUtilityBone cloneBone in clonedUtilityBones) {
				// Only clone bones with a rigidbody are paired, each with the first source bone of
				// the same name.
				if (cloneBone.GetComponent<Rigidbody>() == null) continue;

				if (cloneBone.boneName == sourceBone.boneName) {
					shadowTable.Add(cloneBone.transform, sourceBone.transform); // Add(from, to)
					break;
				}
			}
		}

		foreach (SkeletonUtilityBone cloneBone in clonedUtilityBones)
			Destroy(cloneBone);
	}

	void FixedUpdate () {
		// The root is moved through its rigidbody so the physics step carries the attached bodies
		// along.
		shadowRoot.GetComponent<Rigidbody>().MovePosition(transform.position);
		shadowRoot.GetComponent<Rigidbody>().MoveRotation(transform.rotation);

		foreach (KeyValuePair<Transform, Transform> pair in shadowTable) {
			pair.Value.localPosition = pair.Key.localPosition;
			pair.Value.localRotation = pair.Key.localRotation;
		}
	}
}
