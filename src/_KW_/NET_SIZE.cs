namespace _KW_
{
	/// <summary>
	/// SIZE KIND
	/// </summary>
	public class NET_SIZE
	{
		/// <summary>
		/// Holds only constants, one for each of the user ID and game ID fields in NetUserHandle
		/// and NetUser.
		/// </summary>
		public const int KW_SIZE_USERID		= 100;		// email
        public const int KW_SIZE_GAMEID     = 20;       // 게임에서 사용할 닉네임
    }
}
