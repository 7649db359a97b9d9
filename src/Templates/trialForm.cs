using System.Windows.Forms;

namespace AddinExpress.AddIns.Templates
{
	/// <summary>
	/// The trial state read from the licence object, a buy link, OK to continue and Cancel.
	/// </summary>
	public class trialForm : aboutForm
	{
		public trialForm(RegistratorInfo info) : base(info)
		{
			this.Text = info.ProductName;
			this.CancelButton = this.AddButton("Cancel", DialogResult.Cancel);
		}

		protected override void AddText(RegistratorInfo info)
		{
			int days = (info.Licence as AdxCMRThread.CMRThreadClass)?.Property7 ?? 0;
			this.AddLabel(days > 0 ? string.Format("{0} days are left in your trial period.", days) : "Your trial period has expired.");
		}
	}
}
