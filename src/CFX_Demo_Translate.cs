/*
 * Gives the object a random starting orientation, masked per axis by rotation, then moves it each
 * frame along its local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
	
	public float speed = 30;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	private Vector3 dir;
	public bool gravity;
	
	void Start()
	{
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
		// A component-wise product, so a 0 in rotation keeps that angle at 0; the default keeps
		// only z random.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}
	
    void Update()
    {
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
