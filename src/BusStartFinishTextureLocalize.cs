/*
 * Sets this object's main texture once at Start from the language stored through
 * MountainRideMemoryHandler. The first of six language names the stored value contains picks
 * localizedTex index 0–5, so the array needs six entries in that order. An unmatched language
 * leaves the material's texture unchanged.
 */
using UnityEngine;
using System.Collections;
using Lean;

public class BusStartFinishTextureLocalize : MonoBehaviour {

	public Texture[] localizedTex;

	// Use this for initialization
	void Start () {

		// Each branch re-reads the stored language; the checks are substring matches, so order
		// decides ties.
		if(MountainRideMemoryHandler.GetLanguageSelected().Contains("English")){
			renderer.material.mainTexture=localizedTex[0];
		}else if(MountainRideMemoryHandler.GetLanguageSelected().Contains("French")){
			renderer.material.mainTexture=localizedTex[1];
		}else if(MountainRideMemoryHandler.GetLanguageSelected().Contains("Italian")){
			renderer.material.mainTexture=localizedTex[2];
		}else if(MountainRideMemoryHandler.GetLanguageSelected().Contains("German")){
			renderer.material.mainTexture=localizedTex[3];
		}else if(MountainRideMemoryHandler.GetLanguageSelected().Contains("Spanish")){
			renderer.material.mainTexture=localizedTex[4];
		}else if(MountainRideMemoryHandler.GetLanguageSelected().Contains("Portuguese")){
			renderer.material.mainTexture=localizedTex[5];
		}


	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator SetLanguageTextures(){

		yield return new WaitForSeconds(3f);
	}
}
