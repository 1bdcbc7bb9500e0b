/*
 * On Start, shows the stored gem count as text, then initializes purchasing through Purchaser.
 */
using UnityEngine;
using UnityEngine.UI;

public class Init : MonoBehaviour
{
    public Text AmountGem;

	// Use this for initialization
	void Start ()
    {
        AmountGem.text = GameData.GetGemStr();

        Purchaser.Instance.InitializePurchasing();
    }
}
