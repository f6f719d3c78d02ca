/*
 * These are two serializable int-backed enums: seven floor indices from 0 to 6, and eight element
 * kinds for array data.
 */
using System;

[Serializable]
public enum Floors : int {
	Floor00 = 0,
	Floor01 = 1,
	Floor02 = 2,
	Floor03 = 3,
	Floor04 = 4,
	Floor05 = 5,
	Floor06 = 6,
}

[System.Serializable]
public enum ArrayType {
	Float = 0,
	Int32 = 1,
	Bool = 2,
	String = 3,
	Vector2 = 4,
	Vector3 = 5,
	Quaternion = 6,
	Color = 7,
}
