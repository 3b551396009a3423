/*
 * Extends the user record with user number, user ID, cash and gold, which come after the base
 * fields on read and write. These methods hide rather than override the base ones, so calls
 * through a NetUser reference use only the shorter base layout.
 */
using System.IO;

namespace _KW_
{
	public class NetUserHandle : NetUser 
	{
		public int				m_nUserNo;
		public string			m_szUserID = "player@mail.example";
		public int				m_nCash;
        public int              m_nGold;

		public NetUserHandle()
		{
		}

        public new void ReadBin(BinaryReader br)
        {
            base.ReadBin(br);

            m_nUserNo = br.ReadInt32();
            NetStreamBuffer.ReadString_uni(br, ref m_szUserID);
            m_nCash = br.ReadInt32();
            m_nGold = br.ReadInt32();
        }

        public new void WriteBin(BinaryWriter bw)
        {
            base.WriteBin(bw);

            bw.Write(m_nUserNo);
            NetStreamBuffer.WriteString_uni( bw, m_szUserID );
            bw.Write(m_nCash);
            bw.Write(m_nGold);
        }
	}
}
