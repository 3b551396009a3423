/*
 * Parses one received packet: it reads the header, copies the body and exposes the body through
 * its own reader until CloseStream is called.
 */
using System.IO;

namespace _KW_
{
	public class NetBufferProc : KWAllocObj
	{
		public MemoryStream m_ms;
		public BinaryReader m_br;
		public byte[] recvBuffer = new byte[2048];
		
		public byte m_Class;
		public byte m_Event;
		public uint m_PacketSize;
		
		public NetBufferProc()
		{
		}
		
		public override KWAllocObj NewObj()	{ return new NetBufferProc(); }
		public override void OnAlloc()	
		{ 
		}
		
		public uint CopyRecvBuffKW(BinaryReader br)
		{
			m_Class = br.ReadByte();
			m_Event = br.ReadByte();
			m_PacketSize = br.ReadUInt32();			
			// The size field includes the 6-byte header, so 20 gives a 14-byte body. A size under
			// 6 throws, and on a seekable stream the body is clamped to the bytes that remain.
			long nBodySize = (long)m_PacketSize - 6;
			if (nBodySize < 0)
				throw new InvalidDataException("packet size is smaller than the packet header");
			if (br.BaseStream.CanSeek)
				nBodySize = System.Math.Min(nBodySize, System.Math.Max(0L, br.BaseStream.Length - br.BaseStream.Position));
			nBodySize = System.Math.Min(nBodySize, (long)int.MaxValue);
			recvBuffer = br.ReadBytes((int)nBodySize);				
			m_ms = new MemoryStream(recvBuffer, false);
			m_br = new BinaryReader(m_ms);
			
			return m_PacketSize;
		}
		
		public void CloseStream()
		{
            m_br.Close();
			m_ms.Close();
		}
	}
}
