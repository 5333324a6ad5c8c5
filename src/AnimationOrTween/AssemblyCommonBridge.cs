namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween will play in (or is currently playing in).
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse is -1 and Forward +1; DisableCondition uses the same signs, so keep them
		/// matched.
		/// </summary>
		Reverse	= -1,
		Toggle	= 0,
		Forward	= 1,
	}

	/// <summary>
	/// Behavior for objects that get disabled by tweens.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Sign follows Direction: -1 acts after reverse, +1 after forward.
		/// </summary>
		DisableAfterReverse		= -1,
		DoNotDisable			= 0,
		DisableAfterForward		= 1,
	}

	/// <summary>
	/// Different states such objects can be in when a tween happens.
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing				= 0,
		EnableThenPlay			= 1,
		IgnoreDisabledState		= 2,
	}
}
