using UnityEngine;

namespace _KW_
{
	/// <summary>
	/// Base of Mng_Network. Each frame, on the main thread, it hands on the connect result and every
	/// packet NetSocket has received: a packet goes to the callback kept for its head, which is then
	/// dropped, and a packet nobody asked for goes to OnPrcNetRecvPacket.
	/// </summary>
	public class NetBase : MonoBehaviour
	{
		float m_fWaitTime = 0.0f;
		bool m_bWaitRecv = false;

		public void Update()
		{
			int nRet;
			GameObject goConnect;
			if (NetSocket.Instance.TakeConnectResult(out nRet, out goConnect))
			{
				if (goConnect != null)
					goConnect.SendMessage("OnConnectServer", nRet, SendMessageOptions.DontRequireReceiver);
				gameObject.SendMessage("OnConnectServer", nRet, SendMessageOptions.DontRequireReceiver);
			}

			NetBufferProc proc;
			while (NetSocket.Instance.TakeRecvPacket(out proc))
			{
				NetRecv_Data recv_data = new NetRecv_Data();
				recv_data.m_Head = new NetHead();
				recv_data.m_Head.m_Class = proc.m_Class;
				recv_data.m_Head.m_Event = proc.m_Event;
				recv_data.m_Data = proc.m_br;

				NetRecvCallBack obj;
				if (NetSocket.Instance.m_dicRecvCallBack.TryGetValue(recv_data.m_Head, out obj))
				{
					if (obj.m_ObjCallBack != null)
						obj.m_ObjCallBack.SendMessage(obj.m_Func, recv_data, SendMessageOptions.DontRequireReceiver);
					NetSocket.Instance.m_dicRecvCallBack.Remove(recv_data.m_Head);
				}
				else
				{
					OnPrcNetRecvPacket(recv_data);
				}
				proc.CloseStream();
			}

			// A reply that takes longer than NET_WAIT_TIME is reported as a wait.
			if (NetSocket.Instance.m_dicRecvCallBack.Count > 0)
			{
				m_fWaitTime += Time.deltaTime;
				if (!m_bWaitRecv && m_fWaitTime > NetSetting.NET_WAIT_TIME)
				{
					m_bWaitRecv = true;
					OnWaitRecv_Start();
				}
			}
			else
			{
				m_fWaitTime = 0.0f;
				if (m_bWaitRecv)
				{
					m_bWaitRecv = false;
					OnWaitRecv_End();
				}
			}
		}

		public virtual void OnPrcNetRecvPacket(NetRecv_Data recv_data)
		{
		}

		public virtual void OnWaitRecv_Start()
		{
		}

		public virtual void OnWaitRecv_End()
		{
		}
	}
}
