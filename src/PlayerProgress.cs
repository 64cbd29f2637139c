/*
 * Serializable record of helper counts, score and per-level unlock flags.
 */
using System;

[Serializable]
public class PlayerProgress {
	public int magnetCount;
	public int callerCount;
	public int summonerCount;
	public int score;
	public bool[] unlockedIds;
}
