/*
 * Adds a click listener in Start that asks GSAppExampleControl.Instance to load the scene picked
 * in the sceneName field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
    [RequireComponent(typeof(Button))]
    public class SceneTransitionsButton : MonoBehaviour
    {
        public ESceneNames sceneName;
	
        // Use this for initialization
        void Start()
        {
            GetComponent<Button>().onClick.AddListener(ButtonClick);
        }

        void ButtonClick()
        {
            GSAppExampleControl.Instance.LoadScene(sceneName);
        }
    }
}
