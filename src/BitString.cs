/*
 * Holds a public length paired with an integer value.
 */
using UnityEngine;

internal class BitString
{
	public int len;
	public int val;

	public BitString(){
	}
}
