using UnityEngine;


using UnityEngine.UI;

/**
 * Используется для обновления данных о друзьях в окне призрака. Обоновление вероятно не используется. 
 * **/
public class FriendsPanelUpdater : MonoBehaviour {

    public State snakeState;
    public Spawner spawner;


    public Text magnetFriendsMax;
    public Text magnetFriendsCur;
    
    public Text callerFriendsMax;
    public Text callerFriendsCur;

    public Text summonerFriendsMax;
    public Text summonerFriendsCur;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
        // Runs every frame, and snakeState and spawner must be assigned. Current is the total
        // minus those visited. For example, 5 magnets with 2 visited shows 3 /5.
        magnetFriendsCur.text = (snakeState.playerProgress.magnetCount - spawner.magnetVisitedCount).ToString();
        magnetFriendsMax.text = "/" + snakeState.playerProgress.magnetCount;

        callerFriendsCur.text = (snakeState.playerProgress.callerCount - spawner.callerVisitedCount).ToString();
        callerFriendsMax.text = "/" + snakeState.playerProgress.callerCount;


        summonerFriendsCur.text = (snakeState.playerProgress.summonerCount - spawner.summonerVisitedCount).ToString();
        summonerFriendsMax.text = "/" + snakeState.playerProgress.summonerCount;

	}
}
