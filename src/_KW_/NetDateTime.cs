/*
 * Reads a date and time from 7 bytes: a little-endian ushort year, then month, day, hour, minute
 * and second as one byte each.
 */
using System.IO;

namespace _KW_
{
	public class NetDateTime
	{
        public ushort m_Year;    
        public byte m_Month;     
        public byte m_Day;       
        public byte m_Hour;      
        public byte m_Minute;    
        public byte m_Second;    

		public NetDateTime()
		{
		}

        public void ReadBin(BinaryReader br)
        {
            m_Year = br.ReadUInt16();
            m_Month = br.ReadByte();
            m_Day = br.ReadByte();
            m_Hour = br.ReadByte();
            m_Minute = br.ReadByte();
            m_Second = br.ReadByte();
        }
	}
}
