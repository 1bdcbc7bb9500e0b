/*
 * Keeps one background-music object across scenes. A copy that finds another "BGM"-tagged object
 * destroys itself. On each scene load the music stops in the "Game" scene and restarts elsewhere
 * if it is not already playing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class BGM : MonoBehaviour {
    private AudioSource _audio;
    
    void Awake () {
        _audio = GetComponent<AudioSource>();
        
        GameObject[] BGMs = GameObject.FindGameObjectsWithTag("BGM");

        if (BGMs.Length > 1) {
            Destroy(gameObject);
            return;
        }

        // DontDestroyOnLoad 처리된 오브젝트는 삭제되지 않고 다음 씬으로 넘어갑니다.
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoad;
    }

    void OnSceneLoad(Scene scene, LoadSceneMode mode) {
        if (scene.name == "Game") {
            _audio.Stop();
            return;
        } 
        if (!_audio.isPlaying) {
            _audio.Play();
            return;
        }   
    }
}
