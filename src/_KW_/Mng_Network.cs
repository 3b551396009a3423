/*
 * Sends menu requests to the game server and passes each reply back to the object that asked for
 * it. A Send_ method takes NetSocket's serial buffer, writes the request body and calls SendData
 * with the class and event bytes, this GameObject, the requester and a Recv_ method name. A Recv_
 * method looks up the callback stored under the reply header in NetSocket.m_dicRecvCallBack and
 * forwards the reply data to that object with SendMessage. The manager is a singleton, found or
 * created on first use, and it survives scene loads.
 */
using UnityEngine;

namespace _KW_
{
	public class Mng_Network : NetBase 
	{
		/// <summary>
		/// The server address comes from an environment variable and falls back to a built-in
		/// default when the variable is unset.
		/// </summary>
		string		m_szServerIP = System.Environment.GetEnvironmentVariable("GAME_SERVER_IP") ?? "127.0.0.1";
		int			m_nServerPort = 5101;

		bool		m_bConnectProcess = false;
		float		m_fLoginProcessDelay = 0.0f;
		float		m_fConnectCheck = 0.0f;

		static Mng_Network ms_Instance;

		/// <summary>
		/// singleton
		/// </summary>
		Mng_Network()	{}
		public static Mng_Network instance
		{
			get 
			{
				// Looks for an existing instance in the scene first, and creates a new GameObject
				// carrying the component only when none is found.
				if( ms_Instance == null )
				{
					ms_Instance = FindObjectOfType(typeof(Mng_Network)) as Mng_Network;
					if( ms_Instance == null )
					{
						GameObject go = new GameObject("Mng_Network");
						ms_Instance = go.AddComponent<Mng_Network>();
					}
				}
				return ms_Instance;
			}
		}

		public void	Awake()
		{
			// Keeps the manager and its connection state alive across scene changes, such as those
			// Mng_UI starts.
			DontDestroyOnLoad(this);
		}

		public void Start() 
		{
		}

		public void Update()
		{
			// Unity calls this method rather than NetBase's, so the base per-frame processing runs
			// only through this call.
			base.Update();
		}

		public void Quit()
		{
            // Disconnects before quitting so the socket is closed explicitly.
            NetSocket.Instance.Disconnect();
			Application.Quit();
		}

        #region Connect
        /// <summary>
        /// Drops any existing connection before connecting, then marks an attempt as in progress;
        /// OnConnectServer clears that flag whatever the result.
        /// </summary>
        public void ConnectServer( GameObject go )
        {
            NetSocket.Instance.Disconnect();
            NetSocket.Instance.ConnectServer( m_szServerIP, m_nServerPort, go);

            m_bConnectProcess = true;
            m_fLoginProcessDelay = 0.0f;
        }

        public void OnConnectServer( int nRet )
        {
            m_bConnectProcess = false;
            if (nRet == KW_ERROR.ERROR_SUCCESS)
            {
                return;
            }
        }
        #endregion Connect

        #region OnProc
		public override void OnPrcNetRecvPacket( NetRecv_Data recv_data )
        {
            if (recv_data.m_Head.m_Class == HeadClass.SOCK_MENU)
            {
                
            }
            else if (recv_data.m_Head.m_Class == HeadClass.SOCK_WAIT)
            {
                
            }
            else if (recv_data.m_Head.m_Class == HeadClass.SOCK_ROOM)
            {
                
            }
        }

        public override void OnWaitRecv_Start()
        {
            Debug.Log(" OnWaitRecv_Start ");
        }

        public override void OnWaitRecv_End()
        {
            Debug.Log(" OnWaitRecv_End ");
        }

        public void OnWatiRecv_Failed()
        {

        }

        public void OnApplicationQuit()
        {
            NetSocket.Instance.Disconnect();
        }
		#endregion OnProc

        #region MENU
        /// <summary>
        /// detail logic MENU_LOGIN
        /// </summary>
		public void	Send_MENU_LOGIN( GameObject goFunc )
		{
            System.IO.BinaryWriter bw = NetSocket.Instance.GetSerialBuffer();
            // Login body: the client version as a 4-byte little-endian int, then the user ID as
            // UTF-16 with a character-count prefix. For the ID "ab" that is 4 + 2 + 4 = 10 bytes.
            bw.Write(Mng_Data.instance.m_nVersion);
            NetStreamBuffer.WriteString_uni(bw, Mng_Data.instance.m_UserHandle.m_szUserID);

			NetSocket.Instance.SendData(HeadClass.SOCK_MENU, HeadEvent.MENU_LOGIN, this.gameObject, goFunc, "Recv_MENU_LOGIN" );
		}

        /// <summary>
        /// detail logic MENU_REGISTER
        /// </summary>
        public void Send_MENU_REGISTER(GameObject goFunc)
		{
            System.IO.BinaryWriter bw = NetSocket.Instance.GetSerialBuffer();
            // Register body: the version, then six UTF-16 strings in this order: user ID, game ID,
            // nation, GCM ID, UUID and phone number. Each string takes 2 bytes plus 2 per
            // character, so an empty one still takes 2 bytes.
            bw.Write(Mng_Data.instance.m_nVersion);
            NetStreamBuffer.WriteString_uni(bw, Mng_Data.instance.m_UserHandle.m_szUserID);
            NetStreamBuffer.WriteString_uni(bw, Mng_Data.instance.m_UserHandle.m_szGameID);
            NetStreamBuffer.WriteString_uni(bw, Mng_Data.instance.m_szNation);
            NetStreamBuffer.WriteString_uni(bw, Mng_Data.instance.m_szGCMID);
            NetStreamBuffer.WriteString_uni(bw, Mng_Data.instance.m_szUUID);
            NetStreamBuffer.WriteString_uni(bw, Mng_Data.instance.m_szPhoneNo);

			NetSocket.Instance.SendData(HeadClass.SOCK_MENU, HeadEvent.MENU_REGISTER, this.gameObject, goFunc, "Recv_MENU_REGISTER");
		}

        /// <summary>
        /// To recevie MENU_LOGIN packet
        /// </summary>
        /// <param name="recv_data"></param>
        public void Recv_MENU_LOGIN(NetRecv_Data recv_data)
        {
            NetRecvCallBack obj;
            // Finds the requester stored for this reply's header. If there is none, or its object
            // is null, the reply is dropped without notice, and DontRequireReceiver lets the
            // target lack a handler.
            if( NetSocket.Instance.m_dicRecvCallBack.TryGetValue( recv_data.m_Head, out obj ) == true )
            {
                if (obj.m_ObjFunction != null)
                    obj.m_ObjFunction.SendMessage("Recv_MENU_LOGIN", recv_data.m_Data, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// To recevie MENU_REGISTER packet. The reply has the login reply's layout, so the asking
        /// object reads it in its Recv_MENU_LOGIN.
        /// </summary>
        /// <param name="recv_data"></param>
        public void Recv_MENU_REGISTER(NetRecv_Data recv_data)
        {
            NetRecvCallBack obj;
            if (NetSocket.Instance.m_dicRecvCallBack.TryGetValue(recv_data.m_Head, out obj) == true)
            {
                if (obj.m_ObjFunction != null)
                    obj.m_ObjFunction.SendMessage("Recv_MENU_LOGIN", recv_data.m_Data, SendMessageOptions.DontRequireReceiver);
            }
        }
        #endregion MENU

        #region RANK
        /// <summary>
        /// detail logic RANK_LIST
        /// </summary>
        public void Send_MENU_RANK_LIST(GameObject goFunc)
        {
            // No body fields are written for this request.
            System.IO.BinaryWriter bw = NetSocket.Instance.GetSerialBuffer();

            NetSocket.Instance.SendData(HeadClass.SOCK_MENU, HeadEvent.MENU_RANK_LIST, this.gameObject, goFunc, "Recv_MENU_RANK_LIST");
        }

        /// <summary>
        /// To recevie RANK_LIST packet
        /// </summary>
        /// <param name="recv_data"></param>
        public void Recv_MENU_RANK_LIST(NetRecv_Data recv_data)
        {
            NetRecvCallBack obj;
            if (NetSocket.Instance.m_dicRecvCallBack.TryGetValue(recv_data.m_Head, out obj) == true)
            {
                if (obj.m_ObjFunction != null)
                    obj.m_ObjFunction.SendMessage("Recv_MENU_RANK_LIST", recv_data.m_Data, SendMessageOptions.DontRequireReceiver);
            }
        }
        #endregion RANK

		#region GAME_START
		/// <summary>
		/// detail logic GAME_START
		/// </summary>
		public void Send_MENU_GAME_START( GameObject goFunc )
        {
            System.IO.BinaryWriter bw = NetSocket.Instance.GetSerialBuffer();
           
            NetSocket.Instance.SendData(HeadClass.SOCK_MENU, HeadEvent.MENU_GAME_START, this.gameObject, goFunc, "Recv_MENU_GAME_START");
		}

        public void Recv_MENU_GAME_START(NetRecv_Data recv_data)
        {
            NetRecvCallBack obj;
            if (NetSocket.Instance.m_dicRecvCallBack.TryGetValue(recv_data.m_Head, out obj) == true)
            {
                if (obj.m_ObjFunction != null)
                    obj.m_ObjFunction.SendMessage("Recv_MENU_GAME_START", recv_data.m_Data, SendMessageOptions.DontRequireReceiver);
            }
        }

		/// <summary>
		/// detail logic GAME_END
		/// </summary>
        public void Send_MENU_GAME_END( GameObject goFunc, byte byWin )
        {
            System.IO.BinaryWriter bw = NetSocket.Instance.GetSerialBuffer();
            // The body is the single byte byWin, passed on as given.
            bw.Write(byWin);

            NetSocket.Instance.SendData(HeadClass.SOCK_MENU, HeadEvent.MENU_GAME_END, this.gameObject, goFunc, "Recv_MENU_GAME_END");
		}

        public void Recv_MENU_GAME_END( NetRecv_Data recv_data )
        {
            NetRecvCallBack obj;
            if (NetSocket.Instance.m_dicRecvCallBack.TryGetValue(recv_data.m_Head, out obj) == true)
            {
                if (obj.m_ObjFunction != null)
                    obj.m_ObjFunction.SendMessage("Recv_MENU_GAME_END", recv_data.m_Data, SendMessageOptions.DontRequireReceiver);
            }
        }
		#endregion 
	}
}
