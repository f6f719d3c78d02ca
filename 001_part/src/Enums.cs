using System;

/// <summary>
/// The level's sectors; Init opens Sector00 and draws two more by name.
/// </summary>
[Serializable]
public enum Sectors : int {
	Sector00 = 0,
	Sector01 = 1,
	Sector02 = 2,
	Sector03 = 3,
	Sector04 = 4,
	Sector05 = 5,
}

/// <summary>
/// Inventory items; the value is the index into GlobalManager.itemNames and itemIsEquipped.
/// GlobalManager saves the first ten names, Empty included.
/// </summary>
[Serializable]
public enum itemEnum : int {
	Empty = 0,
	Watch = 1,
	Gloves = 2,
	Scanner = 3,
	Detector = 4,
	Helmet = 5,
	Boots = 6,
	Charm = 7,
	Blindfold = 8,
	Badge = 9,
}

/// <summary>
/// Quality settings; the value is passed to QualitySettings.SetQualityLevel.
/// </summary>
[Serializable]
public enum qualityLevels : int {
	low = 0,
	middle = 1,
	high = 2,
}

/// <summary>
/// Social buttons; ClickSocialButton records a click per type.
/// </summary>
[Serializable]
public enum socialType : int {
	facebook = 0,
	twitter = 1,
	gamecenter = 2,
}
