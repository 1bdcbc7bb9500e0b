/*
 * Shakes the camera along local x with a sine wave whose amplitude halves after each full cycle.
 * Shake, ShakeSmall and ShakeTiny only set the start time, the cycle count and the starting
 * amplitude. FixedUpdate does the motion and holds x and y at 0 once no cycles remain. Calling any
 * of them during a shake restarts it with the new settings.
 */
using UnityEngine;

public class CameraShake : SceneSingleton<CameraShake> 
{

    const float _startingShakeDistance = 0.8f;
    const float _decreasePercentage = 0.5f;
    const float _shakeSpeed = 50f;
    const int _numberOfShakes = 10;

    const float _startingShakeDistanceSmall = 0.6f;
    const int _numberOfShakesSmall = 6;

    const float _startingShakeDistanceTiny = 0.1f;
    const int _numberOfShakesTiny = 2;
    
    Transform      _transform;
    private Vector3 _temp = new Vector3();
    
    float _hitTime;
    int _shake;
    float _shakeDistance;

    // Use this for initialization
	void Start () 
    {
        _transform = transform;
	}
	
    void FixedUpdate()
    {
        if (_shake > 0)
        {
            // Phase in radians; at _shakeSpeed 50, one 2π cycle takes about 0.126 s.
            float offset = (Time.fixedTime - _hitTime) * _shakeSpeed;
			_temp.Set(Mathf.Sin(offset) * _shakeDistance, 0, _transform.localPosition.z);
			transform.localPosition = _temp;
            if (offset > Mathf.PI * 2.0f)
            {
                _hitTime = Time.fixedTime;
                // For Shake the amplitude runs 0.8, 0.4, 0.2 and so on over 10 cycles.
                _shakeDistance *= _decreasePercentage;
                _shake--;
            }
        }
        else
        {
			_temp.Set(0, 0, _transform.localPosition.z);
			transform.localPosition = _temp;
        }
    }

    public void Shake()
    {
        _hitTime = Time.fixedTime;
        _shake = _numberOfShakes;
        _shakeDistance = _startingShakeDistance;
    }

    public void ShakeSmall()
    {
        _hitTime = Time.fixedTime;
        _shake = _numberOfShakesSmall;
        _shakeDistance = _startingShakeDistanceSmall;
    }

    public void ShakeTiny()
    {
        _hitTime = Time.fixedTime;
        _shake = _numberOfShakesTiny;
        _shakeDistance = _startingShakeDistanceTiny;
    }
}
