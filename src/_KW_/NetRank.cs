/*
 * One ranking entry, read and written in the same order: game ID and nation as UTF-16 strings,
 * then point and rank as ints.
 */
using System.IO;

namespace _KW_
{
	public class NetRank
	{
		public string		m_szGameID = "TEST";	
        public string       m_szNation = string.Empty;
		public int			m_nPoint;			
		public int			m_nRank;
		
		public NetRank()
		{
		}

        /// <summary>
        /// A new entry starts with "TEST", so it is not null, but reading an empty game ID makes it
        /// null.
        /// </summary>
        public bool IsNull()
        {
            return string.IsNullOrEmpty(this.m_szGameID);
        }

        public void ReadBin(BinaryReader br)
        {
            NetStreamBuffer.ReadString_uni(br, ref m_szGameID);
            NetStreamBuffer.ReadString_uni(br, ref m_szNation);
            m_nPoint = br.ReadInt32();
            m_nRank = br.ReadInt32();
        }

        public void WriteBin( BinaryWriter bw )
        {
            NetStreamBuffer.WriteString_uni(bw, m_szGameID);
            NetStreamBuffer.WriteString_uni(bw, m_szNation);
            bw.Write(m_nPoint);
            bw.Write(m_nRank);
        }
	}
}
