/*
 * Tests Intro-scene sign-in, login and registration, and rank requests, against a local
 * GameServer, and the byte formats of NetStreamBuffer, NetBufferProc and the user and rank
 * records. The constructor points the client at the loopback address. Dispose stops any server,
 * disconnects the shared NetSocket and clears the account mail, so no connection or identity leaks
 * between tests. Intro supplies the mail through an environment variable and runs until one of
 * three outcomes shows. Register waits until no receive callback is pending, which is how the
 * tests know a reply has been handled. The wire tests write with BinaryWriter and read back,
 * checking lengths, string trimming and head layouts.
 */
using System;
using System.IO;
using _KW_;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sign in, log in and register through the Intro scene against the server stand-in; the wire format.</summary>
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// Stays null when a test never calls Serve, as in the connection-failure case, and Dispose
        /// checks for that.
        /// </summary>
        GameServer m_Server;

        public NetworkTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_IP", "127.0.0.1");
        }

        public void Dispose()
        {
            if (m_Server != null)
                m_Server.Stop();
            NetSocket.Instance.Disconnect();
            Environment.SetEnvironmentVariable("GAME_ACCOUNT_MAIL", null);
        }

        void Serve(int version)
        {
            // Listens on port 5101 and reports the given version. Version 5 is the one the tests
            // expect the client to accept, and 6 brings up the version error panel.
            m_Server = new GameServer(5101, version);
            m_Server.Start();
        }

        /// <summary>Intro signed in as mail, run until the register panel, the error panel or Select shows.</summary>
        static Runner Intro(string mail)
        {
            Environment.SetEnvironmentVariable("GAME_ACCOUNT_MAIL", mail);
            Runner runner = TestKit.Start("Intro");
            // Any of the three outcomes ends the wait, so the caller must check which one
            // appeared.
            Assert.True(TestKit.RunUntil(runner, () => GameObject.Find("RegisterPanel") || GameObject.Find("ErrorPanel") || Engine.sceneName == "Select"));
            return runner;
        }

        /// <summary>Types the nickname, clicks Register and runs until the reply, if one was asked for, is handled.</summary>
        static void Register(Runner runner, string nickname)
        {
            runner.Type("Nickname", nickname);
            runner.Click("RegisterButton", 0);
            // An empty callback table means no reply is still awaited. When no request went out,
            // this holds at once.
            Assert.True(TestKit.RunUntil(runner, () => NetSocket.Instance.m_dicRecvCallBack.Count == 0));
        }

        [Fact]
        public void NewUserRegistersThenLogsStraightIn()
        {
            Serve(5);
            Runner runner = Intro("new@mail.example");
            Register(runner, "Ace");
            Assert.True(TestKit.RunUntil(runner, () => Engine.sceneName == "Select"));
            Assert.Equal("Ace", Mng_Data.instance.m_UserHandle.m_szGameID);

            // Signing in again with the same mail is expected to skip registration and reach
            // Select with the stored nickname.
            Intro("new@mail.example");
            Assert.Equal("Select", Engine.sceneName);
            Assert.Equal("Ace", Mng_Data.instance.m_UserHandle.m_szGameID);
        }

        [Theory]
        [InlineData("", false)]
        [InlineData("Ace", false)]
        [InlineData("ABCDEFGHIJKLMNOPQRSTU", false)]
        [InlineData("ABCDEFGHIJKLMNOPQRST", true)]
        public void RegisterTakesAFreeNicknameOfUpTo20Characters(string nickname, bool accepted)
        {
            Serve(5);
            // A first account takes the nickname Ace, so the second account's request for Ace is
            // refused.
            Register(Intro("ace@mail.example"), "Ace");
            Runner runner = Intro("new@mail.example");
            Register(runner, nickname);
            // A refused name leaves RegisterPanel showing and m_szGameID empty, while m_szUserID
            // already holds the signed-in mail. The rows show the limits: empty and 21 characters
            // are refused, 20 are accepted.
            Assert.Equal(accepted, !GameObject.Find("RegisterPanel"));
            Assert.Equal(accepted ? nickname : "", Mng_Data.instance.m_UserHandle.m_szGameID);
            Assert.Equal("new@mail.example", Mng_Data.instance.m_UserHandle.m_szUserID);
        }

        [Theory]
        [InlineData(6, "버전이 다릅니다.업그레이드 페이지로 이동합니다.)")]
        [InlineData(0, "서버 접속에 실패하였습니다.")]
        public void FailureShowsTheErrorPanelWhoseOkQuits(int serverVersion, string text)
        {
            // Version 0 starts no server, so the sign-in cannot connect.
            if (serverVersion > 0)
                Serve(serverVersion);
            Runner runner = Intro("ace@mail.example");
            Assert.Equal(text, TestKit.Find<UILabel>("ErrorText").text);
            runner.Click("ErrorOkButton", 0);
            Assert.True(Engine.quitRequested);
        }

        class RankCaller : MonoBehaviour
        {
            public string ranks;

            /// <summary>
            /// The reply is sent with this component's object as the caller, and the test's wait
            /// shows it reaches this handler.
            /// </summary>
            void Recv_MENU_RANK_LIST(BinaryReader br)
            {
                // A 16-bit value before the Int32 count is read and dropped.
                br.ReadUInt16();
                // Set before the loop, so a reply with no entries still makes ranks non-null and
                // ends the wait.
                ranks = "";
                for (int count = br.ReadInt32(); count > 0; count--)
                {
                    NetRank rank = new NetRank();
                    rank.ReadBin(br);
                    ranks += rank.m_nRank + "." + rank.m_szGameID + " " + rank.m_nPoint + " ";
                }
            }
        }

        [Fact]
        public void RankListComesToTheCallerByPoints()
        {
            Serve(5);
            Register(Intro("ace@mail.example"), "Ace");
            Runner runner = Intro("bee@mail.example");
            Register(runner, "Bee");
            RankCaller caller = new GameObject("Caller").AddComponent<RankCaller>();
            // One game end with 1 is expected to give Bee 10 points, so Bee ranks first and Ace
            // second with 0.
            Mng_Network.instance.Send_MENU_GAME_END(caller.gameObject, 1);
            Assert.True(TestKit.RunUntil(runner, () => NetSocket.Instance.m_dicRecvCallBack.Count == 0));
            Mng_Network.instance.Send_MENU_RANK_LIST(caller.gameObject);
            Assert.True(TestKit.RunUntil(runner, () => caller.ranks != null));
            Assert.Equal("1.Bee 10 2.Ace 0 ", caller.ranks);
        }

        /// <summary>
        /// Collects whatever the callback writes through a BinaryWriter over a MemoryStream.
        /// </summary>
        static byte[] Bytes(Action<BinaryWriter> write)
        {
            MemoryStream ms = new MemoryStream();
            write(new BinaryWriter(ms));
            return ms.ToArray();
        }

        static BinaryReader Reader(byte[] bytes)
        {
            return new BinaryReader(new MemoryStream(bytes));
        }

        [Theory]
        [InlineData("탁구 Ace", "탁구 Ace")]
        [InlineData(" AB\0CD ", "AB")]
        [InlineData("", "")]
        public void UnicodeStringsCountCodeUnits(string text, string expected)
        {
            byte[] bytes = Bytes(bw => NetStreamBuffer.WriteString_uni(bw, text));
            // The header size covers every byte written. The leading UInt16 is the UTF-16
            // code-unit count, text.Length, not a byte count.
            Assert.Equal(NetStreamBuffer.GetHeaderSizeUniString(text), bytes.Length);
            Assert.Equal(text.Length, BitConverter.ToUInt16(bytes, 0));
            string read = "old";
            // Reading stops at the NUL and drops the spaces, so " AB\0CD " comes back as "AB". An
            // empty text overwrites "old" with "".
            NetStreamBuffer.ReadString_uni(Reader(bytes), ref read);
            Assert.Equal(expected, read);
        }

        [Theory]
        [InlineData("탁구 Ace", "탁구 Ace")]
        [InlineData(" AB\0CD ", "AB")]
        [InlineData("", "old")]
        public void ByteStringsCountBytes(string text, string expected)
        {
            byte[] bytes = Bytes(bw => NetStreamBuffer.WriteString(bw, text));
            // The total is 2 plus GetHeaderSizeString, so that size leaves out a 2-byte prefix. An
            // empty text leaves the reference at "old".
            Assert.Equal(2 + NetStreamBuffer.GetHeaderSizeString(text), (uint)bytes.Length);
            string read = "old";
            NetStreamBuffer.ReadString(Reader(bytes), ref read);
            Assert.Equal(expected, read);
        }

        [Fact]
        public void UsersAndRanksRoundTrip()
        {
            NetUserHandle user = new NetUserHandle { m_szGameID = "Ace", m_nPoint = 120, m_nRank = 3, m_nUserNo = 7, m_szUserID = "ace@mail.example", m_nCash = 5, m_nGold = 9 };
            byte[] bytes = Bytes(user.WriteBin);
            BinaryReader br = Reader(bytes);
            NetUserHandle handle = new NetUserHandle();
            handle.ReadBin(br);
            // ReadBin must consume exactly the bytes WriteBin wrote, no more and no fewer.
            Assert.Equal(bytes.Length, br.BaseStream.Position);
            Assert.Equal(new object[] { "Ace", 120, 3, 7, "ace@mail.example", 5, 9 },
                new object[] { handle.m_szGameID, handle.m_nPoint, handle.m_nRank, handle.m_nUserNo, handle.m_szUserID, handle.m_nCash, handle.m_nGold });
            // The handle's bytes begin with the base user's.
            NetUser baseUser = new NetUser();
            // A NetUser reading the handle's bytes gets the game ID, point and rank from the
            // front.
            baseUser.ReadBin(Reader(bytes));
            Assert.Equal(new object[] { "Ace", 120, 3 }, new object[] { baseUser.m_szGameID, baseUser.m_nPoint, baseUser.m_nRank });

            NetRank rank = new NetRank { m_szGameID = "Ace", m_szNation = "KR", m_nPoint = 120, m_nRank = 1 };
            br = Reader(Bytes(rank.WriteBin));
            NetRank readRank = new NetRank();
            readRank.ReadBin(br);
            Assert.Equal(br.BaseStream.Length, br.BaseStream.Position);
            Assert.Equal(new object[] { "Ace", "KR", 120, 1 }, new object[] { readRank.m_szGameID, readRank.m_szNation, readRank.m_nPoint, readRank.m_nRank });
        }

        [Theory]
        [InlineData(10u, 4, 4)]
        [InlineData(10u, 8, 4)]
        [InlineData(6u, 3, 0)]
        [InlineData(20u, 4, 4)]
        public void PacketSizeCountsTheHead(uint size, int sent, int body)
        {
            byte[] bytes = Bytes(bw =>
            {
                NetStreamBuffer.WriteHead(bw, HeadClass.SOCK_MENU, HeadEvent.MENU_LOGIN, size);
                for (int i = 1; i <= sent; i++)
                    bw.Write((byte)i);
            });
            BinaryReader br = Reader(bytes);
            NetBufferProc proc = new NetBufferProc();
            // The size in the head counts the 6 head bytes too, so only size - 6 body bytes are
            // taken. For size 10 with 8 sent, 4 are read and the stream stops at 10. Size 6 gives
            // an empty body. Size 20 with only 4 sent yields those 4, and CopyRecvBuffKW returns
            // the head's size in every case.
            Assert.Equal(size, proc.CopyRecvBuffKW(br));
            Assert.Equal(new byte[] { HeadClass.SOCK_MENU, HeadEvent.MENU_LOGIN }, new byte[] { proc.m_Class, proc.m_Event });
            Assert.Equal(new ArraySegment<byte>(bytes, 6, body).ToArray(), proc.recvBuffer);
            Assert.Equal(6 + body, br.BaseStream.Position);
        }

        [Fact]
        public void PacketSizeUnderTheHeadThrows()
        {
            byte[] bytes = Bytes(bw => NetStreamBuffer.WriteHead(bw, HeadClass.SOCK_MENU, HeadEvent.MENU_LOGIN, 5));
            // A size of 5 is below the 6-byte head and is expected to throw InvalidDataException.
            Assert.Throws<InvalidDataException>(() => new NetBufferProc().CopyRecvBuffKW(Reader(bytes)));
        }

        [Fact]
        public void FixedSizeHeads()
        {
            // Host order with two padding bytes after class and event (not compared: not written).
            byte[] st = Bytes(bw => NetStreamBuffer.WirteHead_ST(bw, 11, 12, -2, 0x01020304));
            Assert.Equal(12, st.Length);
            Assert.Equal("0B-0C", BitConverter.ToString(st, 0, 2));
            // From offset 4 come -2 as a little-endian Int32, FE-FF-FF-FF, and then 0x01020304 as
            // 04-03-02-01.
            Assert.Equal("FE-FF-FF-FF-04-03-02-01", BitConverter.ToString(st, 4));
            // Network order, the user widened to 8 bytes.
            Assert.Equal("0B-0C-FF-FF-FF-FE-00-00-00-00-01-02-03-04", BitConverter.ToString(Bytes(bw => NetStreamBuffer.WirteHead_ST_2(bw, 11, 12, -2, 0x01020304))));
        }
    }
}
