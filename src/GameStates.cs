using UnityEngine;

public class GameStates  {
    public const GameStatesEnum MIN_STATE = GameStatesEnum.Title;
    public const GameStatesEnum MAX_STATE = GameStatesEnum.Menu_Settings;
    /// <summary>
    /// Starts at the enum value 0, which need not be MIN_STATE.
    /// </summary>
    public static GameStatesEnum state = 0;
}

public class State {
	/// <summary>
	/// The menu state, in which a completed regular quest set is rewarded.
	/// </summary>
	public const GameStatesEnum STATE_MENU = GameStatesEnum.Title;
}
