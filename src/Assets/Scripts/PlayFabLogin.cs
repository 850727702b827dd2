using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

public class PlayFabLogin : MonoBehaviour {

	public bool isLoginActive=false;

	void Start () {
		// The device identifier is the custom ID and CreateAccount is set, so the first launch
		// creates the account and later launches reuse it.
		var request = new LoginWithCustomIDRequest { CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true };
		PlayFabClientAPI.LoginWithCustomID(request, OnLoginSuccess, OnLoginFailure);
	}

	private void OnLoginSuccess(LoginResult result)
	{
		isLoginActive=true;
		GameValues values=gameObject.GetComponent<GameValues>();
		values.GetUsername();
		values.GetUserData();
	}

	private void OnLoginFailure(PlayFabError error)
	{
		isLoginActive=false;
		Debug.Log(error.GenerateErrorReport());
	}
}
