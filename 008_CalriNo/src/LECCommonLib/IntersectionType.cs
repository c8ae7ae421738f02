namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// IntersectionType value states whether intersection point lies on line
	/// or precedes its beginning or end.
	/// This value is not persisted, only used functionally.
	/// </summary>
	public enum IntersectionType
	{
		/// <summary>
		/// Zero means the point lies on the line itself, between both ends.
		/// </summary>
		OnLine					=    0,
		PastBeginning			=   1,
		PastEnd					=   2,
		LinePointAHit = 3, LinePointBHit = 4, LinesDoNotIntersect = 5,
	}
}
