// Stand-in for the game server: TCP on 127.0.0.1, users kept in memory, no database. Each request
// is the 6-byte head (class, event, size with the head) and a body; each reply carries the same
// class and event and the layout the client code reads, written with the game's own wire classes.
//   MENU_LOGIN     version, user ID           -> ushort code (0, 100 unknown, 101 version), NetUserHandle
//   MENU_REGISTER  version, user ID, game ID, nation, GCM ID, UUID, phone
//                                             -> ushort code (0, 200 taken, 202 too long), NetUserHandle
//   MENU_RANK_LIST                            -> ushort 0, int count, NetRank of each user by points
//   MENU_GAME_START                           -> ushort 0
//   MENU_GAME_END  byte win                   -> ushort 0, ushort request, int point, int rank, int gp
// Run: dotnet run --project stubs/GameServer -- [--port N] [--version V]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using _KW_;

public class GameServer
{
    /// <summary>A registered user: the handle the client reads, and the nation the rank list shows.</summary>
    class User : NetUserHandle
    {
        public string m_szNation = string.Empty;
    }

    const int WIN_POINT = 10;

    readonly int m_nVersion;
    readonly TcpListener m_Listener;
    readonly Dictionary<string, User> m_Users = new Dictionary<string, User>();
    readonly List<TcpClient> m_Clients = new List<TcpClient>();

    public GameServer(int port = 5101, int version = 5)
    {
        m_nVersion = version;
        m_Listener = new TcpListener(IPAddress.Loopback, port);
    }

    public void Start()
    {
        m_Listener.Start();
        new Thread(AcceptProc) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        m_Listener.Stop();
        lock (m_Clients)
            foreach (TcpClient client in m_Clients)
                client.Close();
    }

    void AcceptProc()
    {
        try
        {
            while (true)
            {
                TcpClient client = m_Listener.AcceptTcpClient();
                lock (m_Clients)
                    m_Clients.Add(client);
                new Thread(() => ClientProc(client)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
            // Stopped.
        }
    }

    void ClientProc(TcpClient client)
    {
        // Until a login or register, a game end counts for nobody.
        User user = new User();
        try
        {
            BinaryReader br = new BinaryReader(client.GetStream());
            while (true)
            {
                NetBufferProc proc = new NetBufferProc();
                proc.CopyRecvBuffKW(br);
                MemoryStream ms = new MemoryStream();
                lock (m_Users)
                    user = Answer(proc, new BinaryWriter(ms), user);
                BinaryWriter bw = new BinaryWriter(client.GetStream());
                NetStreamBuffer.WriteHead(bw, proc.m_Class, proc.m_Event, (uint)(6 + ms.Length));
                bw.Write(ms.ToArray());
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException)
        {
            // The connection closed.
        }
        client.Close();
    }

    /// <summary>Writes the reply body; returns the connection's user.</summary>
    User Answer(NetBufferProc proc, BinaryWriter bw, User user)
    {
        BinaryReader br = proc.m_br;
        switch (proc.m_Event)
        {
            case HeadEvent.MENU_LOGIN:
            {
                int nVersion = br.ReadInt32();
                string szUserID = string.Empty;
                NetStreamBuffer.ReadString_uni(br, ref szUserID);
                User found;
                ushort code = KW_ERROR.ERROR_SUCCESS;
                if (!m_Users.TryGetValue(szUserID, out found))
                {
                    found = new User { m_szUserID = szUserID };
                    code = KW_ERROR.ERROR_LOGIN_ID_NONE;
                }
                if (nVersion != m_nVersion)
                    code = KW_ERROR.ERROR_LOGIN_VERSION;
                Console.WriteLine("login {0} v{1} -> {2}", szUserID, nVersion, code);
                return Reply(bw, code, found, code == 0 ? found : user);
            }
            case HeadEvent.MENU_REGISTER:
            {
                br.ReadInt32();
                User newUser = new User();
                NetStreamBuffer.ReadString_uni(br, ref newUser.m_szUserID);
                NetStreamBuffer.ReadString_uni(br, ref newUser.m_szGameID);
                NetStreamBuffer.ReadString_uni(br, ref newUser.m_szNation);
                ushort code = KW_ERROR.ERROR_SUCCESS;
                if (newUser.m_szGameID.Length > NET_SIZE.KW_SIZE_GAMEID)
                    code = KW_ERROR.ERROR_REG_GAMEID_LEN;
                else
                    foreach (User u in m_Users.Values)
                        if (u.m_szGameID == newUser.m_szGameID)
                            code = KW_ERROR.ERROR_REG_SAME_GAMEID;
                Console.WriteLine("register {0} as {1} -> {2}", newUser.m_szUserID, newUser.m_szGameID, code);
                if (code != 0)
                    return Reply(bw, code, new User { m_szUserID = newUser.m_szUserID }, user);
                newUser.m_nUserNo = m_Users.Count + 1;
                m_Users[newUser.m_szUserID] = newUser;
                return Reply(bw, code, newUser, newUser);
            }
            case HeadEvent.MENU_RANK_LIST:
            {
                List<User> ranked = Ranked();
                Console.WriteLine("rank list -> {0} users", ranked.Count);
                bw.Write(KW_ERROR.ERROR_SUCCESS);
                bw.Write(ranked.Count);
                foreach (User u in ranked)
                    new NetRank { m_szGameID = u.m_szGameID, m_szNation = u.m_szNation, m_nPoint = u.m_nPoint, m_nRank = u.m_nRank }.WriteBin(bw);
                return user;
            }
            case HeadEvent.MENU_GAME_START:
                Console.WriteLine("game start {0}", user.m_szGameID);
                bw.Write(KW_ERROR.ERROR_SUCCESS);
                return user;
            case HeadEvent.MENU_GAME_END:
            {
                int gp = br.ReadByte() == 1 ? WIN_POINT : 0;
                user.m_nPoint += gp;
                Ranked();
                Console.WriteLine("game end {0} +{1} -> {2} points", user.m_szGameID, gp, user.m_nPoint);
                bw.Write(KW_ERROR.ERROR_SUCCESS);
                bw.Write((ushort)HeadEvent.MENU_GAME_END);
                bw.Write(user.m_nPoint);
                bw.Write(user.m_nRank);
                bw.Write(gp);
                return user;
            }
        }
        Console.WriteLine("request {0}/{1} not handled", proc.m_Class, proc.m_Event);
        return user;
    }

    User Reply(BinaryWriter bw, ushort code, User shown, User user)
    {
        Ranked();
        bw.Write(code);
        shown.WriteBin(bw);
        return user;
    }

    /// <summary>The users by points, most first, each given its rank.</summary>
    List<User> Ranked()
    {
        List<User> ranked = new List<User>(m_Users.Values);
        ranked.Sort((a, b) => b.m_nPoint.CompareTo(a.m_nPoint));
        for (int i = 0; i < ranked.Count; i++)
            ranked[i].m_nRank = i + 1;
        return ranked;
    }

    public static void Main(string[] args)
    {
        int port = 5101, version = 5;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port")
                port = int.Parse(args[i + 1]);
            else if (args[i] == "--version")
                version = int.Parse(args[i + 1]);
        }
        new GameServer(port, version).Start();
        Console.WriteLine("game server on 127.0.0.1:{0}, client version {1}", port, version);
        Thread.Sleep(Timeout.Infinite);
    }
}
