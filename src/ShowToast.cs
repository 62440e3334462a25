using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message in toastText and clears it two seconds later.
/// </summary>
public class ShowToast : MonoBehaviour {

	public Text toastText;

	public void showToastOnUiThread(string message){
		toastText.text = message;
		Invoke("HideToast", 2f);
	}

	void HideToast(){
		toastText.text = string.Empty;
	}
}
