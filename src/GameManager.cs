/*
 * Keeps the game state in static fields that every instance shares. Update reacts only to Escape
 * during PLAY. EndGame moves PLAY to WAIT, ends scoring and runs a slow-motion coroutine. That
 * coroutine sets GAME_OVER and loads the game-over scene additively. SetPause stops time, shows
 * the pause UI and shows the ad banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour {
    public float slowTime;

    public enum GAMESTATE {
    	PLAY,
    	PAUSE,
    	GAME_OVER,
		WAIT,
    	RESUME
    }
    
    /// <summary>
    /// Being static, the value outlives scene loads, so Start resets it to PLAY.
    /// </summary>
    public static GAMESTATE CURRENTGAMESTATE;
    public static GAMESTATE PREVGAMESTATE;
    public ScoreManager theScoreManager;
    public GameObject PauseUI;

	private Ads ads;

	void Awake(){
		ads = FindObjectOfType<Ads> ();
	}
    
    void Start(){
    	CURRENTGAMESTATE = GAMESTATE.PLAY;
    }

	// Update is called once per frame
	void Update () {
		switch(CURRENTGAMESTATE){
			case GAMESTATE.PLAY:
				if(Input.GetKeyDown(KeyCode.Escape)){
					SetPause();
				}
			break;
			
			case GAMESTATE.PAUSE:
			break;
			
			case GAMESTATE.GAME_OVER:
			break;

			case GAMESTATE.WAIT:
			break;
			
			default:
			break;
		}
	}
	
	public void SetPlay(){
		PREVGAMESTATE = CURRENTGAMESTATE;
		CURRENTGAMESTATE = GAMESTATE.PLAY;
	}
	
	public void SetPause(){
        Time.timeScale = 0.0f;
        
		PREVGAMESTATE = CURRENTGAMESTATE;
		CURRENTGAMESTATE = GAMESTATE.PAUSE;
		PauseUI.SetActive(true);
        ads.ShowBanner();
	}
	
	public void SetResume(){
		CURRENTGAMESTATE = GAMESTATE.PLAY;
	}
	
	public void EndGame(){
		// The guard means only one end sequence runs, and calls made during WAIT are ignored.
		if (CURRENTGAMESTATE == GAMESTATE.PLAY) {
			CURRENTGAMESTATE = GAMESTATE.WAIT;
			theScoreManager.EndGame ();
			StartCoroutine (GameOverSlow());
		}
	}

	public void SetGameOver(){
		CURRENTGAMESTATE = GAMESTATE.GAME_OVER;
        theScoreManager.gameObject.SetActive(false);
	}

	IEnumerator GameOverSlow(){
        // With slowTime 4, timeScale becomes 0.25 and a 0.02 physics step becomes 0.005.
        Time.timeScale = 1f / slowTime;
        Time.fixedDeltaTime /= slowTime;
        // The wait is counted in scaled time, so 1.5/4 = 0.375 scaled seconds lasts about 1.5 real
        // seconds.
        yield return new WaitForSeconds(1.5f/slowTime);
        Time.timeScale = 1;
        // Multiplying by slowTime undoes the earlier division and restores the physics step.
        Time.fixedDeltaTime *= slowTime;
        CURRENTGAMESTATE = GAMESTATE.GAME_OVER;
		
		StartCoroutine(SyncGameOverScene());
	}

	IEnumerator SyncGameOverScene(){
		// Loading additively keeps the current scene loaded underneath the game-over scene.
		AsyncOperation syncGameoverScene = SceneManager.LoadSceneAsync("GameOverScene", LoadSceneMode.Additive);

		while(!syncGameoverScene.isDone){
			yield return null;
		}
	}

}
