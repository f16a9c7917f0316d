/*
 * Spins the object every frame about the axis (x, y, z) at Speed degrees per second.
 */
using UnityEngine;

public class MoonRotation : MonoBehaviour {

	public float Speed;
	public float x;
	public float y;
	public float z;
	private GameObject moon;

	void Awake () {
		
	}

	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		transform.Rotate (new Vector3(x,y,z),Time.deltaTime * Speed);
	}
}
