/*
 * Loads assets from Resources through a cache keyed by path, then instantiates and parents
 * prefabs. Every loadPrefab overload forwards to the five-argument version, which defaults
 * position to zero, scale to one and retain to false.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourcesUtil
{
    /// <summary>
    /// Created lazily on the first load and never cleared, so loaded assets stay referenced for the
    /// life of the app.
    /// </summary>
    private static Dictionary<string, Object> ResourcesList = null;

    public static AudioClip loadAudioClip(string path)
    {
        AudioClip sound = load(path) as AudioClip;

        return sound;
    }

    public static GameObject loadPrefab(string path)
    {
        return loadPrefab(path, null, Vector3.zero, Vector3.one, false);
    }
    public static GameObject loadPrefab(string path, GameObject parent)
    {
        return loadPrefab(path, parent, Vector3.zero, Vector3.one, false);
    }
        public static GameObject loadPrefab(string path, GameObject parent, Vector3 localPos)
    {
        return loadPrefab(path, parent, localPos, Vector3.one, false);
    }

    public static GameObject loadPrefab(string path, GameObject parent, bool isRetain)
    {
        return loadPrefab(path, parent, Vector3.zero, Vector3.one, isRetain);
    }

    public static GameObject loadPrefab(string path, GameObject parent, Vector3 localPos, Vector3 localScale, bool isRetain)
    {
        GameObject retGameObject = Object.Instantiate(load(path)) as GameObject;
        // The prefab's own local position and rotation are read before parenting, because
        // assigning Transform.parent keeps the world pose and changes the local values.
        Vector3 localPos2 = retGameObject.transform.localPosition;
        Quaternion localRotation2 = retGameObject.transform.localRotation;

        if(retGameObject != null && parent != null)
        {
            Transform resTransform = retGameObject.transform;
            resTransform.parent = parent.transform;

            // When retaining, the saved local pose is restored under the new parent and scale is
            // left as parenting made it. Otherwise the given position and scale are applied and
            // rotation is not touched.
            if(true == isRetain)
            {
                retGameObject.transform.localPosition = localPos2;
                retGameObject.transform.localRotation = localRotation2;
            }
            else
            {
                resTransform.localPosition = localPos;
                resTransform.localScale = localScale;
            }
            // Only this root object takes the parent's layer; its children keep their own.
            retGameObject.layer = parent.layer;
        }

        return retGameObject;
    }

    private static UnityEngine.Object load(string path)
    {
        UnityEngine.Object retObj = null;

        if (null == ResourcesList)
        {
            ResourcesList = new Dictionary<string, UnityEngine.Object>();
        }

        if (ResourcesList.ContainsKey(path))
        {
            retObj = ResourcesList[path];
        }
        else
        {
            // The result is cached even when Resources.Load returns null, so a missing path is
            // never looked up again.
            retObj = Resources.Load(path);
            ResourcesList.Add(path, retObj);
        }

        return retObj;
    }
}
