/*
 * Shared enums naming game accounts and ad banner sizes.
 */
using UnityEngine;

using Firebase.Analytics;

public enum GameAccount
{
	OXO,
	DEVBATCH,
	OXO3D,
	HAPPYBG,
	GOD,
	NORBEVIO,
	IXNODOR,
	CYTAREN
};

public enum BannerType
{
	BANNER,
	MEDIUM_RECTANGLE,
	IAB_BANNER,
	LEADERBOARD,
	SMART_BANNER
};
