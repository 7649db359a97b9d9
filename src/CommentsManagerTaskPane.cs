/*
 * Hosts the Excel task pane, which lazily creates one MainControls child that fills the pane and
 * forwards Excel events and theme changes to it. The child is created on Load or on the first
 * show, whichever comes first. Every forwarding method checks it for null, so calls that arrive
 * before it exists do nothing. Selection and command-bar updates are also dropped while the pane
 * is hidden. Widths are scaled from a 96-DPI base so the minimum pane width keeps the same
 * physical size on high-DPI screens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

using DevExpress.LookAndFeel;
using AddinExpress.XL;

namespace AddinExpress.AddIns.xlCommentsManager
{
	#region ADX_AddIn_TaskPane
	public class CommentsManagerTaskPane : ADXExcelTaskPane
	{
		private System.ComponentModel.IContainer components;
		internal MainControls mainControls = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentsManagerTaskPane));
			this.SuspendLayout();
			// 
			// CommentsManagerTaskPane
			// 
			this.ClientSize = new System.Drawing.Size(300, 300);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "CommentsManagerTaskPane";
			this.Text = "Comments Manager for Microsoft Excel";
			this.ADXAfterTaskPaneShow += new AddinExpress.XL.ADXAfterTaskPaneShowEventHandler(this.CommentsManagerTaskPane_ADXAfterTaskPaneShow);
			this.ADXAfterTaskPaneHide += new AddinExpress.XL.ADXAfterTaskPaneHideEventHandler(this.CommentsManagerTaskPane_ADXAfterTaskPaneHide);
			this.ADXLeave += new ADXLeaveEventHandler(this.CommentsManagerTaskPane_ADXLeave);
			this.ADXSplitterMove += new AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.CommentsManagerTaskPane_ADXSplitterMove);
			this.Load += new System.EventHandler( this.CommentsManagerTaskPane_Load);
			this.ResumeLayout(false);
		}
		public CommentsManagerTaskPane()
		{
			InitializeComponent();

			// Replaces the 300-pixel designer width with the minimum width scaled for the screen
			// DPI; at 120 DPI this gives 375 pixels.
			this.ClientSize = new System.Drawing.Size(GetSizeFromDpiInt(Consts.MinTaskPaneWidth), 300);
		}
		
		private int GetSizeFromDpiInt(int BaseSize)
		{
			Graphics g = this.CreateGraphics();
			int ret = GetSizeFromDpiInt(g, BaseSize);
			g.Dispose();
			return ret;
		}
		private int GetSizeFromDpiInt(Graphics g, int BaseSize)
		{
			// Scales linearly from 96 DPI and rounds to the nearest integer: a base of 300 at 144
			// DPI becomes 450.
			float size = BaseSize * (g.DpiX / 96.0f);
			return Convert.ToInt32(size);
		}

		private void CreateMainControls()
		{
			// The guard lets Load and each later show reuse the same instance instead of adding
			// another child.
			if (this.mainControls == null)
			{
				this.mainControls = new MainControls();
				this.mainControls.Parent = this;
				this.mainControls.Dock = System.Windows.Forms.DockStyle.Fill;
			}
		}

		private void CommentsManagerTaskPane_ADXAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
		{
		}

		private void CommentsManagerTaskPane_ADXAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
		{
			this.CreateMainControls();
			if (this.mainControls != null)
			{
				// Runs on every show, not only the first, so toolbar state, enabled controls and
				// saved settings are refreshed each time the pane appears.
				this.mainControls.SetToolBarButtonsEnabled();
				this.mainControls.CheckControlsEnabled();
				this.mainControls.RestoreFormSettings();
			}
		}

		private void CommentsManagerTaskPane_ADXSplitterMove(object sender, AddinExpress.XL.ADXExcelTaskPane.ADXSplitterMoveEventArgs e)
		{
			int minSize = GetSizeFromDpiInt(Consts.MinTaskPaneWidth);
			Size paneSize = e.NewRegionSize;
			if (paneSize.Width < minSize)
			{
				// Cancels only when the new width is below the scaled minimum and also narrower
				// than the current pane. For example, at 96 DPI a drag to 250 from a 320-wide pane
				// is cancelled.
				if (this.Width - e.NewRegionSize.Width > 0)
				{
					e.Cancel = true;
				}
			}
		}

		private void CommentsManagerTaskPane_Load(object sender, System.EventArgs e)
		{
			this.Text = Consts.ProductName;
			this.CreateMainControls();
		}

		public void ExcelSelectionChange()
		{
			if (!this.Visible)
				return;
			if (mainControls != null)
			{
				mainControls.ExcelSelectionChange();
			}
		}

		public void ExcelCommandBarsOnUpdate()
		{
			if (!this.Visible)
				return;
			if (mainControls != null)
			{
				mainControls.ExcelCommandBarsOnUpdate();
			}
		}

		private void CommentsManagerTaskPane_ADXLeave(object sender, ADXLeaveEventArgs e)
		{
			if (mainControls != null)
			{
				mainControls.PaneFocusLeave();
			}
		}
		public void ChangeSkin(MSO.OfficeColorScheme theme)
		{
			if (mainControls != null)
			{
				mainControls.ChangeSkin(theme);
			}
		}
	}
	#endregion ADX_AddIn_TaskPane
}
