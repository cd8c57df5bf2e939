/*
 * Equip merges a clothing prefab onto a body mesh. It loads the prefab from "Prefabs/<name>"
 * through ResourcesUtil and collects its skinned mesh renderers by name. Their meshes are combined
 * into bodyTarget's SkinnedMeshRenderer, with each source bone mapped to the same-named transforms
 * found under this object in Start. The loaded object is then destroyed. Equipping the current
 * name again does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipController : MonoBehaviour {

	public GameObject bodyTarget;
	public string clothePrefabPath;

	private GameObject _sourceObj;
	private SkinnedMeshRenderer _smrTarget;
	private Transform[] _hips;
	private Dictionary<string, string> _typeDic;

	private string _equipName = string.Empty;

	void Start () {
		_smrTarget = bodyTarget.GetComponent<SkinnedMeshRenderer>();
		// Captured once in Start, so bones added under this object later are not matched.
		_hips = this.gameObject.GetComponentsInChildren<Transform>();

		equip(clothePrefabPath);
	}

	public void equip(string equipName){
		if(_equipName == equipName)return;

		_equipName = equipName;

		string path = "Prefabs/"+equipName;

		combineMeshes(path);
	}

	void combineMeshes(string path){
		_sourceObj = ResourcesUtil.loadPrefab(path);

		Dictionary<string, SkinnedMeshRenderer> equipDic = new Dictionary<string, SkinnedMeshRenderer>();
		SkinnedMeshRenderer[] equipSMRs = null;

		if(_sourceObj != null){

			equipSMRs = _sourceObj.GetComponentsInChildren<SkinnedMeshRenderer>();
			SkinnedMeshRenderer equipSMR = null;

			for(int i =0; i<equipSMRs.Length; i++){
				equipSMR = equipSMRs[i];
				string[] sa = equipSMR.name.Split('_');
				string key = sa[0];
				// Keyed by renderer name, so two renderers with the same name make Add throw.
				equipDic.Add(equipSMR.name, equipSMR);
			}

			List<CombineInstance> _combineInstanceList = new List<CombineInstance>();
			List<Material> _materialList = new List<Material>();
			List<Transform> _boneList = new List<Transform>();

			foreach(KeyValuePair<string, SkinnedMeshRenderer> type in equipDic){
				SkinnedMeshRenderer smr = new SkinnedMeshRenderer();
				smr = type.Value;
				
				CombineInstance combine = new CombineInstance();
				combine.mesh = smr.sharedMesh;
				_combineInstanceList.Add(combine);
				_materialList.AddRange(smr.materials);
				
				foreach (Transform bone in smr.bones)
				{
					// Every transform with a matching name is added, so duplicate names under this
					// object add extra bone entries.
					foreach (Transform hip in _hips)
					{
						if (hip.name != bone.name) continue;
						_boneList.Add(hip);
					}
				}
			}

			_smrTarget.sharedMesh = new Mesh();
			// With mergeSubMeshes false, each source mesh stays its own submesh. With useMatrices
			// false, the vertices are used without transforming them.
			_smrTarget.sharedMesh.CombineMeshes(_combineInstanceList.ToArray(), false, false);
			_smrTarget.bones = _boneList.ToArray();
			_smrTarget.materials = _materialList.ToArray();
			
			GameObject.Destroy(_sourceObj);
		}
	}
}
