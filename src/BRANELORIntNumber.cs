/*
 * Int version of the scheme, hashing the plain decimal text of seed plus value, so every change to
 * the integer alters the checked text.
 */
using System;
using UnityEngine;

public class BRANELORIntNumber{
	string lastValHash;
	int readable;
	int seed;
	
	public BRANELORIntNumber(){
		// Seed lies from -200000 to -1, since the int overload's upper bound is exclusive.
		seed = UnityEngine.Random.Range(-200000, 0);
		readable = 0;
		obfuscate();
	}
	
	void genHash()
	{
		lastValHash = (this.seed + this.Readable()).ToString().GetHashCode().ToString();
	}
	
	void obfuscate() {
		genHash();	
	}
	
	public void addDelta(int delta) {
		// With value 0 a failed check also returns 0, so this takes the rehashing branch and the
		// mismatch is cleared.
		if (this.Hidden() != this.readable) { 	// if currentvalue isn't equal to real value,
			this.readable += delta;	// Apply the new value after recalculate the real value
		} 
		else {
			int val = this.Readable() + delta;
			this.readable += delta;
			lastValHash = (this.seed + val).ToString().GetHashCode().ToString();
		}
		
	}
	
	public void setValue(int val){
		this.readable = val;
		this.obfuscate();
	}
	
	public int Readable(){
		return readable;
	}
	
	public int Hidden(){
		if (int.Parse(this.lastValHash) - (this.seed + this.Readable()).ToString().GetHashCode() == 0 )
			return this.readable;
		
		return 0;
	}
}
