using UnityEngine;
using UnityEngine.UI;
using Lean;

/// <summary>
/// LanguageSelectionScreen class. Which will will have a selection of languages and remember me checkbox, which will switch off
/// the language selection screen if the rememberMe is on.
/// 
/// This is the input scene of the mountain ride game and it will load the main scene on successfully completion of this scene.
/// </summary>
public class LanguageSelectionScreen : MonoBehaviour {
	
	/// <summary>
	/// Static, so the value is kept after NextScene loads Splash.
	/// </summary>
	public static string languageSelected;

	public Toggle rememberMeToggle;

	/// <summary>
	/// After loading this scene, we will check if the rememberMe is enabled or not and will configure the RememberMe checkbox accordingly, if rememberMe is on, we 
	/// will set the language to the previous selected one, else we will set to English
	/// </summary>
	void Start () {
		// Only the exact string "YES" counts. Anything else, including an unset value, resets to
		// English and overwrites the stored language.
		if(MountainRideMemoryHandler.GetRememberMe() == "YES"){
			rememberMeToggle.isOn = true;	
			LeanLocalization.Instance.SetLanguage(MountainRideMemoryHandler.GetLanguageSelected());
			languageSelected = MountainRideMemoryHandler.GetLanguageSelected();
		}else{
			rememberMeToggle.isOn = false;
			LeanLocalization.Instance.SetLanguage("English");
			languageSelected = "English";
			MountainRideMemoryHandler.SetLanguageSelected("English");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// This method sets the RememberMe key and if it is selected, we will set the language as well, because we don't listen to the language selected event
	/// when rememberMe is on
	/// </summary>
	public void RememberMeToggle(){
		if(rememberMeToggle.isOn){
			MountainRideMemoryHandler.SetRememberMe("YES");
			MountainRideMemoryHandler.SetLanguageSelected(languageSelected);
		}else if(!rememberMeToggle.isOn){
			MountainRideMemoryHandler.SetRememberMe("NO");
		}
	}
	
	/// <summary>
	/// This method sets the language as English, by sending the call to leanlocalization unity asset and also sets to persistant memory in mega device
	/// </summary>
	public void EnglishClicked(){
		// Each click stores the choice even with remember me off; Start reads it back only when
		// the flag is "YES".
		LeanLocalization.Instance.SetLanguage("English");
		languageSelected = "English";
		MountainRideMemoryHandler.SetLanguageSelected(languageSelected);
	}
	
	/// <summary>
	/// This method sets the language as French, by sending the call to leanlocalization unity asset and also sets to persistant memory in mega device
	/// </summary>
	public void FrenchClicked(){
		LeanLocalization.Instance.SetLanguage("French");
		languageSelected = "French";
		MountainRideMemoryHandler.SetLanguageSelected(languageSelected);
	}

	/// <summary>
	/// This method sets the language as Italian, by sending the call to leanlocalization unity asset and also sets to persistant memory in mega device
	/// </summary>
	public void ItalianClicked(){
		LeanLocalization.Instance.SetLanguage("Italian");
		languageSelected = "Italian";
		MountainRideMemoryHandler.SetLanguageSelected(languageSelected);
	}
	
	/// <summary>
	/// This method sets the language as German, by sending the call to leanlocalization unity asset and also sets to persistant memory in mega device
	/// </summary>
	public void GermanClicked(){
		LeanLocalization.Instance.SetLanguage("German");
		languageSelected = "German";
		MountainRideMemoryHandler.SetLanguageSelected(languageSelected);
	}

	/// <summary>
	/// This method sets the language as Spanish, by sending the call to leanlocalization unity asset and also sets to persistant memory in mega device
	/// </summary>
	public void SpanishClicked(){
		LeanLocalization.Instance.SetLanguage("Spanish");
		languageSelected = "Spanish";
		MountainRideMemoryHandler.SetLanguageSelected(languageSelected);
	}
	
	/// <summary>
	/// This method sets the language as Portuguese, by sending the call to leanlocalization unity asset and also sets to persistant memory in mega device
	/// </summary>
	public void PortugeseClicked(){
		LeanLocalization.Instance.SetLanguage("Portuguese");
		languageSelected = "Portuguese";
		MountainRideMemoryHandler.SetLanguageSelected(languageSelected);
	}

	/// <summary>
	/// This method loads the scene Splash which is the next scene
	/// </summary>
	public void NextScene(){
		// Loading by name requires a scene called Splash in the build.
		Application.LoadLevel("Splash");
	}
}
