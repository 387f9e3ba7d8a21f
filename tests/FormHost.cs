/*
 * Starts the form on its own STA thread and message loop, then waits until the form is shown. It
 * then plays a client through a loopback UDP socket on a free port. Ui runs reads on the form's
 * thread. Register sends a NewClient and returns the first reply. Dispose exits the form if it is
 * still open and closes the socket.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using UniExpCommon;
namespace UniExpDataTransceiver.Tests
{
	/// <summary>
	/// Runs the form as Main does, on its own UI thread, and plays a client on a UDP socket of 127.0.0.1.
	/// </summary>
	public class FormHost : IDisposable
	{
		public UniExpDataTransceiver Form;
		/// <summary>
		/// Port 0 lets the system pick a free port, which is read back below.
		/// </summary>
		public UdpClient Client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
		public int ClientPort;

		public FormHost()
		{
			ManualResetEvent shown = new ManualResetEvent(false);
			Thread ui = new Thread(delegate ()
			{
				this.Form = new UniExpDataTransceiver();
				this.Form.Shown += delegate { shown.Set(); };
				Application.Run(this.Form);
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			// Form is assigned on the UI thread, so callers need this wait before using it.
			shown.WaitOne(20000);
			this.ClientPort = ((IPEndPoint)this.Client.Client.LocalEndPoint).Port;
			// A missing reply then throws SocketException after two seconds instead of blocking
			// the test.
			this.Client.Client.ReceiveTimeout = 2000;
		}

		public T Ui<T>(Func<T> read)
		{
			// Controls must be read on the thread that owns them; Invoke returns object, hence the
			// cast.
			return (T)this.Form.Invoke(read);
		}

		public void Send(string Txt)
		{
			byte[] data = Encoding.UTF8.GetBytes(Txt);
			this.Client.Send(data, data.Length, "127.0.0.1", new NetConfig().DataTransceiverPort);
		}

		public string Receive()
		{
			IPEndPoint remote = null;
			return Encoding.UTF8.GetString(this.Client.Receive(ref remote));
		}

		public string Register(string Name, string Domains)
		{
			this.Send("NewClient#Type:Exp;Name:" + Name + ";IP:127.0.0.1;Port:" + this.ClientPort + ";InterestedData:" + Domains);
			return this.Receive();
		}

		/// <summary>The client list's rows once the form has handled everything sent so far.</summary>
		public string Rows()
		{
			// Nothing signals when a datagram has been handled, so a fixed pause stands in for
			// that.
			Thread.Sleep(300);
			return this.Ui(() => string.Join("\n", this.Form.txtClientList.Items.Cast<object>()));
		}

		public void Dispose()
		{
			// Invoke on a form that a test already exited would throw.
			if (!this.Form.IsDisposed)
			{
				this.Form.Invoke(new Action(this.Form.ExitBtn.PerformClick));
			}
			this.Client.Close();
		}
	}
}
