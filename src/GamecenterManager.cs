using UnityEngine;

/// <summary>
/// Game Center scene object. PlayerStats keeps a reference to it and calls nothing on it; the
/// Game Center calls go through LeaderBoardManager.
/// </summary>
public class GamecenterManager : MonoBehaviour {
}
