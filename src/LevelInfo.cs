/*
 * Serializable level record whose SetupData copies another record's animation type.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo  {
	public int animationType ;
	public void SetupData(LevelInfo lev)
	{
		animationType = lev.animationType;
	}
}
