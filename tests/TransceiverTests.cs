/*
 * Each test drives a real form through FormHost and checks its controls, its client list and the
 * datagrams it sends back. The exceptions are the second-copy check, which starts separate
 * processes; the language test, which runs in a second AppDomain; and the parser test, which calls
 * UniExpTools directly.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
namespace UniExpDataTransceiver.Tests
{
	public class TransceiverTests
	{
		[Fact]
		public void StartShowsConfiguredEndpointAndRuns()
		{
			using (FormHost host = new FormHost())
			{
				Assert.Equal("127.0.0.1", host.Ui(() => host.Form.txtDataTransceiverIP.Text));
				Assert.Equal(ConfigurationManager.AppSettings["DataTransceiverPort"], host.Ui(() => host.Form.txtDataTransceiverPort.Text));
				Assert.Equal("停止收发", host.Ui(() => host.Form.btnStart_Pause.Text));
				Assert.Equal("收发器IP:", host.Ui(() => host.Form.Label1.Text));
			}
			// A second copy started as the README says, while one runs, ends quietly.
			string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/bin/Debug/net48/");
			ProcessStartInfo start = new ProcessStartInfo(dir + "UniExpDataTransceiver", dir + "UniExpDataTransceiver.exe");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			Process first = Process.Start(start);
			try
			{
				// Blocking on the first output line makes sure the first copy is running before
				// the second starts.
				first.StandardOutput.ReadLine();
				Process second = Process.Start(start);
				// The second copy must write nothing and exit with code 0.
				Assert.Equal("", second.StandardOutput.ReadToEnd());
				second.WaitForExit();
				Assert.Equal(0, second.ExitCode);
			}
			finally
			{
				// Runs even when an assertion fails, so no process is left behind.
				first.Kill();
			}
		}

		[Fact]
		public void NewClientIsListedTestedAndReplacedBySameName()
		{
			using (FormHost host = new FormHost())
			{
				host.Register("A", "Other");
				// The second registration of A still gets a Test reply.
				Assert.StartsWith("Test#Name:A;Time:", host.Register("A", "Score;Other"));
				// A single row shows the newer domain list.
				Assert.Equal("Type:Exp;Name:A;IP:127.0.0.1;Port:" + host.ClientPort + ";InterestedData:Score;Other", host.Rows());
				Assert.Equal(1, host.Ui(() => host.Form.trans.ClientInfoList.Count));
			}
		}

		[Fact]
		public void ReplyTestSetsDelayAndUnknownNameChangesNothing()
		{
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			using (FormHost host = new FormHost())
			{
				// Prefixing "Reply" to the received "Test#Name:A;Time:…" gives
				// "ReplyTest#Name:A;Time:…", an echo of the same tick count.
				host.Send("Reply" + host.Register("A", "Score"));
				string rows = host.Rows();
				Assert.Contains("[EstimatedDelay:", rows);
				host.Send("ReplyTest#Name:Nobody;Time:1");
				// A ReplyTest for an unknown name must leave the rows as they were.
				Assert.Equal(rows, host.Rows());
				Assert.Contains("Client is not found in the transceiver: Nobody", output.ToString());
			}
		}

		[Fact]
		public void RemoveClientDropsOnlyThatClient()
		{
			using (FormHost host = new FormHost())
			{
				host.Register("A", "Score");
				host.Register("B", "Score");
				host.Send("RemoveClient#Name:A");
				// Only B's row remains.
				Assert.StartsWith("Type:Exp;Name:B;", host.Rows());
				Assert.Equal(1, host.Ui(() => host.Form.trans.ClientInfoList.Count));
			}
		}

		[Fact]
		public void DataGoesUnchangedToInterestedClientsOnly()
		{
			using (FormHost host = new FormHost())
			using (UdpClient other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				// The short timeout makes the expected SocketException at the end arrive quickly.
				other.Client.ReceiveTimeout = 500;
				IPEndPoint remote = null;
				host.Register("A", "Score;ElapsedTime");
				host.Send("NewClient#Type:Exp;Name:B;IP:127.0.0.1;Port:" + ((IPEndPoint)other.Client.LocalEndPoint).Port + ";InterestedData:Other");
				// This drains B's Test message, so a later receive can only see relayed data.
				other.Receive(ref remote);
				host.Send("Score#Value:3");
				Assert.Equal("Score#Value:3", host.Receive());
				host.Send("ElapsedTime#Value:12.5");
				Assert.Equal("ElapsedTime#Value:12.5", host.Receive());
				// A timeout proves that B, interested only in Other, got neither datagram.
				Assert.Throws<SocketException>(() => other.Receive(ref remote));
				// The recent-message box is expected to still hold the Score text after
				// ElapsedTime was relayed.
				Assert.Equal("Score#Value:3", host.Ui(() => host.Form.RecentMsg.Text));
			}
		}

		[Fact]
		public void PausedDatagramsAreDroppedUntilResume()
		{
			using (FormHost host = new FormHost())
			{
				// The first click must change the button text, and the NewClient sent after it
				// must leave no row.
				Assert.Equal("开始收发", host.Ui(() => { host.Form.btnStart_Pause.PerformClick(); return host.Form.btnStart_Pause.Text; }));
				host.Send("NewClient#Type:Exp;Name:A;IP:127.0.0.1;Port:" + host.ClientPort + ";InterestedData:Score");
				Assert.Equal("", host.Rows());
				Assert.Equal("停止收发", host.Ui(() => { host.Form.btnStart_Pause.PerformClick(); return host.Form.btnStart_Pause.Text; }));
				// After the second click, a registration is handled again and answered with a
				// Test.
				Assert.StartsWith("Test#Name:A;", host.Register("A", "Score"));
				Assert.Contains("Name:A;", host.Rows());
			}
		}

		[Fact]
		public void ExitWhileDataArrivesDisposesFormAndClosesSocket()
		{
			using (FormHost host = new FormHost())
			{
				host.Register("A", "Score");
				int I = 0;
				// Fifty datagrams are still arriving while the exit click runs.
				while (I < 50)
				{
					host.Send("Score#Value:" + I);
					I++;
				}
				host.Form.Invoke(new Action(host.Form.ExitBtn.PerformClick));
				Assert.True(host.Form.IsDisposed);
				// Binding the transceiver's port would throw if the form's exit had not released
				// it.
				new UdpClient(new IPEndPoint(IPAddress.Loopback, host.Form.trans.NetProcessing.LocalPort)).Close();
			}
		}

		[Fact]
		public void SelectedRowBecomesTooltip()
		{
			using (FormHost host = new FormHost())
			{
				host.Register("A", "Score");
				string row = host.Rows();
				// The tooltip is a private field, so it is read by reflection.
				ToolTip tip = (ToolTip)typeof(UniExpDataTransceiver).GetField("toolTip_Status", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Form);
				Assert.Equal(row, host.Ui(() => { host.Form.txtClientList.SelectedIndex = 0; return tip.GetToolTip(host.Form.txtClientList); }));
			}
		}

		[Fact]
		public void LanguageEnShowsEnglishTexts()
		{
			// Mono reads the config once a process, so the edited copy is given to a new domain.
			AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
			setup.ConfigurationFile = Path.GetTempFileName();
			// The copied config differs only in having "en" wherever "zh-CN" stood.
			File.WriteAllText(setup.ConfigurationFile, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("zh-CN", "en"));
			AppDomain domain = AppDomain.CreateDomain("en", null, setup);
			domain.DoCallBack(TransceiverTests.ReadTexts);
			// The texts come back through domain data, because the callback runs inside the other
			// domain.
			Assert.Equal("Transceiver IP:|Exit", domain.GetData("Texts"));
			AppDomain.Unload(domain);
		}

		/// <summary>
		/// Static, so DoCallBack can run it in the other domain without this instance.
		/// </summary>
		private static void ReadTexts()
		{
			using (FormHost host = new FormHost())
			{
				AppDomain.CurrentDomain.SetData("Texts", host.Ui(() => host.Form.Label1.Text + "|" + host.Form.ExitBtn.Text));
			}
		}

		[Fact]
		public void ParserReadsExactKeysOnly()
		{
			UniExpTools.UniExpTools tools = new UniExpTools.UniExpTools();
			// A key that is absent gives an empty string.
			Assert.Equal("", tools.GetValueByNameFromPairsText("Test#Name:A;Time:1", "Port"));
			// "ClientName" is not "Name", because the whole text before the colon must match.
			Assert.Equal("A", tools.GetValueByNameFromPairsText("X#ClientName:B;Name:A", "Name"));
			// With no '#', IndexOf gives -1, and adding 1 makes the pairs start at 0.
			Assert.Equal("A", tools.GetValueByNameFromPairsText("Name:A", "Name"));
		}
	}
}
