/*
 * Defines a serializable enum with two values, Casual and Hardcore.
 */
using UnityEngine;

[System.Serializable]
public enum Difficulty {
	Casual,
	Hardcore
}
