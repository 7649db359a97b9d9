// Stand-in for the UI control library (DevExpress): the TreeList, a flat list of rows painted by
// Windows Forms, each cell through CustomDrawNodeCell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowFocus { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool FixedWidth { get; set; }
	}

	public class TreeListColumn
	{
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public string Name { get; set; }
		public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public int Width { get; set; } = 75;
		public SortOrder SortOrder { get; set; }
	}

	public class TreeListColumnCollection : List<TreeListColumn>
	{
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNode
	{
		private readonly Dictionary<TreeListColumn, object> values = new Dictionary<TreeListColumn, object>();

		internal TreeListNode(TreeList treeList)
		{
			this.TreeList = treeList;
		}

		public TreeList TreeList { get; internal set; }
		public bool Selected => this.TreeList != null && this.TreeList.Selection.Contains(this);

		/// <summary>The value in a column, given as the column or as its field name.</summary>
		public object GetValue(object column)
		{
			this.values.TryGetValue(this.TreeList.ColumnOf(column), out object value);
			return value;
		}

		public void SetValue(object column, object value)
		{
			this.values[this.TreeList.ColumnOf(column)] = value;
			this.TreeList.Invalidate();
		}
	}

	public class TreeListNodes : IEnumerable<TreeListNode>
	{
		internal readonly List<TreeListNode> list = new List<TreeListNode>();

		public int Count => this.list.Count;
		public TreeListNode this[int index] => this.list[index];

		public int IndexOf(TreeListNode node)
		{
			return node == null ? -1 : this.list.IndexOf(node);
		}

		public IEnumerator<TreeListNode> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}

namespace DevExpress.XtraTreeList
{
	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
	public delegate void CalcNodeHeightEventHandler(object sender, CalcNodeHeightEventArgs e);
	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

	public class CustomDrawNodeCellEventArgs : EventArgs
	{
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
		public Rectangle Bounds { get; internal set; }
		public Graphics Graphics => this.Cache.Graphics;
		public GraphicsCache Cache { get; internal set; }
		public AppearanceObject Appearance { get; internal set; }
		public string CellText { get; internal set; }
		public bool Handled { get; set; }
	}

	public class CalcNodeHeightEventArgs : EventArgs
	{
		public TreeListNode Node { get; internal set; }
		public int NodeHeight { get; set; }
	}

	public class FocusedNodeChangedEventArgs : EventArgs
	{
		public TreeListNode Node { get; internal set; }
	}

	public class TreeListHitInfo
	{
		public TreeListNode Node { get; internal set; }
	}

	public class TreeListOptionsBehavior
	{
		public bool AutoNodeHeight { get; set; } = true;
		public bool Editable { get; set; } = true;
		public bool ImmediateEditor { get; set; } = true;
	}

	public class TreeListOptionsSelection
	{
		public bool EnableAppearanceFocusedCell { get; set; } = true;
	}

	public class TreeListOptionsView
	{
		public bool ShowColumns { get; set; } = true;
		public bool ShowFocusedFrame { get; set; } = true;
		public bool ShowHorzLines { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
		public bool ShowRoot { get; set; } = true;
		public bool ShowVertLines { get; set; } = true;
	}

	public class TreeListSelection : List<TreeListNode>
	{
	}

	public class TreeList : Control, ISupportInitialize
	{
		private const int DefaultRowHeight = 20;
		private TreeListNode focusedNode;

		public TreeList()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			this.BackColor = Color.White;
		}

		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event CalcNodeHeightEventHandler CalcNodeHeight;
		public event FocusedNodeChangedEventHandler FocusedNodeChanged;

		public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
		public TreeListNodes Nodes { get; } = new TreeListNodes();
		public TreeListSelection Selection { get; } = new TreeListSelection();
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
		public ToolTipController ToolTipController { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();

		public List<TreeListColumn> VisibleColumns => this.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();

		/// <summary>Setting a node makes it the one selected node, then raises FocusedNodeChanged.</summary>
		public TreeListNode FocusedNode
		{
			get { return this.focusedNode; }
			set
			{
				if (this.focusedNode == value)
					return;
				var e = new FocusedNodeChangedEventArgs { Node = value };
				this.focusedNode = value;
				this.Selection.Clear();
				if (value != null)
					this.Selection.Add(value);
				this.Invalidate();
				this.FocusedNodeChanged?.Invoke(this, e);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// In this stub, painting is not held back between BeginUpdate and EndUpdate as it is in
		/// DevExpress. Each change still invalidates the control, and EndUpdate only repaints.
		/// </summary>
		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
			this.Invalidate();
		}

		public void BeginUnboundLoad()
		{
		}

		public void EndUnboundLoad()
		{
		}

		public void BeginSort()
		{
		}

		/// <summary>Orders the nodes by the column whose SortOrder is set.</summary>
		public void EndSort()
		{
			TreeListColumn column = this.Columns.FirstOrDefault(c => c.SortOrder != SortOrder.None);
			if (column == null)
				return;
			List<TreeListNode> sorted = this.Nodes.list.OrderBy(n => n.GetValue(column)).ToList();
			if (column.SortOrder == SortOrder.Descending)
				sorted.Reverse();
			this.Nodes.list.Clear();
			this.Nodes.list.AddRange(sorted);
			this.Invalidate();
		}

		/// <summary>
		/// This stub ignores both arguments and appends an empty node to a flat list. DevExpress
		/// instead adds the node under the node whose Id is parentNodeId and fills its cells from
		/// nodeData.
		/// </summary>
		public TreeListNode AppendNode(object nodeData, int parentNodeId)
		{
			var node = new TreeListNode(this);
			this.Nodes.list.Add(node);
			this.Invalidate();
			return node;
		}

		public void DeleteNode(TreeListNode node)
		{
			if (node == null)
				return;
			this.Nodes.list.Remove(node);
			this.Selection.Remove(node);
			if (this.focusedNode == node)
				this.focusedNode = null;
			node.TreeList = null;
			this.Invalidate();
		}

		public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
		{
			return this.Nodes.FirstOrDefault(n => object.Equals(n.GetValue(fieldName), cellValue));
		}

		public void InvalidateNode(TreeListNode node)
		{
			this.Invalidate();
		}

		public TreeListHitInfo CalcHitInfo(Point pt)
		{
			var hit = new TreeListHitInfo();
			foreach (KeyValuePair<TreeListNode, Rectangle> row in this.Rows())
				if (row.Value.Contains(pt))
					hit.Node = row.Key;
			return hit;
		}

		internal TreeListColumn ColumnOf(object column)
		{
			return column as TreeListColumn ?? this.Columns.First(c => c.FieldName == (string)column);
		}

		/// <summary>Each node's row, one under another, its height from CalcNodeHeight.</summary>
		private IEnumerable<KeyValuePair<TreeListNode, Rectangle>> Rows()
		{
			int top = 0;
			foreach (TreeListNode node in this.Nodes.ToList())
			{
				var e = new CalcNodeHeightEventArgs { Node = node, NodeHeight = DefaultRowHeight };
				this.CalcNodeHeight?.Invoke(this, e);
				yield return new KeyValuePair<TreeListNode, Rectangle>(node, new Rectangle(0, top, this.ClientSize.Width, e.NodeHeight));
				top += e.NodeHeight;
			}
		}

		/// <summary>
		/// Only the cells are drawn here, with no column headers, grid lines, indicator, focus
		/// frame or root buttons, whatever OptionsView says. In DevExpress, those options show or
		/// hide these parts.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			List<TreeListColumn> columns = this.VisibleColumns;
			int fixedWidth = columns.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
			int free = columns.Count(c => !c.OptionsColumn.FixedWidth);
			var cache = new GraphicsCache(pe.Graphics);
			foreach (KeyValuePair<TreeListNode, Rectangle> row in this.Rows())
			{
				int left = 0;
				foreach (TreeListColumn column in columns)
				{
					int width = column.OptionsColumn.FixedWidth ? column.Width : Math.Max(0, (this.ClientSize.Width - fixedWidth) / free);
					var e = new CustomDrawNodeCellEventArgs
					{
						Node = row.Key, Column = column, Cache = cache, Appearance = this.Appearance,
						Bounds = new Rectangle(left, row.Value.Top, width, row.Value.Height),
						CellText = Convert.ToString(row.Key.GetValue(column))
					};
					this.CustomDrawNodeCell?.Invoke(this, e);
					if (!e.Handled)
						this.Appearance.DrawString(cache, e.CellText, e.Bounds, this.Appearance.GetStringFormat());
					left += width;
				}
			}
		}

		/// <summary>A left click focuses the node under the mouse.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			TreeListNode node = this.CalcHitInfo(e.Location).Node;
			if (e.Button == MouseButtons.Left && node != null)
				this.FocusedNode = node;
		}
	}
}
