using System;
using System.Configuration;
namespace UniExpCommon
{
	/// <summary>
	/// The transceiver's endpoint, read from the appSettings of the program's config file.
	/// </summary>
	public class NetConfig
	{
		public string DataTransceiverIP = ConfigurationManager.AppSettings["DataTransceiverIP"];
		public int DataTransceiverPort = Convert.ToInt32(ConfigurationManager.AppSettings["DataTransceiverPort"]);
	}
}
