/*
 * Defines the byte codes, error codes and binary helpers used to frame packets. A packet is tagged
 * by a class byte from HeadClass and an event byte from HeadEvent, and menu and room events share
 * the values 11 to 16, so an event byte only has meaning together with its class. NetStreamBuffer
 * writes headers in three different layouts. It also reads and writes length-prefixed strings,
 * either in the default encoding with a byte-count prefix or in UTF-16 with a character-count
 * prefix, and the reader must use the pair that matches the writer.
 */
using System.IO;

namespace _KW_
{
	#region SOCK_HEAD
    /// <summary>
    /// 클라이언트 패킷 구분자
    /// </summary>
    public class HeadClass
    {
        public const byte SOCK_MENU             = 11;   // 메뉴에서 응답하는 패킷에 대한 구분자
        public const byte SOCK_WAIT             = 12;   // 대기실 혹은 채팅방에서 응답하는 패킷에 대한 구분자
        public const byte SOCK_ROOM             = 13;   // 게임방에서 응답하는 패킷에 대한 구분자
    }

    /// <summary>
    /// 각 메뉴에서 사용하는 이벤트
    /// </summary>
	public class HeadEvent 
	{
		public const byte MENU_CLOSE			= 10;	// 네트워크 연결이 끊어질시 사용되는 패킷
		public const byte MENU_NOTICE			= 11;
		public const byte MENU_LOGIN			= 12;
		public const byte MENU_REGISTER			= 13;
        public const byte MENU_RANK_LIST        = 14;
        public const byte MENU_POINT_UPDATE     = 15;
        public const byte MENU_GAME_START       = 16;
        public const byte MENU_GAME_END         = 17;
        public const byte MENU_BUY_CASH_REG     = 51;
        public const byte MENU_BUY_CASH         = 52;

        /// <summary>
        /// Room events reuse the menu event values 11 to 16, so the class byte has to be checked
        /// first to tell them apart.
        /// </summary>
        public const byte ROOM_MAKE             = 11;
        public const byte ROOM_ENTER            = 12;
        public const byte ROOM_EXIT             = 13;
        public const byte ROOM_MAN_IN           = 14;
        public const byte ROOM_MAN_OUT          = 15;
        public const byte ROOM_IN               = 16;
	}
	#endregion
    
	#region KW_ERROR
    /// <summary>
    /// 커스텀 에러 정의
    /// </summary>
	public class KW_ERROR
	{
		/// <summary>
		/// Codes are grouped by range: 0 to 10 for general and connection results, the 100s for
		/// login, the 200s for registration and the 700s for billing.
		/// </summary>
		public const ushort ERROR_SUCCESS			= 0;		// 성공
		public const ushort ERROR_DEFAULT			= 1;		// DB에 저장되지 않은 오류 : 매우 위험, 해당구간확인
        public const ushort ERROR_DB_FAIL           = 2;        // DB에서 응답이 없음
        
        public const ushort ERROR_CONNECT_FAIL      = 8;        // 서버 접속 실패
        public const ushort ERROR_DISCONNECT        = 9;        // 접속 끊어짐
		public const ushort ERROR_LOADFAIL			= 10;		// 덱로드 실패

        public const ushort ERROR_LOGIN_ID_NONE     = 100; // TID Load 실패
        public const ushort ERROR_LOGIN_VERSION     = 101; // 클라이언트 버젼
        public const ushort ERROR_LOGIN_ID_LEN      = 102;
        public const ushort ERROR_LOGIN_ID_BLOCK    = 103; // 불법계정으로 블럭당함

        public const ushort ERROR_REG_SAME_GAMEID   = 200; // 게임ID Error
        public const ushort ERROR_REG_SAME_USERID   = 201; // userID Error
        public const ushort ERROR_REG_GAMEID_LEN    = 202; // GameID 길이 제한
        public const ushort ERROR_REG_USERID_LEN    = 203; // userID 길이 제한
        public const ushort ERROR_REG_GAMEID_MANNER = 204; // 게임ID 비속어 차단

        public const ushort ERROR_BILLING_SHOP_NONE = 701;  // 빌링을 찾을수 없음
        public const ushort ERROR_BILLING_PAYLOAD_NONE = 702;  // 해당 시리얼 번호 찾을수 없음
        public const ushort ERROR_BILLING_FAIL      = 703;
	}
	#endregion

	public class NetStreamBuffer
	{
		public NetStreamBuffer ()
		{
		}

        /// <summary>
        /// Writes a 14-byte header: h and l take one byte each, r takes 4 bytes and uid is widened
        /// to 8. BinaryWriter writes little-endian and HostToNetworkOrder reverses the bytes on a
        /// little-endian host, so there r and uid go out big-endian; for example, uid 5 becomes 00
        /// 00 00 00 00 00 00 05.
        /// </summary>
        public static void WirteHead_ST_2(BinaryWriter bw, byte h, byte l, int r, uint uid)
        {
            bw.Write(h);
            bw.Write(l);
            bw.Write(System.Net.IPAddress.HostToNetworkOrder(r));
            bw.Write(System.Net.IPAddress.HostToNetworkOrder((long)uid));
        }

        /// <summary>
        /// Gives a different layout from WirteHead_ST_2. The struct is marshalled in host byte
        /// order with natural alignment, so h sits at offset 0, l at 1, r at 4 and uid at 8, for 12
        /// bytes in all.
        /// </summary>
        public static void WirteHead_ST(BinaryWriter bw, byte h, byte l, int r, uint uid)
        {
            _VELVANOR_PT_HEAD st = new _VELVANOR_PT_HEAD();
            st.h = h;
            st.l = l;
            st.r = r;
            st.uid = uid;

            // struct To byte[]
            uint nSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(st);
            byte[] arr = new byte[nSize];
            System.IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)nSize);
            System.Runtime.InteropServices.Marshal.StructureToPtr(st, ptr, false);
            System.Runtime.InteropServices.Marshal.Copy(ptr, arr, 0, (int)nSize);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

            // write send buffer
            bw.Write(arr, 0, (int)nSize);
        }

        /// <summary>
        /// Writes the 6-byte header that NetBufferProc.CopyRecvBuffKW reads: h, l, then a
        /// little-endian uint size. That reader subtracts 6 to get the body length, so nSize must
        /// count the header too; for example, a 10-byte body needs 16.
        /// </summary>
        public static void WriteHead(BinaryWriter bw, byte h, byte l, uint nSize)
        {
            bw.Write(h);
            bw.Write(l);
            bw.Write(nSize);
        }

        public static void ReadString(BinaryReader br, ref string str)
        {
            // The prefix is a byte count. On zero the method returns without assigning str, so the
            // caller's old value stays; ReadString_uni sets it empty instead.
            ushort nLen = br.ReadUInt16();
            if (nLen < 1)
                return;

            // Converter
            str = ExtendedTrim(System.Text.Encoding.Default.GetString(br.ReadBytes(nLen)));
        }

        public static void WriteString(BinaryWriter bw, string str)
        {
            // The ushort prefix counts encoded bytes, not characters, and it is written even when
            // the string is empty.
            ushort nLen = (ushort)System.Text.Encoding.Default.GetByteCount(str);
            bw.Write(nLen);

            if (str.Length < 1)
                return;

            // Converter
            byte[] temp = new byte[nLen];
            System.Text.Encoding.Default.GetBytes(str, 0, str.Length, temp, 0);
            bw.Write(temp);
        }

        public static uint GetHeaderSizeString(string str)
        {
            return (uint)System.Text.Encoding.Default.GetByteCount(str);
        }

        public static void ReadString_uni(BinaryReader br, ref string str)
        {
            ushort nLen = 0;
            nLen = br.ReadUInt16();
            if (nLen > 0)
            {
                // The prefix counts UTF-16 code units, so twice that many bytes are read; for
                // example, a prefix of 3 reads 6 bytes.
                str = ExtendedTrim(System.Text.Encoding.Unicode.GetString(br.ReadBytes(nLen * 2)));
            }
            else
            {
                str = string.Empty;
            }
        }

        public static int GetHeaderSizeUniString(string str)
        {
            // Example: "AB" gives 2 * 2 + 2 = 6, which is 4 bytes of UTF-16 plus the 2-byte count.
            return (str.Length * 2) + 2;
        }

		public static void WriteString_uni( BinaryWriter bw, string str )
		{
			ushort nLen = (ushort)str.Length;
			bw.Write(nLen);

            byte[] temp = new byte[nLen * 2];
            System.Text.Encoding.Unicode.GetBytes(str, 0, str.Length, temp, 0);
            if (nLen > 0)
                bw.Write(temp);
		}

        public static string ExtendedTrim(string source)
        {
            string sRet = source;

            // Keeps the text up to and including the first NUL, which TrimEnd then removes, and
            // then trims whitespace from both ends; for example, "AB\0CD " becomes "AB".
            int nIndex = sRet.IndexOf('\0');
            if (nIndex > -1)
            {
                sRet = source.Substring(0, nIndex + 1);
            }

            return sRet.TrimEnd('\0').Trim();
        }

        /// <summary>
        /// 네트워크 메시지 헤더 구조체
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        [System.Serializable]
        public class _VELVANOR_PT_HEAD
        {
            public byte h;          // receive에서 1byte로 올리기 때문에 (byte) 사용
            public byte l;  
            /// <summary>
            /// Because r is an int, sequential layout aligns it to offset 4 and leaves two padding
            /// bytes after l, which is why WirteHead_ST emits 12 bytes rather than 10.
            /// </summary>
            public int r;   
            public uint uid;    
        }
	}
}
