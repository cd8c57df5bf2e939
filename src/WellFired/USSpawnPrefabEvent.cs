namespace WellFired
{
	[USequencerEvent("Spawn/Spawn Prefab")]
	[USequencerFriendlyName("Spawn Prefab")]
	[USequencerEventHideDuration]
	public class USSpawnPrefabEvent : USEventBase
	{
		public UnityEngine.GameObject spawnPrefab;
		public UnityEngine.Transform  spawnTransform;
		
		public override void FireEvent()
		{
			// Without a prefab this only logs and returns, so the sequence keeps playing.
			if(!spawnPrefab)
			{
				UnityEngine.Debug.Log("Attempting to spawn a prefab, but you haven't given a prefab to the event from USSpawnPrefabEvent::FireEvent");
				return;
			}
			
			// With no spawn transform the prefab appears at the world origin with no rotation.
			if(spawnTransform)
				UnityEngine.Object.Instantiate(spawnPrefab, spawnTransform.position, spawnTransform.rotation);
			else
				UnityEngine.Object.Instantiate(spawnPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		}
		
		public override void ProcessEvent(float deltaTime)
		{
			// Nothing needs to be done here as the event is a one-shot, it does not continuously run.
		}
	}
}
