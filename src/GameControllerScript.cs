/*
 * Runs a level scene. Start activates the level and truck chosen from GlobalVariable and
 * PlayerPrefs, and Update counts down the time, earns cash while the truck moves fast, and turns
 * the shared GlobalVariable flags into the fail, complete and pause panels. Other scripts end the
 * level by setting levelFailed or levelComp, and each panel opens only once because Update checks
 * whether it is already active. Button handlers pause, resume, respawn, reload or leave the scene,
 * and the reward-ad buttons go through Ads.ins.ShowReward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using UnityEngine.EventSystems;

public class GameControllerScript : MonoBehaviour {
    public GameObject environment;
    public static GameControllerScript ins;
    public GameObject[] Levels;
	public GameObject levelComp;
	public GameObject levelFail;
    public GameObject gamePause;
    public GameObject gameGui;
	public GameObject brakeSteer;
	public GameObject brakeAccel;
	public GameObject timePanel;
    public GameObject gameFiled_2;
    public GameObject gameRate;
    public GameObject gameOverBtns;

	float remainTime;
	public Text timeText;
    public Text bTime;
    public Text cashText;
	public Text speedText;
	public Text LevelText;
	public Image speedImage;
	public Sprite highImage; 
	public Sprite lowImage;
    public GameObject watchAdsRespawn;
    public GameObject watchAdsClearBomb;
    public GameObject bomb;
    private GameObject level;

	void Awake()
    {
        ins = this;
	}

    public bool WaitToRespawn;

    void Start () {
        watchAdsRespawn.SetActive(Ads.ins.HasAds);
        watchAdsClearBomb.SetActive(Ads.ins.HasAds);
        // currentLevel counts from 1, so level 1 uses Levels[0].
        level = Levels[GlobalVariable.currentLevel - 1];
		
		// check What the Car
		setCar(level);
		
		level.SetActive(true);
		GlobalVariable.gameCash = 0;
		remainTime = GlobalVariable.levelTime;

        bool isAccel = PlayerPrefs.GetString("controller", "steer").Equals("accel");
        brakeAccel.SetActive(isAccel);
        brakeSteer.SetActive(!isAccel);

        // A nonzero StartGameWithoutBomb starts without the bomb; IsShowBomb then resets it to 0,
        // so it lasts one level.
        IsShowBomb(PlayerPrefs.GetInt("StartGameWithoutBomb", 0) == 0);

        string sound = PlayerPrefs.GetString("Sound", "true");
        AudioListener.volume = sound.Equals("true") ? 1 : 0;
    }

    private void IsShowBomb(bool show)
    {
        bomb.SetActive(show);
        if (!show) watchAdsClearBomb.gameObject.SetActive(false);
        PlayerPrefs.SetInt("StartGameWithoutBomb", 0);
    }

    void Update () {
	
		// The timer and cash stop while the level is complete, failed, paused or waiting to
		// respawn.
		if(!GlobalVariable.levelComp && !GlobalVariable.levelFailed && !GlobalVariable.gamePause && !WaitToRespawn){
			
			if(remainTime>0){
				
				remainTime = remainTime - Time.deltaTime;
				timeText.text = "" + setTimeFormate((int)remainTime);
				bTime.text = "" + setTimeFormate((int)remainTime);
				LevelText.text = "" + GlobalVariable.currentLevel;
				
			}else{
				GlobalVariable.levelFailed = true;
			}
			
			speedText.text=""+GlobalVariable.carSpeed;
			// Above speed 15, cash grows by 10 per second; 3 seconds at speed 20 earns 30.
			if(GlobalVariable.carSpeed>15)
            {
                GlobalVariable.gameCash += Time.deltaTime * 10;
                cashText.text = "" + (int)GlobalVariable.gameCash;
            }
        }
		
		// Both panels are checked because ShowGameOverPanel swaps levelFail for gameFiled_2 after
		// 2 seconds; without the second check the fail branch would start again.
		if(GlobalVariable.levelFailed && !levelFail.activeSelf && !gameFiled_2.activeSelf){
			levelFail.SetActive(true);
			gameGui.SetActive(false);
            GlobalVariable.isHandBrake = true;
            // saveCash runs for each fail, completion and pause; it adds only the cash not saved yet.
            saveCash();

            StartCoroutine(ShowGameOverPanel());
		}

		if(GlobalVariable.levelComp && !levelComp.activeSelf){
			levelComp.SetActive(true);
			gameGui.SetActive(false);
            AudioListener.volume = 0;

			// Unlocks the next level, so finishing level 3 stores "isLevel4Open" as "yes".
			PlayerPrefs.SetString("isLevel"+(GlobalVariable.currentLevel+1)+"Open","yes");
            saveCash();

            var isRateGame = PlayerPrefs.GetString("IsRateGame", string.Empty);
            // The rating prompt keeps appearing on each completion until the player rates.
            if(isRateGame!="true")
            {
                gameRate.SetActive(true);
            }
        }
		
		if(GlobalVariable.gamePause && !gamePause.activeSelf){
			gamePause.SetActive(true);
			gameGui.SetActive(false);
            AudioListener.volume = 0;
            saveCash();
        }
		
		if(Input.GetKeyDown(KeyCode.Escape)){
            TJApp.Quit();
		}
		
		if(Input.GetKeyDown(KeyCode.Space)){
			ReSpawnCar();
		}
	}

    /// <summary>
    /// With ads available, the game-over buttons stay hidden for another 2 seconds after the swap.
    /// </summary>
    private IEnumerator ShowGameOverPanel()
    {
        yield return new WaitForSeconds(2f);
        gameFiled_2.SetActive(true);
        levelFail.SetActive(false);

        if (Ads.ins.HasAds)
        {
            gameOverBtns.SetActive(false);
            StartCoroutine(ShowBtns());
        }
    }

    private IEnumerator ShowBtns()
    {
        yield return new WaitForSeconds(2f);
        gameOverBtns.SetActive(true);
    }

    /// <summary>
    /// Whole part of gameCash already added to the stored Cash; for example, gameCash 250.7 with
    /// savedCash 100 adds 150 and sets savedCash to 250.
    /// </summary>
    private int savedCash;

    private void saveCash()
    {
        // Whole cash earned since the last save is added; the fraction waits in gameCash.
        var cash = PlayerPrefs.GetInt("Cash", 0) + (int)GlobalVariable.gameCash - savedCash;
        savedCash = (int)GlobalVariable.gameCash;
        PlayerPrefs.SetInt("Cash", cash); 
    }
	
	/// <summary>
	/// Example: 125 seconds gives seconds 5 and minute 2, shown as "02:05".
	/// </summary>
	string setTimeFormate(int time){
		int seconds = time%60;
		int minute = (time-seconds)/60;
		
		return "" + setNumariFormate(minute) + ":" + setNumariFormate(seconds);
	}
	
	string setNumariFormate(int num){
		if(num<10){  
			return "0"+ num;
		}else{
			return "" + num;
		}
	}
	
	/// <summary>
	/// Activates the child of the level's first child whose index matches TryUseOnce, if that is
	/// nonzero, and clears it after use; otherwise it activates the child matching the Truck pref.
	/// Other children are left as they are.
	/// </summary>
	void setCar(GameObject Level)
    {
		GameObject cars=Level.transform.GetChild(0).gameObject;

		int i=0;
        int tryUseOnce = PlayerPrefs.GetInt("TryUseOnce", 0);
		foreach(Transform child in cars.transform){
            if (tryUseOnce != 0)
            {
                if(i== tryUseOnce)
                {
                    child.gameObject.SetActive(true);
                    GlobalVariable.fellowCam = child.gameObject;

                    PlayerPrefs.SetInt("TryUseOnce", 0);
                    PlayerPrefs.Save();
                }
            }else if (i == PlayerPrefs.GetInt("Truck", 0))
            {
                child.gameObject.SetActive(true);
                GlobalVariable.fellowCam = child.gameObject;
            }
            i++;
        }
	}

    /// <summary>
    /// gameCash is not reset, so cash earned before the respawn is kept and savedCash prevents
    /// saving it twice.
    /// </summary>
    private void ReSpawnCar()
    {
        GlobalVariable.levelFailed = false;
        GlobalVariable.isHandBrake = false;
        if (!gameGui.activeSelf) gameGui.SetActive(true);
        if (!environment.activeSelf) environment.SetActive(true);
        gameFiled_2.SetActive(false);
        // A run that failed on time gets the level's time again.
        if (remainTime <= 0) remainTime = GlobalVariable.levelTime;

        GetComponent<AudioSource>().Play();

        GameObject cars = level.transform.GetChild(0).gameObject;
        foreach (Transform child in cars.transform)
        {
            // The respawn targets the truck setCar made active, the trial one included.
            if (child.gameObject == GlobalVariable.fellowCam)
            {
                child.GetComponent<CarController>().CarRespawn();
            }
        }
    }

    /// <summary>
    /// The respawn happens only if the reward ad reports a reward.
    /// </summary>
    public void WatchAdsRespawnCar()
    {
        Ads.ins.ShowReward(() => ReSpawnCar());
    }

    public void OnClearBombBtnClick()
    {
        GetComponent<AudioSource>().Play();

        Ads.ins.ShowReward(() =>
        {
            IsShowBomb(false);
            watchAdsClearBomb.gameObject.SetActive(false);
            Ads.ins.Event("destorybomb_ad", "观看广告关闭地雷");
        });
    }

	/// <summary>
	/// Update notices gamePause on the next frame and opens the pause panel.
	/// </summary>
	public void pauseBtnScript(){
		GetComponent<AudioSource>().Play();
		GlobalVariable.gamePause=true;
		Time.timeScale=0.0f;
	}
		
	public void resumeBtnScript(){
		GetComponent<AudioSource>().Play();
		Time.timeScale=1.0f;
		GlobalVariable.gamePause=false;
		gameGui.SetActive(true);
		gamePause.SetActive(false);
		
		// Volume is restored only when sound is on; otherwise it stays at the 0 set on pause.
		string sound=PlayerPrefs.GetString("Sound","true");
		if(sound.Equals("true")){
			AudioListener.volume=1;
		}
	}
	
	public void replayBtnScript(){
        Ads.ins.Event("game_restart", "点击重新开始游戏");
        GetComponent<AudioSource>().Play();
		Time.timeScale=1.0f;
		GlobalVariable.reset();
		remainTime = GlobalVariable.levelTime;
        // Reloads the scene at build index 3, whose Start rebuilds the level from GlobalVariable.
        SceneManager.LoadScene(3);
    }
	
	public void nextBtnScript(){
		GetComponent<AudioSource>().Play();
		Time.timeScale=1.0f;
		GlobalVariable.reset();
		remainTime = GlobalVariable.levelTime;
		// currentLevel is raised after GlobalVariable.reset, and the reloaded scene's Start uses
		// it to pick the next entry of Levels.
		GlobalVariable.currentLevel++;
		SceneManager.LoadScene(3);
	}
	
	public void homeBtnScript(){
		GetComponent<AudioSource>().Play();
		Time.timeScale=1.0f;
		
		GlobalVariable.reset();
		remainTime = GlobalVariable.levelTime;
		
		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// Pressing and releasing the brake button set RCCUIController.pressing and
	/// GlobalVariable.isBrake together.
	/// </summary>
	public void brakeDownBtnScript(){
		RCCUIController.pressing = true;
		GlobalVariable.isBrake=true;
	}

	public void brakeUpBtnScript(){
		RCCUIController.pressing = false;
		GlobalVariable.isBrake=false;
    }

    public void OnGameRateClick(bool rate)
    {
        // Rating grants 1000 cash and stores IsRateGame so the prompt is not shown again;
        // declining only hides the panel.
        if(rate)
        {
            Ads.ins.RateGame();
            PlayerPrefs.SetString("IsRateGame", "true");
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 1000);
        }
        gameRate.SetActive(false);
    }
}
