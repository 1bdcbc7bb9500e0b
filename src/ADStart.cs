using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button handlers that forward UI clicks to the Android activity through AndroidTool.
/// </summary>
public class ADStart : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void QuitBtn()
	{
		AndroidTool.single.QuitGame();
	}

	public void KeFuBtn()
	{
		AndroidTool.single.KeFu();
	}

	public void MoreBtn()
	{
		AndroidTool.single.MoreGame();
	}

	public void YinSiBtn()
	{
		AndroidTool.single.Hide();
	}
}
