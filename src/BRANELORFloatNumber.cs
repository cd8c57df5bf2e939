/*
 * Same scheme for a float: Hidden() returns the value only while the hash of the seeded
 * one-decimal text matches, else 0.
 */
using System;
using UnityEngine;

public class BRANELORFloatNumber{
	float seed;
	float readable;
	string lastValHash;

	public BRANELORFloatNumber(){
		seed = UnityEngine.Random.Range(-10000f, 0f);
		readable = 0;
		obfuscate();
	}
	
	void genHash()
	{
		lastValHash = (this.seed + this.Readable).ToString("0.#").GetHashCode().ToString();
	}
	
	void obfuscate() {
		genHash();	
	}
	
	public void addDelta(float delta) {
		// Once the hash no longer matches, the value still moves but the hash stays stale, so
		// Hidden() keeps returning 0 until setValue rehashes.
		if (this.Hidden() != this.readable) { 	// if currentvalue isn't equal to real value,
			this.readable += delta;	// Apply the new value after recalculate the real value
		} 
		else {
			float val = this.Readable + delta;
			this.readable += delta;
			lastValHash = (this.seed + val).ToString("0.#").GetHashCode().ToString();
		}
		
	}

	public float Readable{
		get { return readable; }
	}

	public void setValue(float val){
		this.readable = val;
		this.obfuscate();
	}

	
	public float Hidden(){
		if (float.Parse(this.lastValHash) - (this.seed + this.Readable).ToString("0.#").GetHashCode() == 0 )
			return this.Readable;
		
		return 0;
	}
}
