/*
 * A level selector in the lobby, for levels 1 to 40. Start shows the lock when the current level
 * is above the last unlocked one, and disables the arrow at either end. Arrow clicks change the
 * saved current level and reload Lobby so that Start runs again. UnLockLevel hands SuccedUnLock to
 * AndroidTool as the callback for the unlock ad event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelControl : MonoBehaviour
{
    int currentLevel;

    private Image _lock;
    private Button _left;
    private Button _right;

	void Awake ()
	{
        _lock = transform.Find("Lock").GetComponent<Image>();
        _left = transform.Find("LevelLeft").GetComponent<Button>();
        _right = transform.Find("LevelRight").GetComponent<Button>();
    }

    // Use this for initialization
    void Start ()
    {
        int current = GameData.GetCurrentLevel();
        int last = GameData.GetLastLevel();
        _lock.enabled = current > last;

        // Only the button at the matching end is disabled here; for level 1 the right button keeps
        // its existing state.
        if (current == 1)
        {
            _left.interactable = false;
        }
        else if (current == 40)
        {
            _right.interactable = false;
        }
        else
        {
            _left.interactable = true;
            _right.interactable = true;
        }
    }

    public void OnClicked (bool left)
    {
        int current = GameData.GetCurrentLevel();
        if (left)
        {
            // The level is kept within 1 to 40, and the scene reloads even when nothing changes.
            if (current > 1)
            {
                GameData.SetCurrentLevel(GameData.GetCurrentLevel() - 1);
            }
        } else
        {
            if (current < 40)
            {
                Debug.Log(current);
				GameData.SetCurrentLevel(GameData.GetCurrentLevel() + 1);
            }
        }
		SceneManager.LoadScene ("Lobby");
    }

    public void UnLockLevel()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.UnLockLevel, SuccedUnLock);
    }

    void SuccedUnLock()
    {
        Debug.Log("解锁关卡");
        // This unlocks everything up to the current level: with last 5 and current 8, last becomes
        // 8, so 6 and 7 open too.
        GameData.SetLastLevel(GameData.GetCurrentLevel());
        SceneSingleton<LobbyUI>.Instance.SetLockUI();
    }

}
