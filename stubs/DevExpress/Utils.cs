// Stand-in for the UI control library (DevExpress): appearances, super tooltips, look and feel
// and skins. A skin is a name that is kept; no renderer draws it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;

namespace DevExpress.Utils
{
	public enum ToolTipType { Default, Standard, SuperTip }

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseBorderColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseImage { get; set; }
	}

	/// <summary>Colours and font of a control; a change of BackColor is handed on to the control.</summary>
	public class AppearanceObject
	{
		private Color backColor;

		public event EventHandler Changed;

		public Color BackColor
		{
			get { return this.backColor; }
			set
			{
				this.backColor = value;
				this.Changed?.Invoke(this, EventArgs.Empty);
			}
		}

		public Color BackColor2 { get; set; }
		public Color BorderColor { get; set; }
		public Color ForeColor { get; set; } = SystemColors.ControlText;
		public Font Font { get; set; } = SystemFonts.DefaultFont;
		public AppearanceOptions Options { get; } = new AppearanceOptions();

		public StringFormat GetStringFormat()
		{
			return new StringFormat { LineAlignment = StringAlignment.Center };
		}

		public void DrawString(GraphicsCache cache, string text, Rectangle bounds, StringFormat format)
		{
			using (var brush = new SolidBrush(this.ForeColor))
				cache.Graphics.DrawString(text, this.Font, brush, bounds, format);
		}
	}

	public class GraphicsCache
	{
		public GraphicsCache(Graphics graphics)
		{
			this.Graphics = graphics;
		}

		public Graphics Graphics { get; }
	}

	public class BaseToolTipItem
	{
		public string Text { get; set; }
	}

	public class ToolTipTitleItem : BaseToolTipItem
	{
	}

	public class ToolTipItem : BaseToolTipItem
	{
		public int LeftIndent { get; set; }
	}

	public class SuperToolTip
	{
		public List<BaseToolTipItem> Items { get; } = new List<BaseToolTipItem>();

		public override string ToString()
		{
			return string.Join(Environment.NewLine, this.Items.Select(i => i.Text));
		}
	}

	/// <summary>The tip settings of a control; an editor's or button's SuperTip shows through a Windows Forms ToolTip.</summary>
	public class ToolTipController : Component
	{
		public ToolTipController(IContainer container)
		{
			container.Add(this);
		}

		public ToolTipType ToolTipType { get; set; }
		public int AutoPopDelay { get; set; }
		public int InitialDelay { get; set; }
		public int ReshowDelay { get; set; }

		internal static void SetTip(System.Windows.Forms.Control control, SuperToolTip tip)
		{
			new System.Windows.Forms.ToolTip().SetToolTip(control, tip?.ToString());
		}
	}
}

namespace DevExpress.LookAndFeel
{
	public class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

		public string SkinName { get; set; } = "DevExpress Style";
		public bool UseDefaultLookAndFeel { get; set; } = true;
		public bool UseWindowsXPTheme { get; set; }

		/// <summary>Takes a registered skin; an unknown name keeps the current one.</summary>
		public void SetSkinStyle(string skinName)
		{
			if (DevExpress.Skins.SkinManager.Default.Skins.Contains(skinName))
				this.SkinName = skinName;
		}
	}

	public class DefaultLookAndFeel : Component
	{
		public DefaultLookAndFeel(IContainer container)
		{
			container.Add(this);
		}

		public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
	}
}

namespace DevExpress.Skins
{
	public class SkinManager
	{
		public static SkinManager Default { get; } = new SkinManager();

		public List<string> Skins { get; } = new List<string>();

		/// <summary>Registers the skins a skin assembly declares in the SkinNames of its types.</summary>
		public void RegisterAssembly(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
				if (type.GetField("SkinNames", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) is string[] names)
					this.Skins.AddRange(names.Except(this.Skins).ToList());
		}
	}
}

namespace DevExpress.UserSkins
{
	/// <summary>The add-in's skin assembly: the skins it declares.</summary>
	public class IxnenexSP
	{
		public static readonly string[] SkinNames = { "Ixnenex_Blue1", "Ixnenex_Silver1", "Ixnenex_Black1", "Ixnenex_MetroXL" };
	}
}
