/*
 * Dispatches each received text by its head, the part before the first '#'. NewClient registers a
 * client and sends it a timed Test. ReplyTest turns the echoed time into a delay, and RemoveClient
 * drops a client. Any other head is taken as a domain name and relayed. SetLocalInfo supplies the
 * endpoint that NetProcessing.Start binds.
 */
using System;
using System.Collections.Generic;
namespace UniExpCommon
{
	/// <summary>
	/// Keeps the registered clients, estimates their delays and relays each domain's data to the
	/// clients interested in it.
	/// </summary>
	public class UniExpTransceiver
	{
		public List<ClientInfo> ClientInfoList = new List<ClientInfo>();
		public UniExpNetwork NetProcessing = new UniExpNetwork();
		private UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

		public void SetLocalInfo(string IP, int Port)
		{
			this.NetProcessing.LocalIP = IP;
			this.NetProcessing.LocalPort = Port;
		}

		public void DisplayMsg(string MsgTxt)
		{
			Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + MsgTxt);
		}

		public void ContentProcessing(string ContentTxt)
		{
			// A text with no '#' is its own head, so it falls through to the relay branch.
			string head = ContentTxt.Split('#')[0];
			// Read once for every branch; it is an empty string when there is no Name key.
			string name = this.MyTools.GetValueByNameFromPairsText(ContentTxt, "Name");
			if (head == "NewClient")
			{
				// Dropping the same name first makes a repeated NewClient replace the entry rather
				// than add a second one.
				this.RemoveClient(name);
				ClientInfo cli = new ClientInfo();
				cli.ClientType = this.MyTools.GetValueByNameFromPairsText(ContentTxt, "Type");
				cli.ClientName = name;
				cli.ClientIP = this.MyTools.GetValueByNameFromPairsText(ContentTxt, "IP");
				// An empty or non-numeric Port throws FormatException here, so the client is not
				// added.
				cli.ClientPort = Convert.ToInt32(this.MyTools.GetValueByNameFromPairsText(ContentTxt, "Port"));
				int start = ContentTxt.IndexOf("InterestedData:");
				if (start >= 0)
				{
					// Everything after the marker is split, so the domain list must end the text:
					// ";InterestedData:Score;Other" gives Score and Other.
					string[] domains = ContentTxt.Substring(start + "InterestedData:".Length).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					cli.ClientDomains.AddRange(domains);
				}
				this.ClientInfoList.Add(cli);
				// The client echoes this tick count back under the ReplyTest head.
				this.NetProcessing.Send("Test#Name:" + name + ";Time:" + DateTime.Now.Ticks, cli.ClientIP, cli.ClientPort);
			}
			else if (head == "ReplyTest")
			{
				ClientInfo cli = this.FindClient(name);
				if (cli != null)
				{
					long sent = Convert.ToInt64(this.MyTools.GetValueByNameFromPairsText(ContentTxt, "Time"));
					// Ticks are 100 ns, so a 200,000-tick round trip is 20 ms and gives a 10 ms
					// delay.
					cli.EstimatedDelay = TimeSpan.FromTicks(DateTime.Now.Ticks - sent).TotalMilliseconds / 2.0;
				}
			}
			else if (head == "RemoveClient")
			{
				this.RemoveClient(name);
			}
			else
			{
				// The original text is sent unchanged to each client whose domain list holds the
				// head exactly, at most once per client.
				int I = 0;
				while (I < this.ClientInfoList.Count)
				{
					if (this.ClientInfoList[I].ClientDomains.Contains(head))
					{
						this.NetProcessing.Send(ContentTxt, this.ClientInfoList[I].ClientIP, this.ClientInfoList[I].ClientPort);
					}
					I++;
				}
			}
		}

		private ClientInfo FindClient(string Name)
		{
			// Returns the first exact name match, or null.
			return this.ClientInfoList.Find(delegate (ClientInfo cli) { return cli.ClientName == Name; });
		}

		private void RemoveClient(string Name)
		{
			// Removes every entry with that name; an unknown name changes nothing.
			this.ClientInfoList.RemoveAll(delegate (ClientInfo cli) { return cli.ClientName == Name; });
		}
	}
}
