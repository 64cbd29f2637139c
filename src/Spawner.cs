/*
 * Drops collectible loot onto free PartyFloor cells on a self-rescheduling timer and releases
 * special friend loot over time. restart builds a shuffled list of friend types from the saved
 * counts. FriendsComing then moves them one by one into a queue on a quadratic schedule, and
 * spawnRandomLoot takes from that queue before falling back to common loot. The three visited
 * counters record how many of each special type were actually placed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Spawner : MonoBehaviour {

	private State snakeState;
	public GameObject effectPrefab;
	public GameObject commonLootPrefab, magnetLootPrefab, summonerLootPrefab, callerLootPrefab;
	private const float CREATION_DELAY = 4f, MAX_DANCERS = 8f;
	private int allFriendsCount;
	private LinkedList<string> friendsWillCome;
	private Queue<string> friendsQueue;
	private float timeSpent;
	public int magnetVisitedCount, summonerVisitedCount, callerVisitedCount;
	private const string COMMON = "common", MAGNET = "magnet", SUMMONER = "summoner", CALLER = "caller";

	private PartyFloor partyFloor;

	// Use this for initialization
	void Start () {
		partyFloor = GameObject.Find ("PartyFloor").GetComponent<PartyFloor>();
		snakeState = GameObject.Find ("Snake").GetComponent<State> ();
		friendsQueue = new Queue<string>();
		friendsWillCome = new LinkedList<string>();
		// The short delay lets State.Start fill playerProgress before restart reads the counts.
		Invoke ("restart", 0.1f);
		Invoke ("SpawnLootPeriodically", 1.5f);
		Invoke ("FriendsComing", 5);
	}

	public void restart() {
		friendsQueue.Clear();
		friendsWillCome.Clear ();
		for (int i = 0; i < snakeState.playerProgress.magnetCount; i++) {
			friendsWillCome.AddLast (MAGNET);
		}
		for (int i = 0; i < snakeState.playerProgress.summonerCount; i++) {
			friendsWillCome.AddLast (SUMMONER);
		}
		for (int i = 0; i < snakeState.playerProgress.callerCount; i++) {
			friendsWillCome.AddLast (CALLER);
		}
		allFriendsCount = snakeState.playerProgress.magnetCount + snakeState.playerProgress.summonerCount + snakeState.playerProgress.callerCount;
		Shuffle (friendsWillCome);
		timeSpent=0f;
		magnetVisitedCount = 0;
		summonerVisitedCount = 0;
		callerVisitedCount = 0;
	}

	public void spawnRandomLoot () {
		string lootType = COMMON;
		if (friendsQueue.Count > 0) {
			lootType = friendsQueue.Dequeue();
		}
		SpawnLootOfType (lootType);
	}

	private void SpawnLootPeriodically() {
		if (partyFloor.getLootList ().Count < MAX_DANCERS) {
			spawnRandomLoot();
		}

		// The delay grows with the loot on the floor, e.g. 4 × 8 / 11 ≈ 2.9 s with eight pieces,
		// while an empty floor gives a zero delay.
		Invoke ("SpawnLootPeriodically", CREATION_DELAY * partyFloor.getLootList().Count / 11);
	}
	
	private void FriendsComing () {
		if (friendsWillCome.Count == 0) {
			return;
		}
		friendsQueue.Enqueue(friendsWillCome.First.Value);
		friendsWillCome.RemoveFirst ();
		
		// calculate next friend every of type period:
		int currentType = allFriendsCount - friendsWillCome.Count;
		float nextDelay = currentType*currentType*242  / (allFriendsCount * allFriendsCount) - timeSpent;
		Invoke ("FriendsComing", nextDelay);
		timeSpent += nextDelay;
	}

	private void SpawnLootOfType (string type) {
		int x, y;
		FloorCell cell;
		int attemptsCount = 0;
		do {
			// The loop gives up after 21 random cells; the loot type, possibly a friend already
			// dequeued, is then dropped and no counter rises.
			if (attemptsCount++ > 20) {
				return;
			}
			x = UnityEngine.Random.Range (0, partyFloor.getWidth());
			y = UnityEngine.Random.Range (0, partyFloor.getHeight());
			cell = partyFloor.getCell (x, y);
		} while (cell.loot != null || cell.lastElementWasThere != null || cell.wall);

		GameObject prefab = commonLootPrefab;
		switch (type) {
		case COMMON:
			prefab = commonLootPrefab;
			break;
		case MAGNET:
			prefab = magnetLootPrefab;
			magnetVisitedCount++;
			break;
		case SUMMONER:
			prefab = summonerLootPrefab;
			summonerVisitedCount++;
			break;
		case CALLER:
			prefab = callerLootPrefab;
			callerVisitedCount++;
			break;
		}
		GameObject loot = Instantiate(prefab, cell.transform.position, prefab.transform.rotation);
		Instantiate(effectPrefab, loot.transform.position, effectPrefab.transform.rotation);
		loot.GetComponent<SnakeElement>().enabled = false;
		partyFloor.spawnLoot (loot, x, y);
	}

	/// <summary>
	/// Walks the list once, swapping each node's value with the first or the last element on a coin
	/// flip.
	/// </summary>
	public static void Shuffle (LinkedList<string> list) {
		System.Random rng = new System.Random ();
		for (LinkedListNode<string> node = list.First; node != null; node = node.Next) {
			string value = node.Value;
			if(rng.Next(0, 2) == 1) {
				node.Value = list.Last.Value;
				list.Last.Value = value;
			} else {
				node.Value = list.First.Value;
				list.First.Value = value;
			}
		}
	}
}
