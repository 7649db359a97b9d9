/*
 * Builds a fixed, auto-sized dialog from a RegistratorInfo: a bold product name, the text from
 * AddText, three links that open their target with Process.Start, and an OK button, placed one
 * under another. Subclasses change the text by overriding AddText and can add buttons after the
 * base constructor has run.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Templates
{
	/// <summary>The product name and version, its home page, support and buy links, and OK.</summary>
	public class aboutForm : Form
	{
		protected readonly FlowLayoutPanel Body = new FlowLayoutPanel();

		public aboutForm(RegistratorInfo info)
		{
			this.Text = "About " + info.ProductName;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// Controls appear in the order they are added, so the constructor's order of calls is
			// the dialog's layout.
			this.Body.FlowDirection = FlowDirection.TopDown;
			this.Body.AutoSize = true;
			this.Body.Padding = new Padding(12);
			this.Controls.Add(this.Body);
			this.AddLabel(info.ProductName).Font = new Font(this.Font, FontStyle.Bold);
			this.AddText(info);
			this.AddLink("Home page", info.HomePage);
			this.AddLink("Contact support", info.SupportMail);
			this.AddLink("Buy now", info.BuyPage);
			this.AcceptButton = this.AddButton("OK", DialogResult.OK);
		}

		/// <summary>
		/// This is called from the base constructor, so an override runs before the derived
		/// constructor's body. It may use only its argument, not fields that the derived
		/// constructor sets.
		/// </summary>
		protected virtual void AddText(RegistratorInfo info)
		{
			this.AddLabel("Version " + info.Version);
		}

		protected Label AddLabel(string text)
		{
			var label = new Label { Text = text, AutoSize = true };
			this.Body.Controls.Add(label);
			return label;
		}

		protected void AddLink(string text, string url)
		{
			var link = new LinkLabel { Text = text, AutoSize = true, Name = text };
			link.LinkClicked += (sender, e) => Process.Start(url);
			this.Body.Controls.Add(link);
		}

		protected Button AddButton(string text, DialogResult result)
		{
			var button = new Button { Text = text, DialogResult = result, Name = text };
			this.Body.Controls.Add(button);
			return button;
		}
	}
}
