/*
 * Cycles the camera through three preset views and shows the text and image at the matching index.
 * AD counts one step toward the interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraToggle : MonoBehaviour {

	public GameObject[] _texts;
	public GameObject[] _images;
	int _curIdx;

	MyCamera _myCamera;

	//x, y, rotation_y, rotation_x, zoomOut
	float[,] _presets = {
		{14, 0, -90, 20, -30},
		{0, -10, 0, 20, -30},
		{0, 0, 0, 90, -30}
	};

	void Start() {
		_curIdx = 0;
		Enable (_texts, _curIdx);
		Enable (_images, _curIdx);

		_myCamera = GameObject.Find ("MyCamera").GetComponent<MyCamera> ();
	}

	public void Toggle () {
		// Wraps by _texts.Length, e.g. from index 2 with three texts back to 0; _presets needs a
		// row for every index reached.
		_curIdx = (_curIdx + 1) % _texts.Length;
		Enable (_texts, _curIdx);
		Enable (_images, _curIdx);

		_myCamera.Set (_presets[_curIdx,0], _presets[_curIdx,1], _presets[_curIdx,2], _presets[_curIdx,3], _presets[_curIdx,4]);
	}

	public void AD()
	{
		AndroidTool.single.CountAddOne();
	}

	void Enable (GameObject[] arr, int idx) {
		for(int i=0; i<arr.Length; i++) {
			arr[i].SetActive (i == idx);
		}
	}
}
