/*
 * Runs the UniExpDataTransceiver form's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;
namespace UniExpDataTransceiver
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.Run(new UniExpDataTransceiver());
		}
	}
}
