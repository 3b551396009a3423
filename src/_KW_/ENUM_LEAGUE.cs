namespace _KW_
{
	/// <summary>
	/// Leagues by points, lowest first. AiCharStatFactory uses the value as the index of its stats.
	/// </summary>
	public enum ENUM_LEAGUE
	{
		eLEAGUE_FRESHMEN,
		eLEAGUE_SOPHOMORE,
		eLEAGUE_JUNIOR,
		eLEAGUE_SENIOR,
	}
}
