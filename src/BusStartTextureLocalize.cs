using UnityEngine;
using Lean;

/// <summary>
/// Only holds the startTexture array; its Start and Update have no body.
/// </summary>
public class BusStartTextureLocalize : MonoBehaviour {

	public Texture[] startTexture;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
