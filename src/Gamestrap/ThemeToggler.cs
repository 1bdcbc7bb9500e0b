/*
 * Steps cyclically through the themes array; because index starts at 0, the first call applies the
 * second theme.
 */
using UnityEngine;

namespace Gamestrap
{
    public class ThemeToggler : MonoBehaviour
    {
        public GamestrapTheme[] themes;
        private int index;

        public void NextTheme()
        {
            if (themes.Length == 0)
            {
                return;
            }

            // With three themes the index goes 1, 2, 0, 1, and so on.
            index = (index + 1) % themes.Length;
            themes[index].ApplyTheme();
        }
    }
}
