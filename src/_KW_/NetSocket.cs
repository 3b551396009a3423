using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace _KW_
{
	/// <summary>
	/// The client's TCP connection. A request goes out as the 6-byte head (class, event, size with
	/// the head) and its body; the request's callback is kept by its head until the reply comes.
	/// Connecting and reading run off the main thread; their results wait in a queue for NetBase.
	/// </summary>
	public class NetSocket
	{
		static NetSocket ms_Instance;

		public Dictionary<NetHead, NetRecvCallBack> m_dicRecvCallBack = new Dictionary<NetHead, NetRecvCallBack>(new NetHead_Equal());

		TcpClient m_Client;
		NetworkStream m_Stream;
		MemoryStream m_msSend = new MemoryStream();
		readonly Queue<NetBufferProc> m_RecvQueue = new Queue<NetBufferProc>();
		readonly object m_Lock = new object();
		bool m_bConnectDone = false;
		int m_nConnectResult;
		GameObject m_goConnect;

		public const int CONNECT_TIMEOUT_MS = 5000;

		public static NetSocket Instance
		{
			get
			{
				if (ms_Instance == null)
					ms_Instance = new NetSocket();
				return ms_Instance;
			}
		}

		/// <summary>
		/// The result, 0 or ERROR_CONNECT_FAIL, reaches go and Mng_Network as OnConnectServer on a
		/// later frame.
		/// </summary>
		public void ConnectServer(string szIP, int nPort, GameObject go)
		{
			TcpClient client = new TcpClient();
			lock (m_Lock)
			{
				m_Client = client;
				m_goConnect = go;
				m_bConnectDone = false;
			}

			Thread thread = new Thread(() => ConnectProc(client, szIP, nPort));
			thread.IsBackground = true;
			thread.Start();
		}

		void ConnectProc(TcpClient client, string szIP, int nPort)
		{
			bool bConnected = false;
			try
			{
				bConnected = client.ConnectAsync(szIP, nPort).Wait(CONNECT_TIMEOUT_MS);
			}
			catch (System.Exception)
			{
			}

			lock (m_Lock)
			{
				if (client != m_Client)
					return;
				if (bConnected)
					m_Stream = client.GetStream();
				else
					client.Close();
				m_nConnectResult = bConnected ? KW_ERROR.ERROR_SUCCESS : KW_ERROR.ERROR_CONNECT_FAIL;
				m_bConnectDone = true;
			}

			if (bConnected)
				RecvProc(client);
		}

		void RecvProc(TcpClient client)
		{
			BinaryReader br = new BinaryReader(client.GetStream());
			try
			{
				while (true)
				{
					NetBufferProc proc = new NetBufferProc();
					proc.CopyRecvBuffKW(br);
					lock (m_Lock)
					{
						if (client != m_Client)
							return;
						m_RecvQueue.Enqueue(proc);
					}
				}
			}
			catch (System.Exception)
			{
				// The connection closed.
			}
		}

		public void Disconnect()
		{
			lock (m_Lock)
			{
				if (m_Client != null)
					m_Client.Close();
				m_Client = null;
				m_Stream = null;
				m_bConnectDone = false;
				m_RecvQueue.Clear();
			}
			m_dicRecvCallBack.Clear();
		}

		/// <summary>
		/// A fresh writer for the body of the next SendData.
		/// </summary>
		public BinaryWriter GetSerialBuffer()
		{
			m_msSend = new MemoryStream();
			return new BinaryWriter(m_msSend);
		}

		public void SendData(byte h, byte l, GameObject goCallBack, GameObject goFunc, string szFunc)
		{
			byte[] body = m_msSend.ToArray();
			m_msSend = new MemoryStream();

			NetworkStream stream;
			lock (m_Lock)
				stream = m_Stream;
			if (stream == null)
			{
				Debug.LogWarning("NetSocket: not connected, request " + h + "/" + l + " not sent");
				return;
			}

			NetHead head = new NetHead();
			head.m_Class = h;
			head.m_Event = l;
			NetRecvCallBack callBack = new NetRecvCallBack();
			callBack.m_ObjCallBack = goCallBack;
			callBack.m_ObjFunction = goFunc;
			callBack.m_Func = szFunc;
			m_dicRecvCallBack[head] = callBack;

			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			NetStreamBuffer.WriteHead(bw, h, l, (uint)(6 + body.Length));
			bw.Write(body);
			try
			{
				byte[] packet = ms.ToArray();
				stream.Write(packet, 0, packet.Length);
			}
			catch (System.Exception e)
			{
				m_dicRecvCallBack.Remove(head);
				Debug.LogError("NetSocket: send failed: " + e.Message);
			}
		}

		/// <summary>
		/// The connect result once it is known, to the main thread; each result is taken once.
		/// </summary>
		public bool TakeConnectResult(out int nRet, out GameObject go)
		{
			lock (m_Lock)
			{
				nRet = m_nConnectResult;
				go = m_goConnect;
				bool bDone = m_bConnectDone;
				m_bConnectDone = false;
				return bDone;
			}
		}

		public bool TakeRecvPacket(out NetBufferProc proc)
		{
			lock (m_Lock)
			{
				proc = m_RecvQueue.Count > 0 ? m_RecvQueue.Dequeue() : null;
				return proc != null;
			}
		}
	}
}
