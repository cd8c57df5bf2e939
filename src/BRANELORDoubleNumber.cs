/*
 * Keeps a double beside a hash of its seeded one-decimal text; Hidden() returns the value while
 * the hash matches and 0 otherwise, and setValue and addDelta refresh the hash.
 */
using System;
using UnityEngine;


public class BRANELORDoubleNumber{
	string lastValHash;
	double readable;
	double seed;
	
	public BRANELORDoubleNumber(){
		// Int overload of Range, so the seed is a whole number from -999 to -1.
		seed = UnityEngine.Random.Range(-999, 0);
		readable = 0;
		obfuscate();
	}

	public void addDelta(double delta) {
		if (this.Hidden() != this.readable) { 	// if currentvalue isn't equal to real value,
			this.readable += delta;	// Apply the new value after recalculate the real value
		} 
		else {
			double val = this.Readable() + delta;
			this.readable += delta;
			lastValHash = (this.seed + val).ToString("0.#").GetHashCode().ToString();
		}
		
	}

	void genHash()
	{
		lastValHash = (this.seed + this.Readable()).ToString("0.#").GetHashCode().ToString();
	}
	
	void obfuscate() {
		genHash();	
	}
	
	public double Readable(){
		return readable;
	}
	
	public void setValue(double val){
		this.readable = val;
		this.obfuscate();
	}
	
	public double Hidden(){
		// Values that round to the same one-decimal text, such as 2.01 and 2.04 with seed -500,
		// share a hash and pass.
		if (double.Parse(this.lastValHash) - (this.seed + this.Readable()).ToString("0.#").GetHashCode() == 0 )
			return this.Readable();
		
		return 0;
	}
}
