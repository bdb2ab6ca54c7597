/// <summary>
/// Build target group.
/// </summary>
public enum BuildTargetGroupDaldeRio {
	/// <summary>
	/// Values are explicit and skip 8, 10 and 13, so they are not contiguous.
	/// </summary>
	Unknown = 0,
	Standalone = 1,
	WebPlayer = 2,
	Wii = 3,
	iPhone = 4,
	PS3 = 5,
	XBOX360 = 6,
	Android = 7,
	GLESEmu = 9,
	NaCl = 11,
	FlashPlayer = 12,
	Metro = 14,
	WP8 = 15,
	BB10 = 16,
	Tizen = 17
};
