// Stand-in for the UI control library (DevExpress): bars and bar items, shown as a Windows Forms
// tool strip inside the bar's standalone dock control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

	public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

	[Flags]
	public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

	public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item)
		{
			this.Item = item;
		}

		public BarItem Item { get; }
	}

	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item, bool beginGroup = false)
		{
			this.Item = item;
			this.BeginGroup = beginGroup;
		}

		public BarItem Item { get; }
		public bool BeginGroup { get; }
	}

	public abstract class BarItem
	{
		private BarItemVisibility visibility;
		private bool enabled = true;
		protected ToolStripItem stripItem;

		public event ItemClickEventHandler ItemClick;

		public string Caption { get; set; }
		public int Id { get; set; }
		public int ImageIndex { get; set; } = -1;
		public string Name { get; set; }
		public SuperToolTip SuperTip { get; set; }
		public BarItemPaintStyle PaintStyle { get; set; }
		public int Height => this.stripItem?.Height ?? 0;

		public BarItemVisibility Visibility
		{
			get { return this.visibility; }
			set
			{
				this.visibility = value;
				this.Apply();
			}
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				this.Apply();
			}
		}

		public void PerformClick()
		{
			this.ItemClick?.Invoke(this, new ItemClickEventArgs(this));
		}

		/// <summary>Makes the item's tool strip item: a button on the strip, a menu item in a drop-down.</summary>
		internal virtual ToolStripItem MakeStripItem(ImageList images, bool inMenu)
		{
			this.stripItem = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
			return this.Setup(images, inMenu);
		}

		protected ToolStripItem Setup(ImageList images, bool inMenu)
		{
			this.stripItem.Text = this.Caption;
			this.stripItem.ToolTipText = this.SuperTip?.ToString();
			if (images != null && this.ImageIndex >= 0 && this.ImageIndex < images.Images.Count)
				this.stripItem.Image = images.Images[this.ImageIndex];
			// PaintStyle is ignored in this stub: a bar button with an image shows only the image,
			// and one without shows its caption, while DevExpress shows both caption and glyph for
			// CaptionGlyph.
			this.stripItem.DisplayStyle = inMenu || this.stripItem.Image == null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			this.stripItem.Click += (sender, e) => this.PerformClick();
			this.Apply();
			return this.stripItem;
		}

		private void Apply()
		{
			if (this.stripItem == null)
				return;
			this.stripItem.Enabled = this.enabled;
			// Only Never hides the item here; OnlyInCustomizing and OnlyInRuntime both leave it
			// visible, unlike DevExpress, which hides OnlyInCustomizing items outside
			// customization.
			this.stripItem.Visible = this.visibility != BarItemVisibility.Never;
		}
	}

	public class BarButtonItem : BarItem
	{
	}

	/// <summary>A drop-down of its links.</summary>
	public class BarSubItem : BarItem
	{
		public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
		public string MenuCaption { get; set; }

		internal override ToolStripItem MakeStripItem(ImageList images, bool inMenu)
		{
			var button = new ToolStripDropDownButton();
			this.stripItem = button;
			foreach (LinkPersistInfo link in this.LinksPersistInfo)
				button.DropDownItems.Add(link.Item.MakeStripItem(images, true));
			return this.Setup(images, inMenu);
		}
	}

	public class BarDockControl : Panel
	{
	}

	/// <summary>The dock control a bar stands in; its Appearance.BackColor is its back colour.</summary>
	public class StandaloneBarDockControl : BarDockControl
	{
		public StandaloneBarDockControl()
		{
			this.Appearance.Changed += (sender, e) => this.BackColor = this.Appearance.BackColor;
		}

		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}

	public class BarOptions
	{
		public bool AllowQuickCustomization { get; set; }
		public bool DisableClose { get; set; }
		public bool DisableCustomization { get; set; }
		public bool DrawDragBorder { get; set; }
	}

	public class Bar
	{
		public string BarName { get; set; }
		public BarCanDockStyle CanDockStyle { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public Point FloatLocation { get; set; }
		public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
		public BarOptions OptionsBar { get; } = new BarOptions();
		public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
		public string Text { get; set; }

		/// <summary>Shows the links, in order, as a tool strip in the standalone dock control.</summary>
		internal void Build(ImageList images)
		{
			var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Fill, BackColor = Color.Transparent, Text = this.Text };
			foreach (LinkPersistInfo link in this.LinksPersistInfo)
			{
				if (link.BeginGroup && strip.Items.Count > 0)
					strip.Items.Add(new ToolStripSeparator());
				strip.Items.Add(link.Item.MakeStripItem(images, false));
			}
			this.StandaloneBarDockControl.Controls.Add(strip);
		}
	}

	public class BarManager : Component, ISupportInitialize
	{
		public BarManager(IContainer container)
		{
			container.Add(this);
		}

		public Control Form { get; set; }
		public object Images { get; set; }
		public List<BarItem> Items { get; } = new List<BarItem>();
		public List<Bar> Bars { get; } = new List<Bar>();
		public List<Control> DockControls { get; } = new List<Control>();
		public int MaxItemId { get; set; }
		public bool AllowCustomization { get; set; }

		public void BeginInit()
		{
		}

		/// <summary>Builds the bars once all their items and images are set.</summary>
		public void EndInit()
		{
			// Bars without a standalone dock control are never shown in this stub, and links added
			// after EndInit never appear; DevExpress docks such bars on the form and shows later
			// links.
			foreach (Bar bar in this.Bars.Where(b => b.StandaloneBarDockControl != null))
				bar.Build(this.Images as ImageList);
		}
	}
}
