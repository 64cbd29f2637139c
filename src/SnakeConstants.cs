/*
 * Static helpers keep persistent player data in ZPlayerPrefs: a fun-points balance, a comma-joined
 * set of unlocked level ids, three per-type girl counters, a language code, and presence-only
 * flags for first launch and ad removal. Readers that have defaults fill them in on first access,
 * so the level list and the points balance need no setup call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;
using System;

public class SnakeConstants : MonoBehaviour {
	// ZPlayerPrefs names

	public const string FUN_POINTS = "fun_points";
	public const string AVAILABLE_LEVELS = "levels";

	public const string GIRLS_M = "GIRLS_M";
	public const string GIRLS_S = "GIRLS_S";
	public const string GIRLS_C = "GIRLS_C";

	public const string LANGUAGE = "LANG";
	public const string NONE = "none";

	public const string FIRST = "FIRST";
	public const string NO_ADS = "NO_ADS";

	private const string DEFAULT_LEVEL_AVAILABLE = "Park";

	/// <summary>
	/// If the key is absent, this stores 900 first, so the first read on a fresh install returns
	/// 900.
	/// </summary>
	public static int getFunPoints() {
		if (!ZPlayerPrefs.HasKey(FUN_POINTS)) {
			updateFunPoints (900);
		}
		return ZPlayerPrefs.GetInt (FUN_POINTS);
	}

	public static void updateFunPoints(int points) {
		ZPlayerPrefs.SetInt (FUN_POINTS, points);
		Debug.Log ("updateFunPoints: " + points);
	}

	/// <summary>
	/// Read-modify-write through getFunPoints: on a fresh install addFunPoints(50) stores 950.
	/// </summary>
	public static void addFunPoints(int points) {
		updateFunPoints (getFunPoints () + points);
	}

	public static HashSet<string> levelsAvailable() {
		if (!ZPlayerPrefs.HasKey(AVAILABLE_LEVELS)) {
			addAvailableLevel (DEFAULT_LEVEL_AVAILABLE);
		}

		string rawList = ZPlayerPrefs.GetString (AVAILABLE_LEVELS);
		// The stored list ends in a trailing comma, so RemoveEmptyEntries drops the empty last
		// piece; ids must not contain commas or they split apart.
		string[] split = rawList.Split (new char[]{ ',' }, StringSplitOptions.RemoveEmptyEntries);
		return new HashSet<string> (split);
	}

	public static void addAvailableLevel(string levelId) {
		// The list is read only when the key exists, which avoids endless mutual calls with
		// levelsAvailable, since that method calls back here when the key is missing; the set also
		// drops a duplicate id.
		HashSet<string> levelsList = ZPlayerPrefs.HasKey (AVAILABLE_LEVELS) ? levelsAvailable() : new HashSet<string> ();
		levelsList.Add (levelId);
		StringBuilder sb = new StringBuilder ();
		foreach (string l in levelsList) {
			sb.Append (l + ",");
		}
		ZPlayerPrefs.SetString (AVAILABLE_LEVELS, sb.ToString ());
		Debug.Log ("addAvailableLevel: " + sb);
	}

	public static int magnetCount() {
		return ZPlayerPrefs.GetInt (GIRLS_M);
	}

	public static int summonerCount() {
		return ZPlayerPrefs.GetInt (GIRLS_S);
	}

	public static int callerCount() {
		return ZPlayerPrefs.GetInt (GIRLS_C);
	}

	public static void resetGirls() {
		ZPlayerPrefs.SetInt (GIRLS_M, 0);
		ZPlayerPrefs.SetInt (GIRLS_S, 0);
		ZPlayerPrefs.SetInt (GIRLS_C, 0);
	}

	public static void addMagnetCount() {
		ZPlayerPrefs.SetInt (GIRLS_M, ZPlayerPrefs.GetInt (GIRLS_M) + 1);
	}

	public static void addSummonerCount() {
		ZPlayerPrefs.SetInt (GIRLS_S, ZPlayerPrefs.GetInt (GIRLS_S) + 1);
	}

	public static void addCallerCount() {
		ZPlayerPrefs.SetInt (GIRLS_C, ZPlayerPrefs.GetInt (GIRLS_C) + 1);
	}

	public static void resetLevels() {
		ZPlayerPrefs.DeleteKey (AVAILABLE_LEVELS);
		addAvailableLevel (DEFAULT_LEVEL_AVAILABLE);
	}
		
	public static void setLanguage(string lang) {
		ZPlayerPrefs.SetString(LANGUAGE, lang);
	}

	public static string getLanguage() {
		if (!ZPlayerPrefs.HasKey (LANGUAGE)) {
			return NONE;
		}
		return ZPlayerPrefs.GetString (LANGUAGE);
	}

	public static bool isFirstTime() {
		// The marker is written on every call, so only the very first call ever returns true and
		// every later caller gets false.
		bool first = !ZPlayerPrefs.HasKey (FIRST);
		ZPlayerPrefs.SetString (FIRST, "DA");
		return first;
	}

	public static void unlockNoAds() {
		ZPlayerPrefs.SetString (NO_ADS, "DA");
	}

	public static bool isNoAdsUnlocked() {
		return ZPlayerPrefs.HasKey (NO_ADS);
	}

	/// <summary>
	/// Fun points and language are left untouched, and levels go back to the single default level.
	/// </summary>
	public static void reset() {
		resetGirls ();
		resetLevels ();
		ZPlayerPrefs.DeleteKey (FIRST);
		ZPlayerPrefs.DeleteKey (NO_ADS);
	}
}
