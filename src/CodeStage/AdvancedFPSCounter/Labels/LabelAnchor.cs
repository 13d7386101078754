namespace CodeStage.AdvancedFPSCounter.Labels
{
	/// <summary>
	/// Safe screen corner to anchor counter displays to.
	/// </summary>
	public enum LabelAnchor : byte
	{
		/// <summary>
		/// Anchors displays to the upper left corner.
		/// </summary>
		UpperLeft,
		/// <summary>
		/// Anchors displays to the upper right corner.
		/// </summary>
		UpperRight,
		/// <summary>
		/// Anchors displays to the lower left corner.
		/// </summary>
		LowerLeft,
		/// <summary>
		/// Anchors displays to the lower right corner.
		/// </summary>
		LowerRight,
		/// <summary>
		/// Anchors displays to the upper center.
		/// </summary>
		UpperCenter,
		/// <summary>
		/// Anchors displays to the lower center.
		/// </summary>
		LowerCenter
	}
}
