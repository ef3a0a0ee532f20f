using UnityEngine;

/// <summary>
/// Game Center: the player's sign-in, the name shown on the boards and the score reports.
/// </summary>
public class LeaderBoardManager {
	private const string LeaderboardId = "score";
	private static LeaderBoardManager _instance;
	public static LeaderBoardManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LeaderBoardManager();
			}
			return _instance;
		}
	}

	public bool isLoginToGameCenter = false;
	public string gameCenterId;
	public string userName;

	public void Authenicate()
	{
		GameCenterService.Authenticate(OnAuthenticated);
	}

	void OnAuthenticated(bool success, string playerId)
	{
		isLoginToGameCenter = success;
		gameCenterId = success ? playerId : null;
		if (!success)
		{
			Logger.log("Game Center: not signed in");
		}
	}

	/// <summary>
	/// Reports the run's score while signed in.
	/// </summary>
	public void ReportScore()
	{
		if (!isLoginToGameCenter)
		{
			return;
		}
		if (!GameCenterService.ReportScore(PlayerStats.currentScore, LeaderboardId))
		{
			Logger.log("Game Center: score report refused");
		}
	}
}
