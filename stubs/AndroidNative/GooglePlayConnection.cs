// Stand-in for the phone's Google Play games sign-in connection.
using System.Collections;
using UnityEngine;

public class GooglePlayConnection : Singletone<GooglePlayConnection> {
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	static GooglePlayConnection() {
		Player.Resetting += delegate { state = GPConnectionState.STATE_DISCONNECTED; };
	}

	// warms the service up; signing in is left to connect()
	public void start(int clients) {
	}

	public void connect() {
		if(state == GPConnectionState.STATE_CONNECTED || state == GPConnectionState.STATE_CONNECTING)
			return;
		state = GPConnectionState.STATE_CONNECTING;
		StartCoroutine(Become(GPConnectionState.STATE_CONNECTED, "player_connected"));
	}

	public void disconnect() {
		StartCoroutine(Become(GPConnectionState.STATE_DISCONNECTED, "player_disconnected"));
	}

	private IEnumerator Become(GPConnectionState to, string eventName) {
		yield return null;
		state = to;
		dispatch(eventName);
	}
}
