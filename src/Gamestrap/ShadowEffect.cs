/*
 * Exposes Unity UI's built-in Shadow under a Gamestrap menu path, adding nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
    [AddComponentMenu("UI/Gamestrap UI/Shadow")]
    public class ShadowEffect : Shadow
    {
    }
}
