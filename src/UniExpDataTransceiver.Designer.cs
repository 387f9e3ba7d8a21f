using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace UniExpDataTransceiver
{
	public partial class UniExpDataTransceiver : Form
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UniExpDataTransceiver));
			this.RecentMsg = new System.Windows.Forms.Label();
			this.btnStart_Pause = new System.Windows.Forms.Button();
			this.txtClientList = new System.Windows.Forms.ListBox();
			this.Label4 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.txtDataTransceiverPort = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.txtDataTransceiverIP = new System.Windows.Forms.TextBox();
			this.ExitBtn = new System.Windows.Forms.Button();
			this.Label6 = new System.Windows.Forms.Label();
			this.toolTip_Status = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			resources.ApplyResources(this.RecentMsg, "RecentMsg");
			this.RecentMsg.Name = "RecentMsg";
			this.toolTip_Status.SetToolTip(this.RecentMsg, resources.GetString("RecentMsg.ToolTip"));
			resources.ApplyResources(this.btnStart_Pause, "btnStart_Pause");
			this.btnStart_Pause.Name = "btnStart_Pause";
			this.toolTip_Status.SetToolTip(this.btnStart_Pause, resources.GetString("btnStart_Pause.ToolTip"));
			this.btnStart_Pause.UseVisualStyleBackColor = true;
			this.btnStart_Pause.Click += new System.EventHandler(this.btnStart_Pause_Click);
			resources.ApplyResources(this.txtClientList, "txtClientList");
			this.txtClientList.FormattingEnabled = true;
			this.txtClientList.Name = "txtClientList";
			this.toolTip_Status.SetToolTip(this.txtClientList, resources.GetString("txtClientList.ToolTip"));
			this.txtClientList.SelectedIndexChanged += new System.EventHandler(this.txtClientList_SelectedIndexChanged);
			resources.ApplyResources(this.Label4, "Label4");
			this.Label4.Name = "Label4";
			this.toolTip_Status.SetToolTip(this.Label4, resources.GetString("Label4.ToolTip"));
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			this.toolTip_Status.SetToolTip(this.Label2, resources.GetString("Label2.ToolTip"));
			resources.ApplyResources(this.txtDataTransceiverPort, "txtDataTransceiverPort");
			this.txtDataTransceiverPort.Name = "txtDataTransceiverPort";
			this.toolTip_Status.SetToolTip(this.txtDataTransceiverPort, resources.GetString("txtDataTransceiverPort.ToolTip"));
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			this.toolTip_Status.SetToolTip(this.Label1, resources.GetString("Label1.ToolTip"));
			resources.ApplyResources(this.txtDataTransceiverIP, "txtDataTransceiverIP");
			this.txtDataTransceiverIP.Name = "txtDataTransceiverIP";
			this.toolTip_Status.SetToolTip(this.txtDataTransceiverIP, resources.GetString("txtDataTransceiverIP.ToolTip"));
			resources.ApplyResources(this.ExitBtn, "ExitBtn");
			this.ExitBtn.Name = "ExitBtn";
			this.toolTip_Status.SetToolTip(this.ExitBtn, resources.GetString("ExitBtn.ToolTip"));
			this.ExitBtn.UseVisualStyleBackColor = true;
			this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
			resources.ApplyResources(this.Label6, "Label6");
			this.Label6.Name = "Label6";
			this.toolTip_Status.SetToolTip(this.Label6, resources.GetString("Label6.ToolTip"));
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ExitBtn);
			this.Controls.Add(this.Label6);
			this.Controls.Add(this.RecentMsg);
			this.Controls.Add(this.btnStart_Pause);
			this.Controls.Add(this.txtClientList);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.txtDataTransceiverPort);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.txtDataTransceiverIP);
			this.Name = "UniExpDataTransceiver";
			this.toolTip_Status.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.UniExpDataTransceiver_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private IContainer components;
		internal Label RecentMsg;
		internal Button btnStart_Pause;
		internal ListBox txtClientList;
		internal Label Label4;
		internal Label Label2;
		internal TextBox txtDataTransceiverPort;
		internal Label Label1;
		internal TextBox txtDataTransceiverIP;
		internal Button ExitBtn;
		internal Label Label6;
		private ToolTip toolTip_Status;
	}
}
