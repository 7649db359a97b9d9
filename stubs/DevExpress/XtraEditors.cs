// Stand-in for the UI control library (DevExpress): editors, buttons, panels and message boxes,
// each handing on to its Windows Forms control.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
}

namespace DevExpress.XtraEditors
{
	/// <summary>The memo editor's settings, applied to it when initialisation ends.</summary>
	public class RepositoryItemMemoEdit : ISupportInitialize
	{
		private readonly MemoEdit owner;

		internal RepositoryItemMemoEdit(MemoEdit owner)
		{
			this.owner = owner;
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public BorderStyles BorderStyle { get; set; }
		public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;

		public void BeginInit()
		{
		}

		/// <summary>
		/// Settings take effect only here, when initialisation ends, unlike DevExpress, where a
		/// change to Properties shows at once; every border style but NoBorder becomes Fixed3D.
		/// </summary>
		public void EndInit()
		{
			if (this.Appearance.Options.UseFont)
				this.owner.Font = this.Appearance.Font;
			this.owner.BorderStyle = this.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
			this.owner.ScrollBars = this.ScrollBars;
		}
	}

	public class MemoEdit : TextBox
	{
		public MemoEdit()
		{
			this.Multiline = true;
			this.AcceptsReturn = true;
			this.Properties = new RepositoryItemMemoEdit(this);
		}

		public RepositoryItemMemoEdit Properties { get; }

		public object EditValue
		{
			get { return this.Text; }
			set { this.Text = Convert.ToString(value); }
		}

		public SuperToolTip SuperTip
		{
			set { ToolTipController.SetTip(this, value); }
		}
	}

	public class SimpleButton : Button
	{
		public SuperToolTip SuperTip
		{
			set { ToolTipController.SetTip(this, value); }
		}
	}

	/// <summary>A panel whose Appearance.BackColor is its back colour.</summary>
	public class PanelControl : Panel
	{
		public PanelControl()
		{
			this.Appearance.Changed += (sender, e) => this.BackColor = this.Appearance.BackColor;
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		/// <summary>
		/// Hides Panel.BorderStyle and is only stored: no border is drawn, unlike DevExpress's
		/// PanelControl.
		/// </summary>
		public new BorderStyles BorderStyle { get; set; }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}

	public class XtraUserControl : UserControl
	{
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}

	public static class XtraMessageBox
	{
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, caption, buttons, icon);
		}
	}
}
