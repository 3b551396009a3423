/*
 * Defines the network message header, an equality comparer for using headers as dictionary keys,
 * and plain holders for a receive callback target and a received packet.
 */
namespace _KW_
{
	public class NetHead
	{
		public byte m_Class;
		public byte m_Event;

		public NetHead()
		{
		}

		public void Init()
		{
			m_Class = 0;
			m_Event = 0;
		}

		/// <summary>
		/// A header whose class and event are both 0 counts as empty, which is the state Init sets.
		/// </summary>
		public bool IsNull()
		{
			return ((m_Class == 0) && (m_Event == 0));
		}
	}
	public class NetHead_Equal : System.Collections.Generic.EqualityComparer<NetHead>
	{
		public NetHead_Equal()
		{
		}
		public override bool Equals(NetHead s1, NetHead s2)
		{
			if(s1.m_Class == s2.m_Class && s1.m_Event == s2.m_Event)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// The XOR of both bytes keeps equal headers on equal hashes, for example class 1 and event
		/// 2 give 3.
		/// </summary>
		public override int GetHashCode(NetHead sh)
		{
			return (sh.m_Class ^ sh.m_Event).GetHashCode();
		}
	}
	public class NetRecvCallBack
	{
		public UnityEngine.GameObject m_ObjCallBack;
		public UnityEngine.GameObject m_ObjFunction;
		public string m_Func;

		public NetRecvCallBack()
		{
		}

    }
	public class NetRecv_Data
	{
		public NetHead m_Head;
		public System.IO.BinaryReader m_Data;

		public NetRecv_Data()
		{
		}
    }
}
