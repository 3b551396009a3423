/*
 * Basic user record serialized as a UTF-16 game ID followed by point and rank ints, in the same
 * order for ReadBin and WriteBin. IsNull stays true until a non-empty game ID is set, because the
 * default is empty.
 */
using System.IO;

namespace _KW_
{
	public class NetUser 
	{
		public string			m_szGameID = string.Empty;
        public int              m_nPoint;
        public int              m_nRank;

		public NetUser()
		{
		}

        public bool IsNull()
        {
            return string.IsNullOrEmpty(this.m_szGameID);
        }

        public void ReadBin(BinaryReader br)
        {
            NetStreamBuffer.ReadString_uni(br, ref m_szGameID);
            m_nPoint = br.ReadInt32();
            m_nRank = br.ReadInt32();
        }

        public void WriteBin( BinaryWriter bw )
        {
            NetStreamBuffer.WriteString_uni( bw, m_szGameID );
            bw.Write(m_nPoint);
            bw.Write(m_nRank);
        }
	}
}
