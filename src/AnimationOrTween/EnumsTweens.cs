namespace AnimationOrTween
{
	public enum Direction
	{
		/// <summary>
		/// Signs mirror DisableCondition: -1 reverse, 1 forward, 0 toggles.
		/// </summary>
		Reverse	= -1,
		Toggle	= 0,
		Forward	= 1,
	}

	public enum EnableCondition
	{
		DoNothing		= 0,
		EnableThenPlay	= 1,
	}

	/// <summary>
	/// What to do when the tweening function reaches the end.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse	= -1,
		/// <summary>
		/// Zero leaves the object enabled whichever way the tween ends.
		/// </summary>
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}
}
