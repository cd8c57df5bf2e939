using UnityEngine;
using WellFired;
using DorroRix;

public class BD_SequencerActivator : MonoBehaviour {

	[SerializeField]
	USSequencer sequenceToPlay;
	
	/*
	 * called by user touch to feed propps
	 */ 
	public void doPlay(){
		if(sequenceToPlay != null){
			// Stopping first restarts the sequence from the beginning when it is already playing.
			sequenceToPlay.Stop();
			sequenceToPlay.Play();

		}
	}
}
