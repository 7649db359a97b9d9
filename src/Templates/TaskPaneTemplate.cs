/*
 * Builds the frame every task pane sits in: a header docked on top, a bottom bar with a logo link
 * and four buttons, and an inner panel that fills the rest with the pane's own controls. Each
 * bottom-bar click becomes one of the Adx events, raised with the template as sender, so a pane
 * handles the events without reaching the buttons. The Activate and Help buttons can be hidden
 * through their visibility properties.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace AddinExpress.AddIns.Templates
{
	/// <summary>
	/// The frame of a task pane: a header on top, the inner panel that holds the pane's own
	/// controls, and a bottom bar with the logo link and the About, Help, Support and Activate
	/// buttons.
	/// </summary>
	public class TaskPaneTemplate : XtraUserControl
	{
		public delegate void ClickEventHandler(object sender, EventArgs e);

		public event ClickEventHandler AdxAboutClick;
		public event ClickEventHandler AdxHelpClick;
		public event ClickEventHandler AdxSupportClick;
		public event ClickEventHandler AdxLogoClick;
		public event ClickEventHandler AdxActivateClick;

		private readonly FlowLayoutPanel bottomBar = new FlowLayoutPanel();
		private readonly Button bActivate;
		private readonly Button bHelp;
		private BarItemVisibility showActivateButton;
		private BarItemVisibility showHelpButton;

		public TaskPaneTemplate()
		{
			this.InnerPanel.Dock = DockStyle.Fill;
			this.HeaderPanel.Dock = DockStyle.Top;
			this.bottomBar.Dock = DockStyle.Bottom;
			this.bottomBar.AutoSize = true;
			var logo = new LinkLabel { Name = "lLogo", Text = "Home page", AutoSize = true };
			logo.LinkClicked += (sender, e) => this.AdxLogoClick?.Invoke(this, EventArgs.Empty);
			this.bottomBar.Controls.Add(logo);
			this.AddButton("bAbout", "About", () => this.AdxAboutClick);
			this.bHelp = this.AddButton("bHelp", "Help", () => this.AdxHelpClick);
			this.AddButton("bSupport", "Support", () => this.AdxSupportClick);
			this.bActivate = this.AddButton("bActivate", "Activate", () => this.AdxActivateClick);
			// The filling panel is added first, so Windows Forms docks the header and bottom bar
			// added after it to their edges before the panel fills what is left.
			this.Controls.Add(this.InnerPanel);
			this.Controls.Add(this.HeaderPanel);
			this.Controls.Add(this.bottomBar);
		}

		public Panel HeaderPanel { get; } = new Panel();
		public PanelControl InnerPanel { get; } = new PanelControl();

		public BarItemVisibility ShowActivateButton
		{
			get { return this.showActivateButton; }
			// Only Never hides the button; any other value shows it.
			set { this.bActivate.Visible = (this.showActivateButton = value) != BarItemVisibility.Never; }
		}

		public BarItemVisibility ShowHelpButton
		{
			get { return this.showHelpButton; }
			set { this.bHelp.Visible = (this.showHelpButton = value) != BarItemVisibility.Never; }
		}

		/// <summary>This add-in has no options page, so no Options button is made.</summary>
		public BarItemVisibility ShowOptionsButton { get; set; }

		/// <summary>
		/// The handler comes as a function that reads the event when the button is clicked, so
		/// handlers subscribed after the constructor still run, and a click with no handler does
		/// nothing.
		/// </summary>
		private Button AddButton(string name, string text, Func<ClickEventHandler> handler)
		{
			var button = new Button { Name = name, Text = text, AutoSize = true };
			button.Click += (sender, e) => handler()?.Invoke(this, EventArgs.Empty);
			this.bottomBar.Controls.Add(button);
			return button;
		}
	}
}
