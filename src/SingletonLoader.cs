/*
 * Spawns prefabs from two inspector arrays during Awake, skipping any whose name matches an active
 * scene object, then destroys its own object on its first Update.
 */
using UnityEngine;

public class SingletonLoader : MonoBehaviour
{

    public GameObject[] singletonGameObjects;
	public GameObject[] singletonsGameObjects_IOS;
	public GameObject[] singletonsGameObjects_Android;

	void Awake()
	{
        if(AppConfig.isSandBox) print("SingletonLoader");
        foreach (GameObject go in singletonGameObjects)
        {
            if(AppConfig.isSandBox) print(go.name+"find:"+GameObject.Find(go.name));

            // The lookup is by name, and it works because each spawned copy is renamed to drop
            // Unity's "(Clone)" suffix.
            if(GameObject.Find(go.name) == null)
            {
                if(AppConfig.isSandBox) print("create:"+go.name);
				print("so loader loading:" + go.name);
                (Instantiate(go) as GameObject).name = go.name;
            }
			print("so loader loading: done");
        }

		foreach (GameObject go in singletonsGameObjects_Android)
		{
			if(GameObject.Find(go.name) == null)
			{
				(Instantiate(go) as GameObject).name = go.name;
			}
		}

	}

    void Update()
    {
        Destroy(gameObject);
    }



}
