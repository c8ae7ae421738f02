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
		// As LECMark.SlideNodes reads DistanceToLine: on this line, before its beginning, past its end.
		LinePointAHit = OnLine, LinePointBHit = PastBeginning, LinesDoNotIntersect = PastEnd,
	}
}
