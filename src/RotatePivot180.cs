/*
 * Turns this object's mesh 180° about its local Y axis once in Awake by rotating each vertex, then
 * recalculates normals.
 */
using UnityEngine;

public class RotatePivot180 : MonoBehaviour
{
	private Quaternion Rotation;

	private void Awake()
	{
		this.Rotation = Quaternion.AngleAxis(180f, Vector3.up);
		Mesh mesh = base.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		int i = 0;
		while (i < vertices.Length)
		{
			vertices[i] = this.Rotation * vertices[i];
			i++;
			mesh.vertices = vertices;
			mesh.RecalculateNormals();
		}
	}
}
