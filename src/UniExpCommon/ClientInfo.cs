using System.Collections.Generic;
namespace UniExpCommon
{
	/// <summary>
	/// A client registered with the transceiver by a NewClient message.
	/// </summary>
	public class ClientInfo
	{
		public string ClientType;
		public string ClientName;
		public string ClientIP;
		public int ClientPort;
		public List<string> ClientDomains = new List<string>();
		// Half the round trip of the Test message, in milliseconds; zero until the ReplyTest.
		public double EstimatedDelay;
	}
}
