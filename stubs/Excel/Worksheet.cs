// Stand-in for Excel's object model (the host): worksheets with their cells, comments and hyperlinks.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
	internal class Cell
	{
		public object Value;
		public Comment Comment;
		public bool Bold;
		public object HorizontalAlignment;
		public object VerticalAlignment;
	}

	public class Worksheet
	{
		internal readonly Dictionary<Point, Cell> cells = new Dictionary<Point, Cell>();
		internal Range selection;

		internal Worksheet(Workbook book, string name)
		{
			this.Parent = book;
			this.Name = name;
			this.selection = new Range(this, new[] { new Rectangle(1, 1, 1, 1) });
			this.Hyperlinks = new Hyperlinks();
		}

		public string Name { get; set; }
		public Workbook Parent { get; }
		public Hyperlinks Hyperlinks { get; }
		public Range Cells => new Range(this, new[] { new Rectangle(1, 1, 16384, 1048576) });

		/// <summary>Comments ordered by row, then column.</summary>
		public Comments Comments => new Comments(this.cells.Where(c => c.Value.Comment != null)
			.OrderBy(c => c.Key.Y).ThenBy(c => c.Key.X).Select(c => c.Value.Comment).ToList());

		/// <summary>The range at an A1 address such as "B3", "$B$3:$C$4" or "A1,C3".</summary>
		public Range get_Range(object Cell1, object Cell2)
		{
			// Cell2 is ignored in this stub; in Excel it gives the far corner of a range that
			// starts at Cell1.
			return new Range(this, Range.ParseAddress((string)Cell1));
		}

		public void Activate()
		{
			if (this.Parent.activeSheet == this)
				return;
			this.Parent.activeSheet = this;
			this.Parent.app.RaiseSheetActivate(this);
		}

		internal Cell CellAt(Point p, bool create)
		{
			if (!this.cells.TryGetValue(p, out Cell cell) && create)
				this.cells[p] = cell = new Cell();
			return cell;
		}
	}

	public class Comments
	{
		private readonly List<Comment> items;

		internal Comments(List<Comment> items)
		{
			this.items = items;
		}

		public int Count => this.items.Count;
		public Comment this[int index] => this.items[index - 1];
	}

	public class Comment
	{
		private string text;

		internal Comment(Range parent, string text)
		{
			this.Parent = parent;
			this.text = text;
		}

		public object Parent { get; }
		public Shape Shape { get; } = new Shape();

		/// <summary>Reads the text when Text is Missing, otherwise replaces it.</summary>
		public string Text(object Text, object Start, object Overwrite)
		{
			// Start and Overwrite are ignored in this stub, unlike Excel, which uses them to place
			// the new text.
			if (!(Text is System.Reflection.Missing))
				this.text = (string)Text;
			return this.text;
		}

		public void Delete()
		{
			Range cell = (Range)this.Parent;
			cell.Worksheet.CellAt(cell.areas[0].Location, false).Comment = null;
		}
	}

	public class Shape
	{
		public TextFrame TextFrame { get; } = new TextFrame();
		public FillFormat Fill { get; } = new FillFormat();
		public float Width { get; set; } = 108;
		public float Height { get; set; } = 60;
	}

	public class TextFrame
	{
		public bool AutoSize { get; set; }
	}

	public class FillFormat
	{
		/// <summary>The picture file that fills the shape.</summary>
		public string Picture { get; private set; }

		public void UserPicture(string PictureFile)
		{
			this.Picture = PictureFile;
		}
	}

	public class Hyperlink
	{
		public Range Anchor;
		public string Address;
		public object SubAddress;
		public object ScreenTip;
	}

	public class Hyperlinks : List<Hyperlink>
	{
		public new Hyperlink this[int index] => base[index - 1];

		public object Add(object Anchor, string Address, object SubAddress, object ScreenTip, object TextToDisplay)
		{
			// TextToDisplay is dropped here; Excel writes it into the anchor cell.
			var link = new Hyperlink { Anchor = (Range)Anchor, Address = Address, SubAddress = SubAddress, ScreenTip = ScreenTip };
			this.Add(link);
			return link;
		}
	}
}
