/*
 * Hosts a transceiver's networking behind a form that shows the local endpoint, its connected
 * clients and the latest received message. On load the form reads the endpoint from the
 * transceiver's config, hooks its own DisplayMsg and ContentProcessing methods in as network
 * callbacks, and starts networking. Each received message is first handed to the transceiver, then
 * mirrored into the client list box by client name. The Start/Pause button and the two flags below
 * walk networking through start, pause and resume.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using UniExpCommon;
using UniExpTools;
namespace UniExpDataTransceiver
{
	public partial class UniExpDataTransceiver : Form
	{
		/// <summary>
		/// True while networking runs; together with IfToInit it picks which of the three actions
		/// Start_Pause takes.
		/// </summary>
		public bool IfStarted;
		/// <summary>
		/// Set to the loaded form in UniExpDataTransceiver_Load; stays null until then.
		/// </summary>
		public static UniExpDataTransceiver sUniExpDataTransceiver;
		public delegate void DisplayMsgDel(string MsgTxt);
		public UniExpTransceiver trans = new UniExpTransceiver();
		public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();
		/// <summary>
		/// True only until the first Start_Pause call, so Start is called once and later clicks use
		/// Pause or Resume.
		/// </summary>
		public bool IfToInit = true;

		public UniExpDataTransceiver()
		{
			InitializeComponent();
			MyTools.SetLanguage(this, typeof(UniExpDataTransceiver));
		}

		public void DisplayMsg(string MsgTxt)
		{
			// When called off the UI thread, the call is re-sent to the UI thread through Invoke
			// before the transceiver is used.
			if (this.InvokeRequired)
			{
				this.Invoke(new DisplayMsgDel(this.DisplayMsg), MsgTxt);
			}
			else
			{
				this.trans.DisplayMsg(MsgTxt);
			}
		}

		public delegate void ContentProcessingDel(string ContentTxt);

		public void ContentProcessing(string ContentTxt)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ContentProcessingDel(this.ContentProcessing), ContentTxt);
				return;
			}
			this.trans.ContentProcessing(ContentTxt);
			// Messages containing "ElapsedTime" are still processed but never replace the text
			// shown in RecentMsg.
			if (!ContentTxt.Contains("ElapsedTime"))
			{
				this.RecentMsg.Text = ContentTxt;
			}
			if (!string.IsNullOrEmpty(ContentTxt))
			{
				// A new client or a reply to a test rebuilds that client's list line from the
				// transceiver's ClientInfoList, so the shown estimated delay follows the latest
				// data.
				if (ContentTxt.Contains("NewClient#") || ContentTxt.Contains("ReplyTest#"))
				{
					string name = this.MyTools.GetValueByNameFromPairsText(ContentTxt, "Name");
					int I2 = 0;
					while (I2 < this.trans.ClientInfoList.Count)
					{
						if (this.trans.ClientInfoList[I2].ClientName == name)
						{
							break;
						}
						I2++;
					}
					// The loop ran to the end without a name match, so the message is reported and
					// the list box is left unchanged.
					if (I2 == this.trans.ClientInfoList.Count)
					{
						this.trans.DisplayMsg("Client is not found in the transceiver: " + name);
						return;
					}
					else
					{
						ClientInfo cli = this.trans.ClientInfoList[I2];
						// With domains d1 and d2 and a delay of 3.456, the line ends
						// ";InterestedData:d1;d2[EstimatedDelay:3.46 ms]"; the delay part is left
						// off when it is zero.
						string ClientInfoTxt = "Type:" + cli.ClientType + ";Name:" + cli.ClientName + ";IP:" + cli.ClientIP + ";Port:" + cli.ClientPort;
						if (cli.ClientDomains.Count > 0)
						{
							ClientInfoTxt = ClientInfoTxt + ";InterestedData:" + cli.ClientDomains[0];
							int I3 = 1;
							while (I3 < cli.ClientDomains.Count)
							{
								ClientInfoTxt = ClientInfoTxt + ";" + cli.ClientDomains[I3];
								I3++;
							}
						}
						if (cli.EstimatedDelay != 0.0)
						{
							ClientInfoTxt = ClientInfoTxt + "[EstimatedDelay:" + cli.EstimatedDelay.ToString("0.##") + " ms]";
						}
						I2 = 0;
						while (I2 < this.txtClientList.Items.Count)
						{
							// Matching on ":" + name + ";" finds the Name field, since Name is
							// always followed by ";IP" in these lines.
							if (this.txtClientList.Items[I2].ToString().Contains(":" + name + ";"))
							{
								this.txtClientList.Items.RemoveAt(I2);
							}
							I2++;
						}
						this.txtClientList.Items.Add(ClientInfoTxt);
					}
				}
				if (ContentTxt.Contains("RemoveClient#"))
				{
					string name = this.MyTools.GetValueByNameFromPairsText(ContentTxt, "Name");
					int I4 = 0;
					while (I4 < this.txtClientList.Items.Count)
					{
						if (this.txtClientList.Items[I4].ToString().Contains(":" + name + ";"))
						{
							this.txtClientList.Items.RemoveAt(I4);
						}
						I4++;
					}
					I4 = 0;
					while (I4 < this.trans.ClientInfoList.Count)
					{
						if (this.trans.ClientInfoList[I4].ClientName == name)
						{
							break;
						}
						I4++;
					}
					// If the transceiver still lists a client with this name, its line is rebuilt
					// and added back after the removal.
					if (I4 < this.trans.ClientInfoList.Count)
					{
						ClientInfo cli = this.trans.ClientInfoList[I4];
						string ClientInfoTxt = "Type:" + cli.ClientType + ";Name:" + cli.ClientName + ";IP:" + cli.ClientIP + ";Port:" + cli.ClientPort;
						if (cli.ClientDomains.Count > 0)
						{
							ClientInfoTxt = ClientInfoTxt + ";InterestedData:" + cli.ClientDomains[0];
							int I5 = 1;
							while (I5 < cli.ClientDomains.Count)
							{
								ClientInfoTxt = ClientInfoTxt + ";" + cli.ClientDomains[I5];
								I5++;
							}
						}
						if (cli.EstimatedDelay != 0.0)
						{
							ClientInfoTxt = ClientInfoTxt + "[EstimatedDelay:" + cli.EstimatedDelay.ToString("0.##") + " ms]";
						}
						this.txtClientList.Items.Add(ClientInfoTxt);
					}
				}
			}
		}

		private void btnStart_Pause_Click(object sender, EventArgs e)
		{
			this.Start_Pause();
		}

		private void Start_Pause()
		{
			if (this.IfToInit)
			{
				this.IfToInit = false;
				this.IfStarted = true;
				this.btnStart_Pause.Text = "停止收发";
				this.trans.NetProcessing.Start();
			}
			else if (!this.IfStarted)
			{
				this.IfStarted = true;
				this.btnStart_Pause.Text = "停止收发";
				this.trans.NetProcessing.Resume();
			}
			else
			{
				this.IfStarted = false;
				this.btnStart_Pause.Text = "开始收发";
				this.trans.NetProcessing.Pause();
			}
			this.btnStart_Pause.Refresh();
		}

		private void ExitBtn_Click(object sender, EventArgs e)
		{
			this.trans.NetProcessing.Stop();
			this.Dispose();
		}

		private void UniExpDataTransceiver_Load(object sender, EventArgs e)
		{
			// The result includes this process itself, so a count above one means another copy is
			// already running and this one quits.
			Process[] processes = Process.GetProcessesByName("UniExpDataTransceiver");
			if (processes.Length > 1)
			{
				Application.Exit();
				return;
			}
			this.txtDataTransceiverIP.Text = this.trans.NetProcessing.Config.DataTransceiverIP;
			this.txtDataTransceiverPort.Text = this.trans.NetProcessing.Config.DataTransceiverPort.ToString();
			this.Refresh();
			this.trans.SetLocalInfo(this.trans.NetProcessing.Config.DataTransceiverIP, this.trans.NetProcessing.Config.DataTransceiverPort);
			// The callbacks are hooked up before Start_Pause starts networking, so the first
			// messages already reach this form.
			this.trans.NetProcessing.DisplayMsg = new UniExpNetwork.ExternalMsgDisplay(this.DisplayMsg);
			this.trans.NetProcessing.ContentProcessing = new UniExpNetwork.ExternalContentProcessing(this.ContentProcessing);
			UniExpDataTransceiver.sUniExpDataTransceiver = this;
			this.Start_Pause();
		}

		private void txtClientList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.txtClientList.SelectedIndices.Count > 0)
			{
				this.toolTip_Status.Active = true;
				this.toolTip_Status.SetToolTip(this.txtClientList, this.txtClientList.Items[this.txtClientList.SelectedIndex].ToString());
			}
			else
			{
				this.toolTip_Status.Active = false;
			}
		}
	}
}
