/*
 * Lays out all child meshes along x in order of bounds size, and makes sure each one has a
 * BoxCollider and a CollideableProp whose Size is set from a size class.
 */
using System.Linq;
using UnityEngine;

public class ObjectArrangeBehaviour : MonoBehaviour
{
	void Start ()
	{
		Arrange ();
	}

	public void Arrange ()
	{
		var meshRenderers = GetComponentsInChildren<MeshRenderer> ();
		var sortedList = meshRenderers.OrderBy (o => o.bounds.size.magnitude);
		Vector3 startPos = new Vector3 ();
		foreach (var renderer in sortedList) {
			renderer.gameObject.transform.position = startPos;
			// The next slot is 1 plus this mesh's bounds diagonal to the right.
			startPos = startPos + new Vector3 (1 + renderer.bounds.size.magnitude, 0);

			var size = renderer.bounds.size.magnitude;
			// Classes by bounds diagonal: up to 5 is 1, above 5 is 2, above 10 is 3, above 15 is
			// 4, above 20 is 5; for example, 12 gives 3.
			var classId = 1;
			if (size > 5)
				classId = 2;
			if (size > 10)
				classId = 3;
			if (size > 15)
				classId = 4;
			if (size > 20)
				classId = 5;

			var collidable = renderer.GetComponent<CollideableProp> ();
			if (collidable == null)
				collidable = renderer.gameObject.AddComponent<CollideableProp> ();
			collidable.Size = classId;

			var collider = renderer.GetComponent<BoxCollider> ();
			if (collider == null)
				collider = renderer.gameObject.AddComponent<BoxCollider> ();
		}
	}
}
