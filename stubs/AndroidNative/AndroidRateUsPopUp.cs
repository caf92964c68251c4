// Stand-in for the phone's native dialogs: the rate-us pop-up and a message box, both printed.
using System.Collections;
using UnityEngine;

public class AndroidRateUsPopUp : EventDispatcher {
	public static AndroidRateUsPopUp current;	// the open dialog, or null

	static AndroidRateUsPopUp() {
		Player.Resetting += delegate { current = null; };
	}

	public static AndroidRateUsPopUp Create(string title, string message, string url) {
		Debug.Log("Dialog: " + title + " - " + message + " (" + url + ") [rate / later / no]");
		current = new GameObject("AndroidRateUsPopUp").AddComponent<AndroidRateUsPopUp>();
		return current;
	}

	// the user's answer; "complete" carries it on a later frame, then the dialog closes
	public void Answer(AndroidDialogResult result) {
		StartCoroutine(Close(result));
	}

	private IEnumerator Close(AndroidDialogResult result) {
		yield return null;
		dispatch("complete", result);
		if(current == this)
			current = null;
		Destroy(gameObject);
	}
}

public static class AndroidNative {
	public static void showMessage(string title, string message) {
		Debug.Log("Message: " + title + " - " + message);
	}
}
