/*
 * Holds one network constant, the wait time value 0.25.
 */
namespace _KW_
{
	public class NetSetting 
	{
		public const float	NET_WAIT_TIME = 0.25f;

		public NetSetting()
		{
		}
	}
}
