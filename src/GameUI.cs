/*
 * Runs the in-match HUD and the end-of-match buttons. Start finds the child Text and Image widgets
 * by path, and the Show/Set methods write messages, scores and nation sprites into them. End
 * buttons load a scene chosen by MatchInfo._gameMode, and some first advance the saved level when
 * the DOWN side won a level-mode match. Ad results arrive through NotificationCenter, which Awake
 * subscribes to. A successful "WinReward" watch grants gems through EndAdMovie and notifies the
 * popup passed in through SetWinPopup.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using game;
using System;

public class GameUI : SceneSingleton<GameUI>
{
	private Text _message;
	private Text _downScore;
	private Text _upScore;
	private Image _downImage;
	private Image _upImage;
	public Text _endMessage;

	public GameObject _noAdPopup;

	private bool _adMovieFlag = false;

	public bool AdMovie
	{
		get
		{
			return _adMovieFlag;
		}
		set
		{
			// The flag latches: once it is true, every later value is ignored, so it can never go
			// back to false.
			if (_adMovieFlag == true) return;

			_adMovieFlag = value;
		}
	}

	private void Awake ()
	{
        NotificationCenter notificationCenter = NotificationCenter.Instance;
        // The subscription happens only if a NotificationCenter instance exists when Awake runs.
        if(notificationCenter != null)
        {
            notificationCenter.AddObserver(On_AdsManager_Ads_WatchFinished, Message.AdsManager_Ads_WatchFinished, null);
        }
	}

	// Use this for initialization
	private void Start ()
	{
		// Each path must exist under this object, or Find returns null and the line throws.
		_message = transform.Find ("Message").gameObject.GetComponent <Text> ();
		_downScore = transform.Find ("Scores/DownScore").gameObject.GetComponent <Text> ();
		_upScore = transform.Find ("Scores/UpScore").gameObject.GetComponent <Text> ();
        _downImage = transform.Find("Scores/DownImage").gameObject.GetComponent<Image>();
        _upImage = transform.Find("Scores/UpImage").gameObject.GetComponent<Image>();
    }

	public void ShowMessage (string message)
	{
		_message.text = message;
	}

	public void HideMessage ()
	{
		// ShowMessage only changes the text, so it does not bring the label back once it is
		// hidden.
		_message.gameObject.SetActive (false);
	}

	public void SetNation (NATION downNation, NATION upNation)
	{
		// Sprite names are the enum's name plus "_DOWN" or "_UP".
		_downImage.sprite = Res.GetSprite(downNation.ToString() + "_DOWN");
		_upImage.sprite = Res.GetSprite(upNation.ToString() + "_UP");
	}

	public void SetScore (int downScore, int upScore)
	{
		_downScore.text = downScore.ToString ();
		_upScore.text = upScore.ToString ();
	}

	public void End (string message)
	{
		_endMessage.text = message;
	}

	public void BackToLobby ()
	{
		// Game modes other than LEVEL and CUSTOM load no scene.
		if (MatchInfo._gameMode == GAME_MODE.LEVEL)
		{
			SceneManager.LoadScene ("Lobby");
		}
		else if(MatchInfo._gameMode == GAME_MODE.CUSTOM)
        {
			SceneManager.LoadScene ("Custom");
        }
	}

	private void GoToNextLevelIfWin()
	{
		if(GameManager.Instance.WinSide == SIDE.DOWN && MatchInfo._gameMode == GAME_MODE.LEVEL)
		{
			GameData.SetCurrentLevel (GameData.GetCurrentLevel () + 1);
		}
	}

	public void BackToHome()
	{
		// Advancing before the load lets the next scene read the new level.
		GoToNextLevelIfWin ();

		SceneManager.LoadScene ("Home");
	}

	public void NextLevel()
	{
		AndroidTool.single.Ad2Func ();

		GoToNextLevelIfWin ();
		BackToLobby ();
	}

	public void RetryLevel()
	{
		AndroidTool.single.Ad2Func ();

		BackToLobby ();
	}

	public void GameStop()
	{
		AndroidTool.single.Ad2Func ();

		Time.timeScale = 0.0f;
	}

	public void GameContinue()
	{
		Time.timeScale = 1.0f;
	}

	public void ViewAdMovie()
	{
		// Once the reward has been granted this returns silently; otherwise only the no-ads popup
		// is shown.
		if (SceneSingleton<GameUI>.Instance.AdMovie == true)
		{
			return;
		}

        ShowNoAdsAlertPopup();
		return;
	}

    GameObject _winPopup = null;
    public void SetWinPopup(GameObject winPopup)
    {
        _winPopup = winPopup;
    }

	public void EndAdMovie()
	{
		AdMovie = true;
		GameData.AddGem(GemTable.GetLevelWinAds());

        // Needs SetWinPopup to have been called first; otherwise _winPopup is null here.
        _winPopup.GetComponent<WinPopup>().EndAdMovie();
	}

    public void ShowNoAdsAlertPopup()
    {
        Debug.LogError("No AD!!");
        if (_noAdPopup != null)
        {
            _noAdPopup.SetActive(true);
        }
    }

    private void On_AdsManager_Ads_WatchFinished(Notification notification)
    {
        // Both keys must be present with these types, or the lookup or the casts throw.
        var result = (EAdsResult)notification.userInfo["result"];
        var zoneId = (string)notification.userInfo["zoneId"];

        if (result == EAdsResult.Success)
        {
            if (zoneId.Equals("WinReward"))
            {
                SceneSingleton < GameUI >.Instance.EndAdMovie();
            }
        }
    }

    private void On_AdsManager_Ads_RequestFinished(Notification notification)
    {
        var state = (EAdsReadyState)notification.userInfo["state"];
        var zoneId = (string)notification.userInfo["zoneId"];

        // NotReady and Expired both show the no-ads popup and other states do nothing, while the
        // observer removal below runs for any zone.
        if (zoneId.Equals("WinReward"))
        {
            if (state == EAdsReadyState.NotReady)
            {
                ShowNoAdsAlertPopup();
            }
            else if(state == EAdsReadyState.Expired)
            {
                ShowNoAdsAlertPopup();
            }
        }

        SceneSingleton<NotificationCenter>.Instance.RemoveObserver(On_AdsManager_Ads_RequestFinished);
    }
}
