/*
 * Starts a Facebook sign-in through a lazily created shared instance; the callback does nothing
 * with the result except log success or the error text.
 */
using UnityEngine;

/// <summary>
/// Facebook sign-in from the store.
/// </summary>
public class FaceBookMgr {
	private static FaceBookMgr _instance;
	public static FaceBookMgr instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new FaceBookMgr();
			}
			return _instance;
		}
	}

	public void Login()
	{
		FacebookService.Login(OnLogin);
	}

	void OnLogin(bool success, string error)
	{
		Logger.log(success ? "Facebook: signed in" : "Facebook login failed: " + error);
	}
}
