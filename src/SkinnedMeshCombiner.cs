/*
 * Merges all child skinned meshes into one SkinnedMeshRenderer on this object at Start. Bone
 * weights, bones and bind poses are concatenated with offsets, and textures are packed into one
 * atlas with UVs remapped. The source objects are then destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinnedMeshCombiner : MonoBehaviour
{

    void Start()
    {
        SkinnedMeshRenderer[] meshFilters = GetComponentsInChildren<SkinnedMeshRenderer>();

        List<Transform> bonesList = new List<Transform>();
        List<BoneWeight> combinedWeights = new List<BoneWeight>();
        List<CombineInstance> combiners = new List<CombineInstance>();
        List<Texture2D> textures = new List<Texture2D>();
        List<Matrix4x4> bindposes = new List<Matrix4x4>();

        int subs = 0;
        foreach (var smr in meshFilters)
        {
            subs += smr.sharedMesh.subMeshCount;
        }

        int[] vertexSteps = new int[subs];

        int boneOffset = 0;
        for (int index = 0; index < meshFilters.Length; index++)
        {
            SkinnedMeshRenderer smr = meshFilters[index];

            BoneWeight[] meshBW = smr.sharedMesh.boneWeights;
            foreach (BoneWeight bw in meshBW)
            {
                BoneWeight bWeight = bw;
                // Each source's indices point into its own bones array, so they are shifted past
                // all earlier bones. With 3 bones then 5, index 2 of the second becomes 5.
                bWeight.boneIndex0 += boneOffset;
                bWeight.boneIndex1 += boneOffset;
                bWeight.boneIndex2 += boneOffset;
                bWeight.boneIndex3 += boneOffset;
                combinedWeights.Add(bWeight);
            } 

            boneOffset += smr.bones.Length;

            Transform[] meshBones = smr.bones;

            foreach (Transform t in meshBones)
                bonesList.Add(t);

            foreach (Matrix4x4 bp in smr.sharedMesh.bindposes)
                bindposes.Add(bp * smr.transform.worldToLocalMatrix);

            if (smr.material.mainTexture != null)
                textures.Add(smr.renderer.material.mainTexture as Texture2D);
            else
                textures.Add(Texture2D.whiteTexture);

            CombineInstance instance = new CombineInstance();
            instance.mesh = smr.sharedMesh;
            vertexSteps[index] = instance.mesh.vertexCount;
            instance.transform = smr.transform.localToWorldMatrix;
            combiners.Add(instance);

            // Destroy is deferred to the end of the frame, so the shared meshes are still readable
            // during the combine below.
            Destroy(smr.gameObject);
        }

        SkinnedMeshRenderer r = transform.gameObject.AddComponent<SkinnedMeshRenderer>();
        print("here");
        r.sharedMesh = new Mesh();
        // Merging submeshes yields a single submesh, which fits the one material assigned below.
        r.sharedMesh.CombineMeshes(combiners.ToArray(), true, true);

        Texture2D texture = new Texture2D(128, 128);
        // PackTextures returns each texture's rect in 0..1 atlas space, in input order, and may
        // grow the atlas past 128.
        Rect[] rects = texture.PackTextures(textures.ToArray(), 0);
        Vector2[] originalUVs = r.sharedMesh.uv;
        Vector2[] uvMaps = new Vector2[originalUVs.Length];

        int meshIndex = 0;
        int steps = 0;
        for (int uvIndex = 0; uvIndex < uvMaps.Length; uvIndex++)
        {
            uvMaps[uvIndex].x = Mathf.Lerp(rects[meshIndex].xMin, rects[meshIndex].xMax, originalUVs[uvIndex].x);
            uvMaps[uvIndex].y = Mathf.Lerp(rects[meshIndex].yMin, rects[meshIndex].yMax, originalUVs[uvIndex].y);

            // Combined vertices follow combiner order, so the rect switches when uvIndex passes a
            // source's vertex count. With counts 4 and 6, indices 0..3 use rects[0] and indices
            // 4..9 use rects[1].
            if (uvIndex + 1 >= vertexSteps[meshIndex] + steps)
            {
                steps += vertexSteps[meshIndex];
                meshIndex++;
            }
        }

        Material newMaterial = new Material(Shader.Find("Diffuse"));
        newMaterial.mainTexture = texture;
        r.sharedMesh.uv = uvMaps;
        r.sharedMaterial = newMaterial;

        // Bones, bind poses and weights are set together so that the weight indices and the bind
        // pose count match the bone array.
        r.bones = bonesList.ToArray();
        r.sharedMesh.bindposes = bindposes.ToArray();
        r.sharedMesh.boneWeights = combinedWeights.ToArray();
        r.sharedMesh.RecalculateBounds();
    }
}
