/*
 * Declares an enum with exactly two members: op and commander.
 */
using UnityEngine;

public enum DIALOG_FROM{
	op,
	commander
}
