namespace PRIROLIO.Utils{
	/// <summary>
	/// Describes zero or more sides of an object (like a rectangle or cube).
	/// </summary>
	public enum Side
	{
		Null, /*!< No side is described. */
		Top, /*!<  The Top side is described. */
		Bottom, /*!<  The Bottom side is described. */
		Right, /*!<  The Right side is described. */
		Left, /*!<  The Left side is described. */
		TopRight, /*!<  A combination of Top and Right is described. */
		TopLeft, /*!<  A combination of Top and Left is described. */
		BottomRight, /*!<  A combination of Bottom and Right is described. */
		BottomLeft /*!<  A combination of Bottom and Left is described. */
	}
}
