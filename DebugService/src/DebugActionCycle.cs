namespace DebugService
{
	/// <summary>
	/// The point of a debug session an event belongs to.
	/// </summary>
	public enum DebugActionCycle
	{
		/// <summary>The session starts.</summary>
		Start,
		/// <summary>The session ends.</summary>
		Exit
	}
}
