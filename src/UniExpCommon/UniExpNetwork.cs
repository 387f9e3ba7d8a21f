using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
namespace UniExpCommon
{
	/// <summary>
	/// A UDP socket on the local endpoint whose receive thread hands every datagram's text to
	/// ContentProcessing. Status goes to DisplayMsg; nothing is thrown at the caller.
	/// </summary>
	public class UniExpNetwork
	{
		public delegate void ExternalMsgDisplay(string MsgTxt);
		public delegate void ExternalContentProcessing(string ContentTxt);
		public ExternalMsgDisplay DisplayMsg;
		public ExternalContentProcessing ContentProcessing;
		public NetConfig Config = new NetConfig();
		public string LocalIP;
		public int LocalPort;
		private UdpClient Udp;
		private volatile bool IfPaused;
		private volatile bool IfStopped;

		public void Start()
		{
			try
			{
				// Mono lets sockets share a port unless the address is exclusive.
				this.Udp = new UdpClient(AddressFamily.InterNetwork);
				this.Udp.ExclusiveAddressUse = true;
				this.Udp.Client.Bind(new IPEndPoint(IPAddress.Parse(this.LocalIP), this.LocalPort));
			}
			catch (SocketException ex)
			{
				this.DisplayMsg("Cannot listen on " + this.LocalIP + ":" + this.LocalPort + " (port already taken?): " + ex.Message);
				return;
			}
			Thread receiveThread = new Thread(new ThreadStart(this.ReceiveLoop));
			receiveThread.IsBackground = true;
			receiveThread.Start();
			this.DisplayMsg("Listening on " + this.LocalIP + ":" + this.LocalPort);
		}

		public void Pause()
		{
			this.IfPaused = true;
			this.DisplayMsg("Paused");
		}

		public void Resume()
		{
			this.IfPaused = false;
			this.DisplayMsg("Resumed");
		}

		/// <summary>
		/// Closes the socket, which ends the receive thread. It does not wait for the thread, which may
		/// itself be waiting on the caller's UI thread.
		/// </summary>
		public void Stop()
		{
			this.IfStopped = true;
			if (this.Udp != null)
			{
				this.Udp.Close();
			}
			this.DisplayMsg("Stopped");
		}

		public void Send(string Txt, string IP, int Port)
		{
			byte[] data = Encoding.UTF8.GetBytes(Txt);
			this.Udp.Send(data, data.Length, IP, Port);
		}

		private void ReceiveLoop()
		{
			IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
			while (!this.IfStopped)
			{
				try
				{
					string txt = Encoding.UTF8.GetString(this.Udp.Receive(ref remote));
					if (!this.IfPaused && !this.IfStopped)
					{
						this.ContentProcessing(txt);
					}
				}
				catch (Exception ex)
				{
					// Stop's closed socket ends the thread; other faults skip this datagram.
					if (!this.IfStopped && !(ex is ThreadAbortException))
					{
						Console.WriteLine("Datagram not processed: " + ex.Message);
					}
				}
			}
		}
	}
}
