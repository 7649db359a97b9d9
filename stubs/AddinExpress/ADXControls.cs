// Stand-in for the add-in framework (AddinExpress.MSO): ribbon and command bar controls, and the
// component that hands on Excel's application events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.MSO
{
	public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
	public delegate void ADXClick_EventHandler(object sender);
	public delegate void ADXExcelSheet_EventHandler(object sender, object sheet, object range);
	public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
	public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);

	public enum ADXRibbons { xmlExcelWorkbookRibbon = 1 }

	public enum ADXRibbonXControlSize { RibbonControlSizeRegular, RibbonControlSizeLarge }

	public enum ADXMsoButtonStyle { msoButtonAutomatic, msoButtonIcon, msoButtonCaption, msoButtonIconAndCaption }

	public enum ADXMsoButtonState { msoButtonUp, msoButtonDown }

	public interface IRibbonControl
	{
		string Id { get; }
	}

	public abstract class ADXOfficeControl : Component
	{
		protected ADXOfficeControl(IContainer container)
		{
			container.Add(this);
		}

		public string Caption { get; set; }
		public List<ADXOfficeControl> Controls { get; } = new List<ADXOfficeControl>();
		public System.Drawing.Color ImageTransparentColor { get; set; }
		public int Image { get; set; }
		public System.Windows.Forms.ImageList ImageList { get; set; }
		/// <summary>
		/// In this stub, Enabled only stores the value. In Add-in Express, it also enables or
		/// disables the control in the Office UI.
		/// </summary>
		public bool Enabled { get; set; } = true;
	}

	public class ADXRibbonTab : ADXOfficeControl
	{
		public ADXRibbonTab(IContainer container) : base(container)
		{
		}

		public string Id { get; set; }
		public ADXRibbons Ribbons { get; set; }
		public bool Shared { get; set; }
	}

	public class ADXRibbonGroup : ADXRibbonTab
	{
		public ADXRibbonGroup(IContainer container) : base(container)
		{
		}
	}

	public class ADXRibbonButton : ADXRibbonTab, IRibbonControl
	{
		public ADXRibbonButton(IContainer container) : base(container)
		{
		}

		public event ADXRibbonOnAction_EventHandler OnClick;

		public string ScreenTip { get; set; }
		public ADXRibbonXControlSize Size { get; set; }
		/// <summary>
		/// In this stub, Pressed only stores the value. In Add-in Express, setting it also updates
		/// the toggle state shown on the ribbon.
		/// </summary>
		public bool Pressed { get; set; }

		internal void RaiseClick(object sender)
		{
			this.OnClick?.Invoke(sender, this, this.Pressed);
		}
	}

	public class ADXCommandBar : ADXOfficeControl
	{
		public ADXCommandBar(IContainer container) : base(container)
		{
		}

		public string CommandBarName { get; set; }
		public string CommandBarTag { get; set; }
		public ADXOfficeHostApp SupportedApps { get; set; }
		public int UpdateCounter { get; set; }
	}

	public class ADXCommandBarPopup : ADXOfficeControl
	{
		public ADXCommandBarPopup(IContainer container) : base(container)
		{
		}

		public int AfterID { get; set; }
		public string ControlTag { get; set; }
		public int UpdateCounter { get; set; }
	}

	public class ADXCommandBarButton : ADXCommandBarPopup
	{
		public ADXCommandBarButton(IContainer container) : base(container)
		{
		}

		public event ADXClick_EventHandler Click;

		public bool BeginGroup { get; set; }
		public ADXMsoButtonStyle Style { get; set; }
		public string TooltipText { get; set; }
		public ADXMsoButtonState State { get; set; }

		internal void RaiseClick()
		{
			this.Click?.Invoke(this);
		}
	}

	/// <summary>Hands on the host Application's events to the add-in, errors going to the module's OnError.</summary>
	public class ADXExcelAppEvents : Component
	{
		private ADXAddinModule module;
		private Excel._Application app;

		public ADXExcelAppEvents(IContainer container)
		{
			container.Add(this);
		}

		public event ADXExcelSheet_EventHandler SheetSelectionChange;
		public event ADXHostActiveObject_EventHandler SheetActivate;
		public event ADXHostWindow_EventHandler WindowActivate;
		public event ADXHostWindow_EventHandler WindowDeactivate;
		public event ADXHostWindow_EventHandler WindowResize;

		internal void Connect(ADXAddinModule module, Excel._Application app)
		{
			this.module = module;
			this.app = app;
			app.SheetSelectionChange += this.OnSheetSelectionChange;
			app.SheetActivate += this.OnSheetActivate;
			app.WindowActivate += this.OnWindowActivate;
			app.WindowDeactivate += this.OnWindowDeactivate;
			app.WindowResize += this.OnWindowResize;
		}

		internal void Disconnect()
		{
			this.app.SheetSelectionChange -= this.OnSheetSelectionChange;
			this.app.SheetActivate -= this.OnSheetActivate;
			this.app.WindowActivate -= this.OnWindowActivate;
			this.app.WindowDeactivate -= this.OnWindowDeactivate;
			this.app.WindowResize -= this.OnWindowResize;
		}

		private void OnSheetSelectionChange(object sheet, Excel.Range target)
		{
			this.module.Raise(() => this.SheetSelectionChange?.Invoke(this, sheet, target));
		}

		private void OnSheetActivate(object sheet)
		{
			this.module.Raise(() => this.SheetActivate?.Invoke(this, sheet));
		}

		private void OnWindowActivate(Excel.Workbook book, Excel.Window window)
		{
			this.module.Raise(() => this.WindowActivate?.Invoke(this, book, window));
		}

		private void OnWindowDeactivate(Excel.Workbook book, Excel.Window window)
		{
			this.module.Raise(() => this.WindowDeactivate?.Invoke(this, book, window));
		}

		private void OnWindowResize(Excel.Workbook book, Excel.Window window)
		{
			this.module.Raise(() => this.WindowResize?.Invoke(this, book, window));
		}
	}
}
