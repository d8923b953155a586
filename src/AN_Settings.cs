/*
 * Declares shared enums for flags, camera capture size, in-app product kinds and license check
 * results, each with explicit integer values.
 */
using UnityEngine;

public enum AN_Bool {
	/// <summary>
	/// Yes is 0, so a default AN_Bool value reads as Yes.
	/// </summary>
	Yes = 0,
	No  = 1
};

public enum AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto = 1
}

public enum AN_InAppType {
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}

public enum AN_LicenseRequestResult {
	RESULT_LICENSED = 0x0000,
	RESULT_RETRY = 0x0001,
	RESULT_NOT_LICENSED = 0x0002,
	ERROR_CHECK_IN_PROGRESS = 0x0003,
	ERROR_INVALID_PACKAGE_NAME = 0x0004,
	ERROR_INVALID_PUBLIC_KEY = 0x0005,
	ERROR_MISSING_PERMISSION = 0x0006,
	ERROR_NON_MATCHING_UID = 0x0007,
	ERROR_NOT_MARKET_MANAGED = 0x0008,
	ERROR_UNKNOWN = 0x0009
}
