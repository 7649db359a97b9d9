// Stand-in for the add-in framework (AddinExpress.MSO): the add-in module that the host loads,
// its registration, and the calls Excel makes into a COM add-in as it loads, clicks and unloads it.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace AddinExpress.MSO
{
	public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
	public delegate void ADXError_EventHandler(ADXErrorEventArgs e);
	public delegate void OfficeColorSchemeChanged_EventHandler(object sender, OfficeColorScheme theme);

	public enum ADXOfficeHostApp { ohaExcel = 1 }

	public enum OfficeColorScheme
	{
		Blue = 1,
		Silver = 2,
		Black = 3
	}

	public class ADXErrorEventArgs : EventArgs
	{
		public ADXErrorEventArgs(Exception error)
		{
			this.ADXError = error;
		}

		public Exception ADXError { get; }
		public bool Handled { get; set; }
	}

	public class ADXAddinModule : Component
	{
		private OfficeColorScheme officeColorScheme = OfficeColorScheme.Blue;

		public ADXAddinModule()
		{
			CurrentInstance = this;
		}

		public static ADXAddinModule CurrentInstance { get; private set; }

		public event ADXEvents_EventHandler AddinInitialize;
		public event ADXEvents_EventHandler AddinStartupComplete;
		public event ADXEvents_EventHandler AddinBeginShutdown;
		public event ADXError_EventHandler OnError;
		public event OfficeColorSchemeChanged_EventHandler OfficeColorSchemeChanged;

		public object HostApplication { get; private set; }
		public string AddinName { get; set; }
		public string Description { get; set; }
		public string Namespace { get; set; }
		public ADXOfficeHostApp SupportedApps { get; set; }
		public bool RegisterForAllUsers { get; set; }

		public int HostMajorVersion => int.Parse(((Excel._Application)this.HostApplication).Version.Split('.')[0]);

		/// <summary>The Office theme; the host changing it raises OfficeColorSchemeChanged.</summary>
		public OfficeColorScheme OfficeColorScheme
		{
			get { return this.officeColorScheme; }
			set
			{
				this.officeColorScheme = value;
				this.Raise(() => this.OfficeColorSchemeChanged?.Invoke(this, value));
			}
		}

		public virtual IContainer GetContainer()
		{
			return null;
		}

		public virtual void UninstallControls()
		{
		}

		private static string AddinKey(Type t)
		{
			return @"Software\Microsoft\Office\Excel\Addins\" + ((ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute))).Value;
		}

		/// <summary>Writes the Office add-in key that makes Excel load the module at start.</summary>
		public static void ADXRegister(Type t)
		{
			using (var module = (ADXAddinModule)Activator.CreateInstance(t))
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddinKey(t)))
			{
				key.SetValue("FriendlyName", module.AddinName);
				key.SetValue("Description", module.Description);
				key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
			}
		}

		public static void ADXUnregister(Type t)
		{
			Registry.CurrentUser.DeleteSubKeyTree(AddinKey(t), false);
		}

		/// <summary>Host: Excel connects the add-in to its Application.</summary>
		public void OnConnection(object application)
		{
			CurrentInstance = this;
			this.HostApplication = application;
			foreach (ADXExcelAppEvents events in this.Components<ADXExcelAppEvents>())
				events.Connect(this, (Excel._Application)application);
			this.Raise(() => this.AddinInitialize?.Invoke(this, EventArgs.Empty));
			foreach (AddinExpress.XL.ADXExcelTaskPanesManager manager in this.Components<AddinExpress.XL.ADXExcelTaskPanesManager>())
				this.Raise(manager.CreateTaskPanes);
		}

		/// <summary>Host: Excel has finished loading.</summary>
		public void OnStartupComplete()
		{
			this.Raise(() => this.AddinStartupComplete?.Invoke(this, EventArgs.Empty));
		}

		/// <summary>Host: Excel is closing.</summary>
		public void OnBeginShutdown()
		{
			this.Raise(() => this.AddinBeginShutdown?.Invoke(this, EventArgs.Empty));
		}

		/// <summary>Host: Excel disconnects the add-in.</summary>
		public void OnDisconnection()
		{
			foreach (ADXExcelAppEvents events in this.Components<ADXExcelAppEvents>())
				events.Disconnect();
			this.HostApplication = null;
		}

		/// <summary>Host: the user clicks the enabled ribbon control with this Id.</summary>
		public void ClickRibbonControl(string id)
		{
			ADXRibbonButton button = this.Components<ADXRibbonButton>().First(b => b.Id == id);
			if (button.Enabled)
				this.Raise(() => button.RaiseClick(this));
			this.UpdateCommandBars();
		}

		/// <summary>Host: the user clicks the enabled command bar control with this tag.</summary>
		public void ClickCommandBarControl(string controlTag)
		{
			ADXCommandBarButton button = this.Components<ADXCommandBarButton>().First(b => b.ControlTag == controlTag);
			if (button.Enabled)
				this.Raise(() => button.RaiseClick());
			this.UpdateCommandBars();
		}

		/// <summary>Excel updates its command bars after each command.</summary>
		private void UpdateCommandBars()
		{
			((Excel._Application)this.HostApplication).CommandBars.RaiseOnUpdate();
		}

		private System.Collections.Generic.IEnumerable<T> Components<T>()
		{
			return this.GetContainer().Components.OfType<T>();
		}

		/// <summary>Runs a handler as the framework does: an exception goes to OnError.</summary>
		internal void Raise(Action handler)
		{
			try
			{
				handler();
			}
			catch (Exception ex)
			{
				var args = new ADXErrorEventArgs(ex);
				this.OnError?.Invoke(args);
				if (!args.Handled)
					throw;
			}
		}
	}
}
