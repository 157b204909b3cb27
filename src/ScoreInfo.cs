/*
 * Pairs a user name with a long score value.
 */
using UnityEngine;

class ScoreInfo {
	public string userName;
	public long userScore;
	
	public ScoreInfo(string nameToSet, long scoreToSet) {
		userName = nameToSet;
		userScore = scoreToSet;
	}
}
