using UnityEngine;


using UnityEngine.Advertisements;


/**
Обеспечивает вывод рекламы с помощью Unity Advertisements. Предназначен для вывода рекламы после проигрыша.
**/
public class AdvShower : MonoBehaviour
{
    /**
     * Игровой уровень, который заморозится пока игрок досматривает рекламу.
     **/
    [SerializeField]
    public GameObject level;



    public AudioSource music;


    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Does nothing when the "rewardedVideo" placement is not ready, and the level stays active.
    /// </summary>
    public void showRewardedForRespawn()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

            // Замораживаем уровень, пока показывается реклама.
            level.SetActive(false);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        MoveSnake level_s = level.GetComponentInChildren<MoveSnake>(true);

        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                respawn();
                break;
            // Skipped and failed ads give no reward, so the snake dies for good.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");

                level_s.finalDie();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");

                level_s.finalDie();
                break;
        }

        // Every result unfreezes the level once the snake has been handled.
        level.SetActive(true);
    }

    /// <summary>
    /// Reward for a full view: passes 5 to beShorter, then reactivates the level and restarts the
    /// music.
    /// </summary>
    public void respawn()
    {
        MoveSnake level_s = level.GetComponentInChildren<MoveSnake>(true);

        // Выдаём вознаграждение и продолжаем игру

        level_s.beShorter(5);
        level.SetActive(true);
        music.Play();
    }
}
