// Stand-in for Unity's Mesh: vertex count, uvs, bone weights, bind poses and submesh count, combined for real; no geometry is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		int vertices;
		Vector2[] uvs = new Vector2[0];
		BoneWeight[] weights = new BoneWeight[0];
		Matrix4x4[] poses = new Matrix4x4[0];

		public Mesh()
		{
			subMeshCount = 1;
		}

		public int vertexCount
		{
			get { return vertices; }
		}

		public int subMeshCount { get; set; }

		public Vector2[] uv
		{
			get { return (Vector2[])uvs.Clone(); }
			set { uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public BoneWeight[] boneWeights
		{
			get { return (BoneWeight[])weights.Clone(); }
			set { weights = value == null ? new BoneWeight[0] : (BoneWeight[])value.Clone(); }
		}

		public Matrix4x4[] bindposes
		{
			get { return (Matrix4x4[])poses.Clone(); }
			set { poses = value == null ? new Matrix4x4[0] : (Matrix4x4[])value.Clone(); }
		}

		// Appends the meshes' vertices, uvs and bone weights in order; one submesh when merged, else one per source submesh.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			int count = 0, subs = 0;
			List<Vector2> allUv = new List<Vector2>();
			List<BoneWeight> allWeights = new List<BoneWeight>();
			foreach (CombineInstance ci in combine ?? new CombineInstance[0])
			{
				Mesh m = ci.mesh;
				if (m == null)
					continue;
				allUv.AddRange(Padded(m.uvs, m.vertices));
				allWeights.AddRange(Padded(m.weights, m.vertices));
				count += m.vertices;
				subs += m.subMeshCount;
			}
			vertices = count;
			uvs = allUv.ToArray();
			weights = allWeights.ToArray();
			subMeshCount = mergeSubMeshes ? 1 : Math.Max(subs, 1);
		}

		static T[] Padded<T>(T[] values, int length)
		{
			T[] result = new T[length];
			Array.Copy(values, result, Math.Min(values.Length, length));
			return result;
		}

		public void RecalculateBounds()
		{
		}
	}
}
