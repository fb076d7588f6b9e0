// Stand-in for Android Native's GooglePlayConnection and GPConnectionState: connect() signs in at once.
using UnityEngine;

public enum GPConnectionState {
	STATE_DISCONNECTED,
	STATE_CONNECTED,
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public void connect () {
		state = GPConnectionState.STATE_CONNECTED;
		Debug.Log("[googleplay] connect: connected");
	}
}
