using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
    /// <summary>
    /// A colour theme: ApplyTheme colours every graphic of the scene tagged with the theme's tag.
    /// </summary>
    public class GamestrapTheme : ScriptableObject
    {
        public string themeTag = "Themed";
        public Color color = Color.white;

        public void ApplyTheme()
        {
            foreach (Graphic graphic in Object.FindObjectsOfType<Graphic>())
            {
                if (graphic.gameObject.tag == themeTag)
                    graphic.color = color;
            }
        }
    }
}
