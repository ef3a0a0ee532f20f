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
	/// Reports the score just posted while signed in: the one held for the chest page
	/// (_Data.scoretmp, the run's figures being reset by then), else the run's.
	/// </summary>
	public void ReportScore()
	{
		if (!isLoginToGameCenter)
		{
			return;
		}
		int score = _Data.scoretmp >= 0 ? _Data.scoretmp : PlayerStats.currentScore;
		if (!GameCenterService.ReportScore(score, LeaderboardId))
		{
			Logger.log("Game Center: score report refused");
		}
	}
}
