/*
 * Awake adds a click listener that applies the assigned theme. Because the field is read at click
 * time, a theme assigned later still takes effect, and a null theme does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
    [RequireComponent(typeof(Button))]
    public class ThemeButton : MonoBehaviour
    {
        public GamestrapTheme theme;
	
        // Use this for initialization
        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(delegate
            {
                if (theme != null)
                {
                    theme.ApplyTheme();
                }
            });
        }
    }
}
