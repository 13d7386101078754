namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// Defines displayed FPS critical state.
	/// </summary>
	public enum FPSLevel : byte
	{
		/// <summary>
		/// Normal FPS state.
		/// </summary>
		Normal,
		/// <summary>
		/// Warning FPS state.
		/// </summary>
		Warning,
		/// <summary>
		/// Critical FPS state.
		/// </summary>
		Critical
	}

	/// <summary>
	/// Defines Advanced FPS Counter operation mode.
	/// </summary>
	public enum OperationMode : byte
	{
		/// <summary>
		/// Produces no FPS calculations and shows no FPS or memory measurements.
		/// Useful for release builds, where you don't want to disable present game objects or remove scripts.
		/// </summary>
		Disabled,
		/// <summary>
		/// Performs FPS and memory measurement.<br />
		/// Runs whether or not any counter is enabled and visible.
		/// </summary>
		Background,
		/// <summary>
		/// Performs FPS and memory measurement, updates visible displays.
		/// </summary>
		Normal
	}
}
