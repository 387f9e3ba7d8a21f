using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
namespace UniExpTools
{
	public class UniExpTools
	{
		/// <summary>
		/// The value of exactly the key Name in "Head#Key:Value;Key:Value;...", or an empty string.
		/// </summary>
		public string GetValueByNameFromPairsText(string PairsTxt, string Name)
		{
			string[] pairs = PairsTxt.Substring(PairsTxt.IndexOf('#') + 1).Split(';');
			int I = 0;
			while (I < pairs.Length)
			{
				int colon = pairs[I].IndexOf(':');
				if (colon >= 0 && pairs[I].Substring(0, colon) == Name)
				{
					return pairs[I].Substring(colon + 1);
				}
				I++;
			}
			return "";
		}

		/// <summary>
		/// Applies the resources of FormType to the form and all its controls in the configured
		/// Language; an empty Language keeps the system's culture.
		/// </summary>
		public void SetLanguage(Form form, System.Type FormType)
		{
			string language = ConfigurationManager.AppSettings["Language"];
			if (!string.IsNullOrEmpty(language))
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
			}
			ComponentResourceManager resources = new ComponentResourceManager(FormType);
			resources.ApplyResources(form, "$this");
			this.ApplyToControls(form.Controls, resources);
		}

		private void ApplyToControls(Control.ControlCollection controls, ComponentResourceManager resources)
		{
			int I = 0;
			while (I < controls.Count)
			{
				resources.ApplyResources(controls[I], controls[I].Name);
				this.ApplyToControls(controls[I].Controls, resources);
				I++;
			}
		}
	}
}
