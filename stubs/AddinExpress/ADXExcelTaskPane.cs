// Stand-in for the add-in framework (AddinExpress.XL): Excel task panes, one instance per Excel
// window, shown here as a plain form beside the host.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.XL
{
	public delegate void ADXBeforeTaskPaneInstanceCreateEventHandler(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e);
	public delegate void ADXAfterTaskPaneShowEventHandler(object sender, ADXAfterTaskPaneShowEventArgs e);
	public delegate void ADXAfterTaskPaneHideEventHandler(object sender, ADXAfterTaskPaneHideEventArgs e);
	public delegate void ADXLeaveEventHandler(object sender, ADXLeaveEventArgs e);

	[Flags]
	public enum ADXExcelAllowedDropPositions { Left = 1, Top = 2, Right = 4, Bottom = 8 }

	public enum ADXExcelTaskPanePosition { LeftPane, TopPane, RightPane, BottomPane }

	public class ADXBeforeTaskPaneInstanceCreateEventArgs : EventArgs
	{
		public bool Cancel { get; set; }
	}

	public class ADXAfterTaskPaneShowEventArgs : EventArgs
	{
	}

	public class ADXAfterTaskPaneHideEventArgs : EventArgs
	{
	}

	public class ADXLeaveEventArgs : EventArgs
	{
	}

	public class ADXExcelTaskPanesManager : Component
	{
		public ADXExcelTaskPanesManager(IContainer container)
		{
			container.Add(this);
		}

		public event ADXBeforeTaskPaneInstanceCreateEventHandler ADXBeforeTaskPaneInstanceCreate;

		public List<ADXExcelTaskPanesCollectionItem> Items { get; } = new List<ADXExcelTaskPanesCollectionItem>();
		/// <summary>The module that owns the panes; CreateTaskPanes finds it as the current instance.</summary>
		public void SetOwner(ADXAddinModule owner)
		{
		}

		/// <summary>Makes each pane for the active window by itself, unless a handler cancels it.</summary>
		internal void CreateTaskPanes()
		{
			foreach (ADXExcelTaskPanesCollectionItem item in this.Items)
			{
				var e = new ADXBeforeTaskPaneInstanceCreateEventArgs();
				this.ADXBeforeTaskPaneInstanceCreate?.Invoke(item, e);
				if (!e.Cancel)
					item.CreateTaskPane();
			}
		}
	}

	public class ADXExcelTaskPanesCollectionItem : Component
	{
		private readonly List<ADXExcelTaskPane> instances = new List<ADXExcelTaskPane>();

		public ADXExcelTaskPanesCollectionItem(IContainer container)
		{
			container.Add(this);
		}

		public ADXExcelAllowedDropPositions AllowedDropPositions { get; set; }
		public bool AlwaysShowHeader { get; set; }
		public bool CloseButton { get; set; }
		public bool IsDragDropAllowed { get; set; }
		public bool IsHiddenStateAllowed { get; set; }
		public ADXExcelTaskPanePosition Position { get; set; }
		public string TaskPaneClassName { get; set; }
		public bool UseOfficeThemeForBackground { get; set; }

		private static Excel._Application App => (Excel._Application)ADXAddinModule.CurrentInstance.HostApplication;

		/// <summary>The instance for the active Excel window, or null.</summary>
		public ADXExcelTaskPane TaskPaneInstance => this.instances.FirstOrDefault(p => App.ActiveWindow != null && p.HostHandle == (IntPtr)App.ActiveWindow.Hwnd);

		public List<ADXExcelTaskPane> TaskPaneInstances => this.instances;

		/// <summary>Makes an instance of TaskPaneClassName for the active window.</summary>
		internal void CreateTaskPane()
		{
			Type type = ADXAddinModule.CurrentInstance.GetType().Assembly.GetType(this.TaskPaneClassName, true);
			var pane = (ADXExcelTaskPane)Activator.CreateInstance(type);
			pane.HostHandle = (IntPtr)App.ActiveWindow.Hwnd;
			this.instances.Add(pane);
		}
	}

	public class ADXExcelTaskPane : Form
	{
		public delegate void ADXSplitterMoveEventHandler(object sender, ADXSplitterMoveEventArgs e);

		public class ADXSplitterMoveEventArgs : EventArgs
		{
			public ADXSplitterMoveEventArgs(Size newRegionSize)
			{
				this.NewRegionSize = newRegionSize;
			}

			public Size NewRegionSize { get; }
			public bool Cancel { get; set; }
		}

		public event ADXAfterTaskPaneShowEventHandler ADXAfterTaskPaneShow;
		public event ADXAfterTaskPaneHideEventHandler ADXAfterTaskPaneHide;
		public event ADXLeaveEventHandler ADXLeave;
		public event ADXSplitterMoveEventHandler ADXSplitterMove;

		/// <summary>The Hwnd of the Excel window the pane belongs to.</summary>
		internal IntPtr HostHandle { get; set; }

		public bool Active { get; private set; }

		/// <summary>Shows the pane docked at the right of the screen, as tall as the host's window.</summary>
		public new void Show()
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			this.StartPosition = FormStartPosition.Manual;
			this.SetBounds(area.Right - this.Width, area.Top, this.Width, area.Height);
			base.Show();
			this.ADXAfterTaskPaneShow?.Invoke(this, new ADXAfterTaskPaneShowEventArgs());
		}

		public new void Hide()
		{
			base.Hide();
			this.Active = false;
			this.ADXAfterTaskPaneHide?.Invoke(this, new ADXAfterTaskPaneHideEventArgs());
		}

		public new void Activate()
		{
			base.Activate();
			this.Active = true;
		}

		/// <summary>The pane loses the focus; it stays the active pane of its window until hidden.</summary>
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			this.ADXLeave?.Invoke(this, new ADXLeaveEventArgs());
		}

		/// <summary>The pane's close button hides it; the instance stays for the next show.</summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		/// <summary>Resizing the pane moves its splitter; a cancelled move keeps the old width.</summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (width != this.Width && this.ADXSplitterMove != null)
			{
				var e = new ADXSplitterMoveEventArgs(new Size(width, height));
				this.ADXSplitterMove(this, e);
				if (e.Cancel)
					width = this.Width;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}
	}
}
