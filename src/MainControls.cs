/*
 * Keeps a tree of the active worksheet's comments and an editor for the selected cell's comment in
 * step with Excel, and writes edits back. The host's command-bar update poll runs
 * ExcelCommentsEventsCheck, which compares a cached sheet name, workbook path and comment count;
 * on any change it rebuilds the tree with a mark-and-sweep pass. RefreshCommentInformation then
 * loads the top-left selected cell's comment into tEdit and focuses the matching node. Edits go
 * back through SaveCommentText, where empty text deletes the comment, and the toolbar runs
 * copy/paste, cell-to-comment transfers, inserts and export. ChangedBySetTreeSelection stops tree
 * focus changes made in code from selecting cells in Excel again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.XL;

namespace AddinExpress.AddIns.xlCommentsManager
{
    /// <summary>
    /// Task-pane control that lists the active sheet's comments and edits the selected cell's
    /// comment. It learns of Excel changes only through ExcelSelectionChange and the polled
    /// ExcelCommandBarsOnUpdate. Every COM object it obtains is released with
    /// adxUtils.ReleaseComObject in a finally block.
    /// </summary>
    public class MainControls : UserControl
	{
		/// <summary>
		/// Snapshot compared on every poll by ExcelCommentsEventsCheck; any difference in sheet
		/// name, workbook path or comment count forces a full tree rebuild.
		/// </summary>
		private string LatestSheetName = string.Empty;
		private string LatestWorkbookName = string.Empty;
		/// <summary>
		/// DeleteCurrentComment lowers this by one so that the next poll matches Excel's new count
		/// and does not rebuild.
		/// </summary>
		private int LatestCommentsCount = 0;
		/// <summary>
		/// Address of the last range selection seen by CheckExcelSelectionType; it is read before
		/// being overwritten so the previous range can be refreshed.
		/// </summary>
		private string LatestSelectionAddress = string.Empty;
		/// <summary>
		/// False while the selection's VB type name is TextBox; the change back to a range triggers
		/// a node text refresh.
		/// </summary>
		private bool LatestSelectedIsRange = false;
		/// <summary>
		/// Backing field for CommentTextChanged; assigning it directly skips the tbSave.Enabled
		/// update that the property setter performs.
		/// </summary>
		public bool commentTextChanged = false;
		/// <summary>
		/// Editor text as last loaded from Excel; CheckReadyForSave compares against it.
		/// </summary>
		private string OldCommentText = string.Empty;
		/// <summary>
		/// Filled by CopyCurrentComment with an external absolute address, so the source can be
		/// found again from another sheet; paste needs both fields non-empty.
		/// </summary>
		private string CopiedCellAddress = string.Empty;
		private string CopiedCommentText = string.Empty;

		public MainControls()
		{
			InitializeComponent();
			// The Activate button is shown only when the thread info reports the version as not
			// activated.
			using (AdxThreadInfo ThreadInfo = new AdxThreadInfo())
			{
				if (ThreadInfo.ActivatedVersion)
					this.MainTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
				else
					this.MainTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
			}
			// Goes through the property so tbSave also starts disabled.
			this.CommentTextChanged = false;

            ChangeSkin(CurrentInstance.OfficeColorScheme);

			// Needs the controls that InitializeComponent creates; the editor stays hidden until a
			// non-empty comment is loaded.
			this.SetDpiScaling();
			this.SetEditorVisibility(false);
		}

		/// <summary>
		/// Called on each Excel selection change; reloads the editor from the new selection's
		/// top-left cell and focuses that cell's node.
		/// </summary>
		public void ExcelSelectionChange()
		{
			this.RefreshCommentInformation();
		}

		/// <summary>
		/// Called on the host's command-bar updates. It acts as a poll that catches comments being
		/// added or removed and sheets or workbooks being switched.
		/// </summary>
		public void ExcelCommandBarsOnUpdate()
		{
			this.ExcelCommentsEventsCheck();
		}

		/// <summary>
		/// Chooses between a full rebuild and a light selection check. Example: "Sheet1" is active
		/// in two workbooks, so the names match but FullName differs, and the tree is rebuilt. The
		/// snapshot is only updated while a worksheet is active.
		/// </summary>
		private void ExcelCommentsEventsCheck()
		{
			bool CheckRequired = false;
			Excel.Workbook Workbook = null;
			object ActiveSheet = null;
			Excel.Comments Comments = null;
			try
			{
				Workbook = this.ExcelApp.ActiveWorkbook;
				ActiveSheet = this.ExcelApp.ActiveSheet;
				// A chart sheet or no sheet always forces a rebuild, and the rebuild leaves the
				// tree empty.
				if (!(ActiveSheet is Excel.Worksheet))
					CheckRequired = true;
				if (ActiveSheet != null)
					if (ActiveSheet is Excel.Worksheet)
					{
						Comments = (ActiveSheet as Excel.Worksheet).Comments;
						if (LatestCommentsCount != Comments.Count)
							CheckRequired = true;
						// The workbook path is only compared when the names match, because a
						// different name already forces a rebuild.
						if ((ActiveSheet as Excel.Worksheet).Name != LatestSheetName)
							CheckRequired = true;
						else
							if (Workbook.FullName != LatestWorkbookName)
								CheckRequired = true;
						// The snapshot is stored after the comparisons, so the next poll compares
						// against the values read now.
						LatestCommentsCount = Comments.Count;
						LatestSheetName = (ActiveSheet as Excel.Worksheet).Name;
						LatestWorkbookName = Workbook.FullName;
					}
				// The tree is rebuilt before the editor is refreshed, so that
				// SetCommentsTreeSelection can find the node in the new tree.
				if (CheckRequired)
				{
					this.RefreshCommentsTree();
					this.RefreshCommentInformation();
				}
				else
					this.CheckExcelSelectionType();
				this.RefreshCommentInformation();
			}
			finally
			{
				// The releases run even when a COM call above throws; the exception still reaches
				// the caller.
				if (ActiveSheet != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(ActiveSheet);
				ActiveSheet = null;
				if (Workbook != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Workbook);
				Workbook = null;
				if (Comments != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comments);
				Comments = null;
			}
		}

		/// <summary>
		/// Detects the return from a text-box selection to a range. When that happens, the node for
		/// the range selected before is reloaded from Excel, so text typed there shows up in the
		/// tree.
		/// </summary>
		private void CheckExcelSelectionType()
		{
			object Selection = null;
			try
			{
				Selection = this.ExcelApp.Selection;
				// Uses the VB runtime's type name of the COM selection instead of an interop type
				// test.
				string TypeName = Microsoft.VisualBasic.Information.TypeName(Selection);
				if (TypeName == "TextBox")
					this.LatestSelectedIsRange = false;
				else
					if (Selection is Excel.Range)
					{
						// Runs only on the change from text box to range; LatestSelectionAddress
						// still holds the earlier range at this point.
						if (!this.LatestSelectedIsRange)
							this.RefreshNodeCommentByCell(this.LatestSelectionAddress);
					}
				if (Selection is Excel.Range)
				{
					// Recorded after the check above, so the refresh uses the previous address
					// rather than the new one.
					this.LatestSelectionAddress = (Selection as Excel.Range).get_Address(
						Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
					this.LatestSelectedIsRange = true;
				}
			}
			finally
			{
				if (Selection != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
				Selection = null;
			}
		}

        internal adxRegistry Reg
        {
            get { return this.CurrentInstance.Reg; }
        }

        public Excel._Application ExcelApp
        {
            get { return this.CurrentInstance.ExcelApp; }
        }

        /// <summary>
        /// Every Excel and registry access in this control goes through the static AddinModule
        /// instance.
        /// </summary>
        public AddinModule CurrentInstance
        {
            get { return AddinModule.CurrentInstance; }
        }

        public void RestoreFormSettings()
        {
            adxRegistry Reg = CurrentInstance.Reg;
        }
		/// <summary>
		/// The panel is enabled first and then disabled only when the version is not activated and
		/// no trial days are left (TrialDays &lt;= 0).
		/// </summary>
		internal void CheckControlsEnabled()
		{
			this.MainTemplate.InnerPanel.Enabled = true;

			using (AdxThreadInfo ThreadInfo = new AdxThreadInfo())
				if (!ThreadInfo.ActivatedVersion && ThreadInfo.TrialDays <= 0)
					this.MainTemplate.InnerPanel.Enabled = false;
		}

        /// <summary>
        /// Sets the toolbar strip color. Excel versions above Excel14 always get white; older ones
        /// pick by theme, and any other theme keeps the default blue. Example: Excel14 with the
        /// Silver scheme gives (170,176,182).
        /// </summary>
        public void ChangeSkin(AddinExpress.MSO.OfficeColorScheme theme)
        {
            this.MainTemplate.InnerPanel.Appearance.BackColor = System.Drawing.Color.White;
            this.MainTemplate.InnerPanel.Appearance.BackColor2 = System.Drawing.Color.White;
            CommentsTree.Invalidate();

            Color ColumnColor = Color.FromArgb(101, 145, 191);
            if (AddinExpress.AddIns.Common.XL.adxExcelUtils.Application.appVersion > AddinExpress.AddIns.Common.XL.ExcelVersion.Excel14)
                ColumnColor = Color.White;
            else if (theme == MSO.OfficeColorScheme.Black)
                ColumnColor = Color.FromArgb(123, 123, 123);
            else if (theme == MSO.OfficeColorScheme.Silver)
                ColumnColor = Color.FromArgb(170, 176, 182);
            this.standaloneBarDockControl.Appearance.BackColor = ColumnColor;
            commentPicture.SetOfficeColorTheme();
        }

		/// <summary>
		/// Called from tEdit_KeyDown. KeyDown comes before the key changes the text, so the
		/// compared text is the one from before this keystroke. This method only ever sets the flag
		/// to true.
		/// </summary>
		private void CheckReadyForSave()
		{
			if (this.OldCommentText != this.tEdit.Text)
				this.CommentTextChanged = true;
		}

		/// <summary>
		/// The setter keeps tbSave.Enabled equal to the flag.
		/// </summary>
		private bool CommentTextChanged
		{
			get
			{
				return this.commentTextChanged;
			}
			set
			{
				this.commentTextChanged = value;
				this.tbSave.Enabled = this.commentTextChanged;
			}
		}

		public void SetToolBarButtonsEnabled()
		{
			this.SetToolBarButtonsEnabled(true);
		}

		/// <summary>
		/// Passing false disables every listed button except bExport, which depends only on the
		/// node count. With enabled true, an Index of -1 (no focused node) turns off previous,
		/// delete, copy and to-cell, and also next when the tree is empty. The first node has no
		/// previous and the last has no next.
		/// </summary>
		private void SetToolBarButtonsEnabled(bool enabled)
		{
			bool previousEnabled = true;
			bool nextEnabled = true;
			bool deleteEnabled = true;
			bool copyEnabled = true;
			bool pasteEnabled = true;
			bool toCellEnabled = true;
			bool fromCellEnabled = true;
			if (enabled)
			{
				int Index = -1;
				if (this.CommentsTree.FocusedNode != null)
					Index = System.Convert.ToInt32(this.CommentsTree.FocusedNode.GetValue("Index"));
				if (Index == -1)
				{
					previousEnabled = false;
					if (this.CommentsTree.Nodes.Count == 0)
						nextEnabled = false;
					deleteEnabled = false;
					copyEnabled = false;
				}
				if (this.CommentsTree.Nodes.IndexOf(this.CommentsTree.FocusedNode) == 0)
					previousEnabled = false;
				if (this.CommentsTree.Nodes.IndexOf(this.CommentsTree.FocusedNode) ==
					this.CommentsTree.Nodes.Count - 1)
					nextEnabled = false;
				// Paste needs both a copied address and copied text.
				pasteEnabled = !string.IsNullOrEmpty(this.CopiedCellAddress) && !string.IsNullOrEmpty(this.CopiedCommentText);
				// Comment-to-cell needs a focused comment, the same as copy; cell-to-comment stays
				// available.
				toCellEnabled = copyEnabled;
			}
			this.tbNext.Enabled = enabled ? nextEnabled : false;
			this.tbPrevious.Enabled = enabled ? previousEnabled : false;
			this.tbDelete.Enabled = enabled ? deleteEnabled : false;
			this.tbCopy.Enabled = enabled ? copyEnabled : false;
			this.tbPaste.Enabled = enabled ? pasteEnabled : false;
			this.tbCopyFromCell.Enabled = enabled ? fromCellEnabled : false;
			this.tbCopyToCell.Enabled = enabled ? toCellEnabled : false;
			this.bExport.Enabled = this.CommentsTree.Nodes.Count != 0;
		}

		private void SetEditorVisibility(bool visible)
		{
			this.tEdit.Visible = visible;
		}

		/// <summary>
		/// Creates and disposes its own Graphics for one scaled value.
		/// </summary>
		private int GetSizeFromDpiInt(int BaseSize)
		{
			Graphics Graphic = this.CreateGraphics();
			int Result = this.GetSizeFromDpiInt(Graphic, BaseSize);
			Graphic.Dispose();
			return Result;
		}

		private int GetSizeFromDpiInt(Graphics g, int BaseSize)
		{
			// Scales from a 96 DPI base. Example at 144 DPI: 45 * 1.5 = 67.5, which
			// Convert.ToInt32 rounds to the even 68; at 120 DPI, 20 becomes 25.
			float Result = BaseSize * (g.DpiX / 96.0f);
			return System.Convert.ToInt32(Result);
		}

		/// <summary>
		/// Order matters: the toolbar height is set first, then the picture is placed 12 scaled
		/// pixels below it, then the editor is inset 5,8 into the picture with 32 pixels less
		/// height, then the labels are placed.
		/// </summary>
		private void SetDpiScaling()
		{
			Graphics Graphic = this.CreateGraphics();
			this.clmCell.Width = this.GetSizeFromDpiInt(Graphic, 45);
			this.standaloneBarDockControl.Size = new System.Drawing.Size(this.standaloneBarDockControl.Width,
				this.GetSizeFromDpiInt(this.tbCopy.Height) + this.GetSizeFromDpiInt(Graphic, 9));
			this.commentPicture.Location = new System.Drawing.Point(this.commentPicture.Left,
				this.standaloneBarDockControl.Bottom + this.GetSizeFromDpiInt(Graphic, 12));
			this.tEdit.Location = new System.Drawing.Point(this.commentPicture.Left + 5, this.commentPicture.Top + 8);
			this.tEdit.Size = new System.Drawing.Size(this.tEdit.Width, this.commentPicture.Size.Height - 32);
			this.SetLabelsLocations();
			Graphic.Dispose();
		}

		/// <summary>
		/// Places the count label just above the tree border panel, 5 scaled pixels clear, and puts
		/// the caption to its right, 2 scaled pixels lower.
		/// </summary>
		private void SetLabelsLocations()
		{
			this.lTreeCounts.Location = new Point(this.TreeBorderPanel.Left,
				this.TreeBorderPanel.Top - this.lTreeCounts.Height - this.GetSizeFromDpiInt(5));
			this.lTreeCaption.Location = new Point(this.lTreeCounts.Right, this.lTreeCounts.Top + this.GetSizeFromDpiInt(2));
		}

		private void MainTemplate_AdxAboutClick(object sender, System.EventArgs e)
		{
			using (AdxThreadInfo ThreadInfo = new AdxThreadInfo())
				ThreadInfo.ShowAboutForm();
		}

		private void MainTemplate_AdxActivateClick(object sender, System.EventArgs e)
		{
			using (AdxThreadInfo ThreadInfo = new AdxThreadInfo())
				if (ThreadInfo.AppObject.Method2("Comments Manager for Microsoft Excel", Consts.ProductHelpFilePath, "Excel"))
					this.MainTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Never;
		}

		private void MainTemplate_AdxHelpClick(object sender, System.EventArgs e)
		{
			AddinExpress.AddIns.Common.adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath);
		}

		private void MainTemplate_AdxLogoClick(object sender, System.EventArgs e)
		{
			// Process.Start with a web address opens it in the default browser.
			System.Diagnostics.Process.Start("http://www.vendor.example/excel-comments-manager/index.php?r1=visitsite&r2=xl-comments-manager&r3=about");
		}

		private void MainTemplate_AdxSupportClick(object sender, System.EventArgs e)
		{
			using (AdxThreadInfo ThreadInfo = new AdxThreadInfo())
			{
				// The generated link is handed to the shell, which opens it with its registered
				// handler.
				string link = ThreadInfo.GenerateSupportMail();
				System.Diagnostics.Process.Start(link);
			}
		}

		/// <summary>
		/// Paints each node cell from slices of the skin bitmap: a left cap in the first visible
		/// column, a right cap in the last, and a stretched center over the rest of the width. The
		/// skin part is chosen in the order selected, then hovered, then normal. With a single
		/// visible column only the right-cap branch runs, because it is tested first.
		/// </summary>
		private void CommentsTree_CustomDrawNodeCell(object sender,
			DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{
			if (e.Node != null)
			{
				// Clears the whole cell to white; the 2 pixels cut from the bottom below stay
				// white and separate the rows.
				SolidBrush br = new SolidBrush(Color.White);
				e.Graphics.FillRectangle(br, e.Bounds);
				br.Dispose();
				br = null;
				Rectangle nblockRect;
				Rectangle nStretchBlockRect;
				Rectangle nCellRect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height - 2);
				Rectangle nRight = new Rectangle(0, 0, 0, 0);
				Rectangle nLeft = new Rectangle(0, 0, 0, 0);

				if (e.Column.VisibleIndex == e.Node.TreeList.VisibleColumns.Count - 1)
				{
					nblockRect = ResourcesManager.GetSkinPart(SkinParts.NodeRight);
					if (e.Node.Selected)
						nblockRect = ResourcesManager.GetSkinPart(SkinParts.FocusedNodeRight);
					else
						if (e.Node == this.MouseOverNode)
							nblockRect = ResourcesManager.GetSkinPart(SkinParts.OveredNodeRight);
					// Cap widths are the bitmap's pixel widths scaled for DPI. Example: a 6 px cap
					// at 96 DPI starts 6 px left of the cell's right edge.
					nRight = new Rectangle(nCellRect.Right - GetSizeFromDpiInt(e.Graphics,
						nblockRect.Width), nCellRect.Y, GetSizeFromDpiInt(e.Graphics, nblockRect.Width),
						nCellRect.Height);
					e.Graphics.DrawImage(ResourcesManager.GetSkinBmp(), nRight, nblockRect, GraphicsUnit.Pixel);
				}else
					if (e.Column.VisibleIndex == 0)
					{
						nblockRect = ResourcesManager.GetSkinPart(SkinParts.NodeLeft);
						if (e.Node.Selected)
							nblockRect = ResourcesManager.GetSkinPart(SkinParts.FocusedNodeLeft);
						else
							if (e.Node == this.MouseOverNode)
								nblockRect = ResourcesManager.GetSkinPart(SkinParts.OveredNodeLeft);
						nLeft = new Rectangle(nCellRect.X, nCellRect.Y, GetSizeFromDpiInt(e.Graphics,
							nblockRect.Width), nCellRect.Height);
						e.Graphics.DrawImage(ResourcesManager.GetSkinBmp(), nLeft, nblockRect, GraphicsUnit.Pixel);
					}
				nblockRect = ResourcesManager.GetSkinPart(SkinParts.NodeCenter);
				if (e.Node.Selected)
					nblockRect = ResourcesManager.GetSkinPart(SkinParts.FocusedNodeCenter);
				else
					if (e.Node == this.MouseOverNode)
						nblockRect = ResourcesManager.GetSkinPart(SkinParts.OveredNodeCenter);
				// nLeft and nRight stay zero-sized when their cap is not drawn, so the center then
				// spans the whole cell.
				nStretchBlockRect = new Rectangle(nCellRect.X + nLeft.Width, nCellRect.Y,
					nCellRect.Width - nLeft.Width - nRight.Width, nCellRect.Height);
				e.Graphics.DrawImage(ResourcesManager.GetSkinBmp(), nStretchBlockRect, nblockRect, GraphicsUnit.Pixel);

				// The text gets a 4 px indent and is trimmed with an ellipsis when too long.
				int LeftIndent = 4;
				Rectangle TextBounds = new Rectangle(nCellRect.X + LeftIndent, nCellRect.Y,
					nCellRect.Width - LeftIndent, nCellRect.Height);
				StringFormat CenterLeftStringFormat = e.Appearance.GetStringFormat();
				CenterLeftStringFormat.Trimming = StringTrimming.EllipsisCharacter;
				e.Appearance.DrawString(e.Cache, e.CellText, TextBounds, CenterLeftStringFormat);

				// Handled stops the tree list from drawing the cell again over the custom paint.
				e.Handled = true;
			}
		}

		DevExpress.XtraTreeList.Nodes.TreeListNode mouseOverNode = null;
		/// <summary>
		/// The node under the mouse. The setter invalidates the old and the new node so
		/// CustomDrawNodeCell repaints the hover skin, and shows a hand cursor over a node. Setting
		/// the same node again returns early, so moving within one node causes no repaint.
		/// </summary>
		public DevExpress.XtraTreeList.Nodes.TreeListNode MouseOverNode
		{
			get { return mouseOverNode; }
			set
			{
				if (mouseOverNode == value)
					return;
				DevExpress.XtraTreeList.Nodes.TreeListNode prevNode = mouseOverNode;
				mouseOverNode = value;
				if (prevNode != null && prevNode.TreeList != null)
					prevNode.TreeList.InvalidateNode(prevNode);
				if (mouseOverNode != null && mouseOverNode.TreeList != null)
					mouseOverNode.TreeList.InvalidateNode(mouseOverNode);
				if (mouseOverNode == null)
					this.Cursor = System.Windows.Forms.Cursors.Default;
				else
					this.Cursor = System.Windows.Forms.Cursors.Hand;
			}
		}

		/// <summary>
		/// Height is 20 scaled pixels per '\n'-separated line, clamped to 28..60. Example at 96
		/// DPI: 1 line gives 20, raised to 28; 2 lines give 40; 4 lines give 80, cut to 60.
		/// AutoNodeHeight is off in the designer so this value applies.
		/// </summary>
		private void CommentsTree_CalcNodeHeight(object sender, DevExpress.XtraTreeList.CalcNodeHeightEventArgs e)
		{
			int minHeight = this.GetSizeFromDpiInt(28);
			int lineHeight = this.GetSizeFromDpiInt(20);
			int maxHeight = this.GetSizeFromDpiInt(60);
			if (e.Node != null)
				if (e.Node.GetValue(this.clmComment) != null)
				{
					string S = e.Node.GetValue(this.clmComment).ToString();
					string[] parts = S.Split('\n');
					int lineCount = parts.Length;
					int computedHeight = lineCount * lineHeight;
					if (computedHeight < minHeight)
						computedHeight = minHeight;
					else
						if (computedHeight > maxHeight)
							computedHeight = maxHeight;
					e.NodeHeight = computedHeight;
				}
		}

		/// <summary>
		/// Tracks the hovered node and starts a drag. After a MouseDown on a node, the first move
		/// over any node starts DoDragDrop with the dragged node's comment as text and HTML. The
		/// drag state is reset once DoDragDrop returns.
		/// </summary>
		private void CommentsTree_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DevExpress.XtraTreeList.TreeListHitInfo hit = (sender as DevExpress.XtraTreeList.TreeList).CalcHitInfo(
				new System.Drawing.Point(e.X, e.Y));
			if (hit.Node != null)
			{
				this.MouseOverNode = hit.Node;
				if (this.IsDragging && this.DraggedNode != null)
				{
					this.DoDragDrop(this.CreateDataFormats(this.DraggedNode.GetValue(this.clmComment).ToString()),
						System.Windows.Forms.DragDropEffects.Move);
					this.Cursor = System.Windows.Forms.Cursors.Default;
					this.IsDragging = false;
					this.DraggedNode = null;
					this.MouseOverNode = null;
				}
			}
			else
				this.MouseOverNode = null;
		}

		/// <summary>
		/// Clears hover so no row keeps the hover skin once the mouse has left the tree.
		/// </summary>
		private void CommentsTree_MouseLeave(object sender, System.EventArgs e)
		{
			this.MouseOverNode = null;
		}

		/// <summary>
		/// Set by MouseDown on a node and cleared by MouseUp, by a MouseDown off the nodes, or
		/// after a drag ends.
		/// </summary>
		private bool IsDragging = false;
		private DevExpress.XtraTreeList.Nodes.TreeListNode DraggedNode = null;
		private void CommentsTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Gives the tree focus so its KeyDown handler receives the Delete key.
			this.CommentsTree.Focus();
			DevExpress.XtraTreeList.TreeListHitInfo hit = (sender as DevExpress.XtraTreeList.TreeList).CalcHitInfo(
				new System.Drawing.Point(e.X, e.Y));
			if (hit.Node != null)
			{
				this.DraggedNode = hit.Node;
				this.IsDragging = true;
			}
			else
			{
				this.DraggedNode = null;
				this.IsDragging = false;
			}
		}

		private void CommentsTree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.IsDragging = false;
		}

		/// <summary>
		/// Returns the node's Cell column text, or an empty string for a null node or an empty cell
		/// value.
		/// </summary>
		public string GetNodeRangeAddress(DevExpress.XtraTreeList.Nodes.TreeListNode node)
		{
			string Result = string.Empty;
			if (node != null)
				if (node.GetValue(this.clmCell) != null)
					return node.GetValue(this.clmCell).ToString();
			return Result;
		}

		/// <summary>
		/// True while SetCommentsTreeSelection moves focus in code; SelectSelectedCommentsCells
		/// then returns at once, so following Excel into the tree does not select cells back in
		/// Excel.
		/// </summary>
		private bool ChangedBySetTreeSelection = false;
		private void CommentsTree_SelectionChanged(object sender, System.EventArgs e)
		{
			this.SelectSelectedCommentsCells();
		}

		private void CommentsTree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			this.SelectSelectedCommentsCells();
		}

		private void CommentsTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Delete with no modifier keys deletes; Shift+Delete and similar combinations are
			// ignored.
			if (e.KeyCode == System.Windows.Forms.Keys.Delete && e.Modifiers == Keys.None)
				this.DeleteCurrentComment();
		}

		/// <summary>
		/// Builds one range from the addresses of all selected nodes and selects it in Excel.
		/// Example: nodes $A$1 and $C$3 unite into $A$1,$C$3. Nodes with empty addresses are
		/// skipped, and nothing is selected when no address resolves.
		/// </summary>
		public void SelectSelectedCommentsCells()
		{
			if (this.ChangedBySetTreeSelection)
				return;
			int Count = this.CommentsTree.Selection.Count;
			if (Count <= 0)
				return;
			Excel.Range AddressRange = null;
			try
			{
				for (int i = 0; i < Count; i++)
				{
					DevExpress.XtraTreeList.Nodes.TreeListNode node = this.CommentsTree.Selection[i];
					string AddressToSelectIt = this.GetNodeRangeAddress(node);
					if (!string.IsNullOrEmpty(AddressToSelectIt))
					{
						Excel.Range PreviousRange = null;
						Excel.Range NodeRange = null;
						bool ReleaseNodeRange = true;
						try
						{
							NodeRange = AddinExpress.AddIns.Common.XL.adxRangeUtils.RangeByAddressLocal(
								AddressToSelectIt);
							if (NodeRange != null)
							{
								// Ownership rule: the first range found becomes AddressRange and
								// is kept. After that, each Union result replaces AddressRange,
								// and the finally releases both the previous union (PreviousRange) and
								// the range just found.
								PreviousRange = AddressRange;
								if (PreviousRange == null)
								{
									AddressRange = NodeRange;
									ReleaseNodeRange = false;
								}
								else
									AddressRange = this.ExcelApp.Union(PreviousRange, NodeRange,
										Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
										Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
										Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
										Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
										Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
										Missing.Value, Missing.Value, Missing.Value);
							}
						}
						finally
						{
							if (ReleaseNodeRange && NodeRange != null)
								AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(NodeRange);
							NodeRange = null;
							if (PreviousRange != null)
								AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(PreviousRange);
							PreviousRange = null;
						}
					}
				}
				// Selection happens once, after all ranges are united, so Excel sees a single
				// selection change.
				if (AddressRange != null)
					AddinExpress.AddIns.Common.XL.adxRangeUtils.RangeSelect(AddressRange);
			}
			finally
			{
				if (AddressRange != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(AddressRange);
				AddressRange = null;
			}
		}

		/// <summary>
		/// Wraps a fragment in the clipboard HTML format, whose header gives byte offsets into the
		/// whole string for the HTML, the fragment and the selection.
		/// </summary>
		internal static string ConvertToHtmlFragment(string fragment)
		{
			string UnicodeToAnsi = string.Empty;
			// An empty fragment skips the conversion, and the body then holds an empty fragment.
			if (fragment != string.Empty)
			{
				// Decoding the UTF-8 bytes with the default ANSI code page gives one char per byte
				// on a single-byte code page, so the string lengths used below equal UTF-8 byte
				// counts.
				Encoding ansiEnc = Encoding.GetEncoding(0);
				byte[] utf8Bytes = Encoding.UTF8.GetBytes(fragment);
				UnicodeToAnsi = ansiEnc.GetString(utf8Bytes);
			}

			string sourceURI = "http://www.vendor.example/";
			string header = "Version:1.0\r\n" + "StartHTML:{0,8}\r\n" + "EndHTML:{1,8}\r\n" + "StartFragment:{2,8}\r\n" +
				"EndFragment:{3,8}\r\n" + "StartSelection:{2,8}\r\n" + "EndSelection:{3,8}\r\n" + "SourceURL:{4}\r\n" + "{5}";
			// Each offset is padded to 8 characters by {0,8}, so the header length does not depend
			// on the values. Formatting with zeros therefore gives the real offset where the body
			// starts: 105 renders as "     105", as wide as "       0".
			int bodyStart = string.Format(header, 0, 0, 0, 0, sourceURI, "").Length;
			string htmlBody = "<meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\" />" +
				string.Format("<HTML><HEAD></HEAD><BODY><!--StartFragment-->{0}<!--EndFragment--></BODY></HTML>", UnicodeToAnsi);
			// The fragment starts right after the StartFragment marker. fragmentEnd adds its
			// length, which is a byte count as explained above.
			int fragmentStart = bodyStart + htmlBody.IndexOf("<!--StartFragment-->") + "<!--StartFragment-->".Length;
			int fragmentEnd = fragmentStart + UnicodeToAnsi.Length;
			// The same header is formatted again with the real offsets. EndHTML is bodyStart plus
			// the body length, and the selection offsets repeat the fragment offsets.
			return string.Format("Version:1.0\r\nStartHTML:{0,8}\r\n" + "EndHTML:{1,8}\r\n" + "StartFragment:{2,8}\r\n" +
				"EndFragment:{3,8}\r\n" + "StartSelection:{2,8}\r\n" + "EndSelection:{3,8}\r\n" + "SourceURL:{4}\r\n{5}",
				bodyStart, bodyStart + htmlBody.Length, fragmentStart, fragmentEnd, sourceURI, htmlBody);
		}

		/// <summary>
		/// Puts the text in the data object twice: once as a plain string, once in the clipboard
		/// HTML format.
		/// </summary>
		private System.Windows.Forms.DataObject CreateDataFormats(string str)
		{
			System.Windows.Forms.DataObject obj = new System.Windows.Forms.DataObject();
			obj.SetData(str);
			obj.SetData(System.Windows.Forms.DataFormats.Html, MainControls.ConvertToHtmlFragment(str));
			return obj;
		}

		/// <summary>
		/// Clicking the picture area shows the editor even when it is empty, so a comment can be
		/// typed on a cell that has none.
		/// </summary>
		private void commentPicture_MouseDown(object sender, MouseEventArgs e)
		{
			this.SetEditorVisibility(true);
			this.tEdit.Focus();
		}

		private void tEdit_MouseDown(object sender, MouseEventArgs e)
		{
			this.tEdit.Focus();
		}

		/// <summary>
		/// Leaving the editor writes its text to the selected cell; empty text deletes that cell's
		/// comment.
		/// </summary>
		private void tEdit_Leave(object sender, System.EventArgs e)
		{
			this.SaveCommentText();
		}

		private int LatestSelectionStart = 0;
		/// <summary>
		/// Ctrl+Enter saves right away and marks the key handled; plain Enter still inserts a line
		/// break. The caret position is kept first so RestoreMemoFocus can put it back.
		/// </summary>
		private void tEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.CheckReadyForSave();
			if ((e.KeyCode == System.Windows.Forms.Keys.Return) && (e.Modifiers == System.Windows.Forms.Keys.Control))
			{
				this.LatestSelectionStart = this.tEdit.SelectionStart;
				this.SaveCommentText();
				e.Handled = true;
				this.RestoreMemoFocus();
			}
		}

		/// <summary>
		/// Called when the pane loses focus, so typed text reaches Excel without leaving the editor
		/// first.
		/// </summary>
		public void PaneFocusLeave()
		{
			this.SaveCommentText();
		}

		private void bExport_Click(object sender, System.EventArgs e)
		{
			this.ExportComments();
		}

		/// <summary>
		/// One handler for all toolbar items, dispatched by item identity; the bool passed to the
		/// copy methods picks replace (true) or append (false).
		/// </summary>
		private void ToolBarButtonClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item == this.tbPrevious)
			{
				this.GoToNode(-1);
				return;
			}

			if (e.Item == this.tbNext)
			{
				this.GoToNode(1);
				return;
			}

			if (e.Item == this.tbDelete)
			{
				this.DeleteCurrentComment();
				return;
			}

			if (e.Item == this.tbCopy)
			{
				this.CopyCurrentComment();
				return;
			}

			if (e.Item == this.tbPaste)
			{
				this.PasteSavedComment();
				return;
			}

			if (e.Item == this.tbInsertPicture)
			{
				this.InsertPictureIntoComment();
				return;
			}

			if (e.Item == this.tbInsertAuthor)
			{
				this.InsertAuthor();
				return;
			}

			if (e.Item == this.tbInsertDate)
			{
				this.InsertDate();
				return;
			}

			if (e.Item == this.tbInsertTime)
			{
				this.InsertTime();
				return;
			}

			if (e.Item == this.tbAddToCell)
			{
				this.CopyCommentsToCell(false);
				return;
			}

			if (e.Item == this.tbReplaceToCell)
			{
				this.CopyCommentsToCell(true);
				return;
			}

			if (e.Item == this.tbReplaceToComment)
			{
				this.CopyCellsToComments(true);
				return;
			}

			if (e.Item == this.tbAddToComment)
			{
				this.CopyCellsToComments(false);
				return;
			}

			if (e.Item == this.tbSave)
				this.SaveCommentText();
		}

		/// <summary>
		/// Excel comment text uses bare "\n", while the editor needs Environment.NewLine. Example:
		/// "a\nb" becomes "a\r\nb", and StringToNstr turns it back into "a\nb".
		/// </summary>
		public string StringToNewLines(string str)
		{
			return str.Replace("\n", System.Environment.NewLine);
		}

		public string StringToNstr(string str)
		{
			return str.Replace(System.Environment.NewLine, "\n");
		}

		/// <summary>
		/// A selection that is not a range, such as a shape, clears the editor. COM errors are
		/// logged, not thrown, and the editor is shown only when it ends up with text.
		/// </summary>
		private void RefreshCommentInformation()
		{
			object Selection = null;
			try
			{
				try
				{
					Selection = ExcelApp.Selection;
					if (Selection != null && Selection is Excel.Range)
						RefreshCommentInformation(Selection as Excel.Range);
					else
						this.tEdit.Text = string.Empty;
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.RefreshCommentInformation", ex.Message);
				}
			}
			finally
			{
				if (Selection != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
				Selection = null;
			}
			this.SetEditorVisibility(!string.IsNullOrEmpty(this.tEdit.Text));
		}

		/// <summary>
		/// Loads the top-left cell's comment, focuses its node (or clears the tree focus when there
		/// is no comment), records OldCommentText, resets the changed flag and updates the buttons.
		/// </summary>
		private void RefreshCommentInformation(Excel.Range ARange)
		{
			bool bFilled = false;
			Excel.Comment Comment = null;
			try
			{
				Comment = this.GetComment(ARange);
				if (Comment != null)
				{
					bFilled = true;
					string str = Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing);
					str = this.StringToNewLines(str);
					this.tEdit.Text = str;
				}
				else
					this.tEdit.Text = string.Empty;
				this.SetCommentsTreeSelection(Comment);
			}
			finally
			{
				if (Comment != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comment);
				Comment = null;
			}
			if (!bFilled)
				this.tEdit.Text = string.Empty;
			this.OldCommentText = this.tEdit.Text;
			this.CommentTextChanged = false;
			this.SetToolBarButtonsEnabled();
		}

		/// <summary>
		/// Linear search that compares the comment's parent cell address, in the default absolute
		/// A1 form that RefreshCommentsTree also stores, with each node's Cell value; returns null
		/// when no node matches.
		/// </summary>
		private DevExpress.XtraTreeList.Nodes.TreeListNode GetNodeByComment(Excel.Comment AComment)
		{
			if (AComment == null)
				return null;
			object Parent = null;
			try
			{
				Parent = AComment.Parent;
				if (Parent != null && Parent is Excel.Range)
				{
					string CellAddress =
						(Parent as Excel.Range).get_Address(Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlA1,
							Missing.Value, Missing.Value);
					for (int i = 0; i < this.CommentsTree.Nodes.Count; i++)
						if (this.CommentsTree.Nodes[i].GetValue("Cell").ToString() == CellAddress)
							return this.CommentsTree.Nodes[i];
				}
			}
			finally
			{
				if (Parent != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Parent);
			}
			return null;
		}

		/// <summary>
		/// For a null comment, the selection is cleared before focus, so the FocusedNodeChanged
		/// handler finds no selected nodes and does not touch Excel.
		/// </summary>
		private void SetCommentsTreeSelection(Excel.Comment AComment)
		{
			if (AComment == null)
			{
				this.CommentsTree.Selection.Clear();
				this.CommentsTree.FocusedNode = null;
				return;
			}
			DevExpress.XtraTreeList.Nodes.TreeListNode Node = this.GetNodeByComment(AComment);
			if (Node != null)
			{
				// The guard keeps this focus change from selecting cells in Excel again.
				this.ChangedBySetTreeSelection = true;
				this.CommentsTree.FocusedNode = Node;
				this.ChangedBySetTreeSelection = false;
			}
		}

		/// <summary>
		/// Returns the top-left cell of the current selection, or null for a selection that is not
		/// a range; the caller must release the returned range.
		/// </summary>
		private Excel.Range GetTopCell()
		{
			object Selection = null;
			try
			{
				try
				{
					Selection = ExcelApp.Selection;
					if (Selection != null && Selection is Excel.Range)
						return this.GetTopCell(Selection as Excel.Range);
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.RefreshCommentInformation", ex.Message);
				}
			}
			finally
			{
				if (Selection != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
				Selection = null;
			}
			return null;
		}

		/// <summary>
		/// Cells[1,1] is the first cell of the range. Example: B2:D5 gives B2. The Cells collection
		/// is released here, while the returned cell belongs to the caller.
		/// </summary>
		private Excel.Range GetTopCell(Excel.Range ARange)
		{
			Excel.Range Cells = null;
			try
			{
				try
				{
					Cells = ARange.Cells;
					if (Cells != null)
						return Cells[1, 1] as Excel.Range;
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.GetTopCell()", ex.Message);
				}
			}
			finally
			{
				if (Cells != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Cells);
				Cells = null;
			}
			return null;
		}

		/// <summary>
		/// Comment of the current selection's top-left cell, or null; the caller releases it.
		/// </summary>
		private Excel.Comment GetComment()
		{
			object Selection = null;
			try
			{
				try
				{
					Selection = ExcelApp.Selection;
					if (Selection != null && Selection is Excel.Range)
					   return this.GetComment(Selection as Excel.Range);
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.RefreshCommentInformation", ex.Message);
				}
			}
			finally
			{
				if (Selection != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
				Selection = null;
			}
			return null;
		}

		/// <summary>
		/// Only the top-left cell's comment counts, so with a multi-cell selection only the first
		/// cell's comment is read or edited.
		/// </summary>
		private Excel.Comment GetComment(Excel.Range ARange)
		{
			Excel.Range TopCell = null;
			try
			{
				try
				{
					TopCell = GetTopCell(ARange);
					if (TopCell != null)
						return TopCell.Comment;
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.GetComment()", ex.Message);
				}
			}
			finally
			{
				if (TopCell != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(TopCell);
				TopCell = null;
			}
			return null;
		}

		/// <summary>
		/// Puts the caret at LatestSelectionStart with nothing selected.
		/// </summary>
		private void RestoreMemoFocus()
		{
			this.tEdit.Focus();
			this.tEdit.SelectionStart = this.LatestSelectionStart;
			this.tEdit.SelectionLength = 0;
		}

		/// <summary>
		/// Writes the editor text to the current selection; a selection that is not a range is
		/// ignored.
		/// </summary>
		private void SaveCommentText()
		{
            object Selection = null;
            try
            {
                try
                {
                    Selection = ExcelApp.Selection;
					if (Selection != null && Selection is Excel.Range)
						SaveCommentText(Selection as Excel.Range, this.tEdit.Text);
                }
                catch (System.Exception ex)
                {
                    Log.AddException(" #### MainControls.SaveCommentText", ex.Message);
                }
            }
            finally
            {
                if (Selection != null)
                    AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
                Selection = null;
            }
		}

		/// <summary>
		/// Empty text deletes an existing comment. Other text replaces the comment's text, or
		/// creates a comment on the top-left cell, with AutoSize on so the box fits. The tree is
		/// not rebuilt here: a new or deleted comment changes the count, and the next poll picks
		/// that up.
		/// </summary>
		private void SaveCommentText(Excel.Range CommentRange, string newText)
		{
			Excel.Comment Comment = null;
			Excel.Range TopCell = null;
			Excel.Shape MyShape = null;
			Excel.TextFrame MyTextFrame = null;
			try
			{
                // Turns the editor's line breaks back into the bare "\n" that Excel stores.
                string nStr = StringToNstr(newText);
				bool Deleting = false;
				if (string.IsNullOrEmpty(nStr))
					Deleting = true;
				Comment = this.GetComment(CommentRange);
				if (Comment != null)
				{
                    if (Deleting)
						Comment.Delete();
					else
					{
						Comment.Text(nStr, Missing.Value, Missing.Value);
						MyShape = Comment.Shape;
						MyTextFrame = MyShape.TextFrame;
						MyTextFrame.AutoSize = true;
					}
				}
				else
					if (!Deleting)
					{
						TopCell = this.GetTopCell(CommentRange);
						if (TopCell != null)
						{
							TopCell.AddComment(nStr);
							Comment = TopCell.Comment;
							MyShape = Comment.Shape;
							MyTextFrame = MyShape.TextFrame;
							MyTextFrame.AutoSize = true;
						}
					}
				// The node lookup uses the A1 address of the range passed in; when no node has
				// that address, nothing changes.
				this.RefreshNodeCommentByCell(CommentRange.get_Address(Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlA1,
					Missing.Value, Missing.Value));
			}
			finally
			{
				if (Comment != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comment);
				Comment = null;
				if (TopCell != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(TopCell);
				TopCell = null;
				if (MyShape != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(MyShape);
				MyShape = null;
				if (MyTextFrame != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(MyTextFrame);
				MyTextFrame = null;
			}
		}
		#region CommentsTree
		/// <summary>
		/// Example: 1 gives "1 comment is on the current sheet"; 0 or 3 gives "comments are".
		/// </summary>
		private void SetCommentsTreeLabel()
		{
			this.lTreeCounts.Text = string.Format("{0}", this.CommentsTree.Nodes.Count);
			this.lTreeCaption.Text = string.Format("comment{0} {1} on the current sheet", (this.CommentsTree.Nodes.Count == 1 ? "" : "s"),
				(this.CommentsTree.Nodes.Count == 1 ? "is" : "are"));
            SetLabelsLocations();
		}

		/// <summary>
		/// Mark step of the rebuild: every node starts marked for deletion.
		/// </summary>
		private void SetAllNodesToDelete()
		{
			for (int i = 0; i < this.CommentsTree.Nodes.Count; i++)
			   this.CommentsTree.Nodes[i].SetValue(this.clmDelete, true);
		}

		/// <summary>
		/// Sweep list: the nodes still marked after all of Excel's comments have been visited.
		/// </summary>
		private List<DevExpress.XtraTreeList.Nodes.TreeListNode> GetNodesToDelete()
		{
			List<DevExpress.XtraTreeList.Nodes.TreeListNode> Result = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
			for (int i = 0; i < this.CommentsTree.Nodes.Count; i++)
				if ((bool)CommentsTree.Nodes[i].GetValue(clmDelete))
					Result.Add(CommentsTree.Nodes[i]);
			return Result;
		}

		/// <summary>
		/// Marks all nodes, then for each comment updates the node with the same address or appends
		/// one, and unmarks it; nodes still marked are removed. Index stores the comment's 1-based
		/// position in the Comments collection and drives sorting and GoToNode. COM errors are
		/// logged, and the finally always ends the update, sorts and relabels.
		/// </summary>
		private void RefreshCommentsTree()
		{
			this.CommentsTree.BeginUpdate();
			this.CommentsTree.BeginUnboundLoad();
			this.SetAllNodesToDelete();

			object ActiveSheet = null;
			Excel.Comments Comments = null;
			try
			{
				try
				{
					ActiveSheet = ExcelApp.ActiveSheet;
					// A chart sheet has no comments, so the sweep below empties the tree.
					if (ActiveSheet is Excel.Worksheet)
					{
						Comments = (ActiveSheet as Excel.Worksheet).Comments;
						if (Comments != null)
						{
							int CommentCount = Comments.Count;
							for (int j = 1; j <= CommentCount; j++)
							{
								Excel.Comment Comment = null;
								Excel.Range Cells = null;
								try
								{
									Comment = Comments[j];
									if (Comment != null)
									{
                                        // Comments whose parent is not a range get no node.
                                        if (!(Comment.Parent is Excel.Range))
                                            continue;
										Cells = Comment.Parent as Excel.Range;
										string CellAddress = string.Empty;
										string CellAddressFullWithUrl = string.Empty;
										if (Cells != null)
										{
											CellAddress = Cells.get_Address(Missing.Value, Missing.Value, Excel.XlReferenceStyle.xlA1,
												Missing.Value, Missing.Value);
											// External absolute address, used as the hyperlink
											// target when exporting.
											CellAddressFullWithUrl = Cells.get_Address(true, true,
												Excel.XlReferenceStyle.xlA1, true, null);
										}
										DevExpress.XtraTreeList.Nodes.TreeListNode Node = null;
										Node = this.CommentsTree.FindNodeByFieldValue("Cell", CellAddress);
										if (Node == null)
											Node = this.CommentsTree.AppendNode(null, -1);
										Node.SetValue(this.clmComment, Comment.Text(Missing.Value, Missing.Value, Missing.Value));
										Node.SetValue(this.clmCell, CellAddress);
										Node.SetValue(this.clmIndex, j);
										Node.SetValue(this.clmDelete, false);
										Node.SetValue(this.clmFullAddress, CellAddressFullWithUrl);
									}
								}
								finally
								{
									if (Comment != null)
										AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comment);
									Comment = null;
									if (Cells != null)
										AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Cells);
									Cells = null;
								}
							}
						}
					}
					List<DevExpress.XtraTreeList.Nodes.TreeListNode> NodesToDelete = this.GetNodesToDelete();
					foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in NodesToDelete)
					{
						// Selection and focus are cleared before each delete, so no removed node
						// is focused and the focus handler finds no selected nodes to send to
						// Excel.
						this.CommentsTree.Selection.Clear();
						this.CommentsTree.FocusedNode = null;
						this.CommentsTree.DeleteNode(node);
					}
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.RefreshCommentsTree", ex.Message);
				}
			}
			finally
			{
				this.CommentsTree.EndUnboundLoad();
				this.CommentsTree.EndUpdate();

				// Sorts by Index every time, so the rows follow the order of Excel's Comments
				// collection.
				this.CommentsTree.BeginSort();
				this.clmIndex.SortOrder = System.Windows.Forms.SortOrder.Ascending;
				this.CommentsTree.EndSort();

				this.SetCommentsTreeLabel();
				if (ActiveSheet != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(ActiveSheet);
				ActiveSheet = null;
				if (Comments != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comments);
				Comments = null;
			}
		}

		/// <summary>
		/// Updates the text of the node whose Cell equals the address; an empty address, a cell
		/// without a comment, or a missing node leaves the tree unchanged.
		/// </summary>
		private void RefreshNodeCommentByCell(string CellAddress)
		{
			if (CellAddress == string.Empty)
				return;
			Excel.Range RefCells = null;
			Excel.Comment Comment = null;
			try
			{
				this.CommentsTree.BeginUpdate();
				RefCells = AddinExpress.AddIns.Common.XL.adxRangeUtils.RangeByAddressLocal(CellAddress);
				if (RefCells != null)
				{
					Comment = GetComment(RefCells);
					if (Comment != null)
					{
						DevExpress.XtraTreeList.Nodes.TreeListNode Node = null;
						Node = this.CommentsTree.FindNodeByFieldValue("Cell", CellAddress);
						if (Node != null)
							Node.SetValue(this.clmComment, Comment.Text(Missing.Value, Missing.Value, Missing.Value));
					}
				}
			}
			finally
			{
				this.CommentsTree.EndUpdate();
				if (RefCells != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(RefCells);
				RefCells = null;
				if (Comment != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comment);
				Comment = null;
			}
		}

		/// <summary>
		/// Clears the editor and saves, which deletes the selected cell's comment, then removes the
		/// focused node. Example: 5 comments become 4 in Excel, and the cached count drops to 4, so
		/// the next poll does not rebuild.
		/// </summary>
		private void DeleteCurrentComment()
		{
			this.tEdit.Text = string.Empty;
			this.SaveCommentText();
			DevExpress.XtraTreeList.Nodes.TreeListNode node = this.CommentsTree.FocusedNode;
			this.CommentsTree.Selection.Clear();
			this.CommentsTree.FocusedNode = null;
			this.CommentsTree.DeleteNode(node);
			this.LatestCommentsCount--;
			this.SetCommentsTreeLabel();
			this.SetToolBarButtonsEnabled();
			this.SetEditorVisibility(false);
		}
		#endregion CommentsTree

		#region CommentsButtons
		/// <summary>
		/// Moves by Index value, not by row. Example: focused Index 3 with direction -1 looks up
		/// Index 2; with no focused node, 0 + 1 finds Index 1, the first comment. An index with no
		/// node leaves focus unchanged. The current text is saved before focus moves.
		/// </summary>
		private void GoToNode(int Direction)
		{
			int CurrentIndex = 0;
			if (this.CommentsTree.FocusedNode != null)
				CurrentIndex = Convert.ToInt32(this.CommentsTree.FocusedNode.GetValue(this.clmIndex));
			CurrentIndex += Direction;
			this.SaveCommentText();

			DevExpress.XtraTreeList.Nodes.TreeListNode node = this.CommentsTree.FindNodeByFieldValue("Index", CurrentIndex);
			// A focus change fires FocusedNodeChanged, which selects the node's cell in Excel.
			if (node != null)
				this.CommentsTree.FocusedNode = node;
		}

		/// <summary>
		/// Records the external address and text of the selected cell's comment, then updates the
		/// buttons so paste becomes available.
		/// </summary>
		private void CopyCurrentComment()
		{
			Excel.Range CurrentCell = null;
			Excel.Comment CurrentComment = null;
			try
			{
				CurrentCell = GetTopCell();
				if (CurrentCell != null)
				{
					CurrentComment = this.GetComment(CurrentCell);
					this.CopiedCellAddress = CurrentCell.get_Address(true, true, Excel.XlReferenceStyle.xlA1, true, null);
					string str = CurrentComment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing);
					this.CopiedCommentText = str;
				}
			}
			finally
			{
				if (CurrentCell != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(CurrentCell);
				CurrentCell = null;
				if (CurrentComment != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(CurrentComment);
				CurrentComment = null;
			}    
			this.SetToolBarButtonsEnabled();
		}

		/// <summary>
		/// If the copied cell still holds the copied text, it is the copy source. Otherwise the
		/// copied text is first written into the selection, and the selection's top cell becomes
		/// the source. Copy plus PasteSpecial of comments carries the whole comment, not only its
		/// text. Buttons are disabled for the duration and re-enabled in the finally.
		/// </summary>
		private void PasteSavedComment()
		{
			if (string.IsNullOrEmpty(this.CopiedCellAddress) || string.IsNullOrEmpty(this.CopiedCommentText))
				return;
			Excel.Range SavedCell = null;
			Excel.Comment SavedComment = null;
			object Selection = null;
			try
			{
				// Buttons stay disabled during the paste; the early return below still re-enables
				// them through the outer finally.
				this.SetToolBarButtonsEnabled(false);
				Selection = ExcelApp.Selection;
				if (Selection == null || !(Selection is Excel.Range))
					return;
				bool sameComment = false;
				if (!string.IsNullOrEmpty(this.CopiedCellAddress))
				{
					SavedCell = AddinExpress.AddIns.Common.XL.adxRangeUtils.RangeByAddressLocal(this.CopiedCellAddress);
					if (SavedCell != null)
					{
						SavedComment = this.GetComment(SavedCell);
						if (SavedComment != null)
						{
							string str = SavedComment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing);
							if (str == this.CopiedCommentText)
								sameComment = true;
						}
					}
				}
				try
				{
					// The user's clipboard contents are saved before Copy overwrites them and
					// restored afterwards even if the paste throws.
					ClipboardDataSaver.Save();
					if (!sameComment)
					{
						this.SaveCommentText(Selection as Excel.Range, this.CopiedCommentText);
						if (SavedCell != null)
						AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(SavedCell);
						SavedCell = null;
						SavedCell = this.GetTopCell();
					}
					// Only comments are pasted, so the target cells keep their values and formats.
					SavedCell.Copy(Missing.Value);
					(Selection as Excel.Range).PasteSpecial(Excel.XlPasteType.xlPasteComments,
					Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
				}
				finally
				{
					ClipboardDataSaver.Restore();
				}
			}
			finally
			{
				if (Selection != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
				Selection = null;
				if (SavedCell != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(SavedCell);
				SavedCell = null;
				if (SavedComment != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(SavedComment);
				SavedComment = null;
				this.SetToolBarButtonsEnabled();
			}
		}
		#endregion CommentsButtons

		#region Insert

		/// <summary>
		/// Works only for a range selection; errors are logged.
		/// </summary>
		private void InsertPictureIntoComment()
		{
			object Selection = null;
			try
			{
				try
				{
					Selection = ExcelApp.Selection;
					if (Selection != null && Selection is Excel.Range)
						InsertPictureIntoComment(Selection as Excel.Range);
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.InsertPictureIntoComment", ex.Message);
				}
			}
			finally
			{
				if (Selection != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
				Selection = null;
			}
		}

		/// <summary>
		/// One image file may be chosen; Cancel does nothing.
		/// </summary>
		private void InsertPictureIntoComment(Excel.Range CommentedCell)
		{
			OpenFileDialog FileDialog = new OpenFileDialog();
			FileDialog.Multiselect = false;
			FileDialog.Filter = Consts.OpenImageFilter;
			FileDialog.Title = Consts.OpenImageCaption;
			if (FileDialog.ShowDialog() == DialogResult.OK)
				InsertPictureIntoComment(CommentedCell, FileDialog.FileName);
		}

		/// <summary>
		/// Creates a comment on the top-left cell when there is none, sizes its shape to the
		/// image's pixel width and height, and fills it with the picture. A new comment gets " " as
		/// text.
		/// </summary>
		private void InsertPictureIntoComment(Excel.Range CommentedCell, string ImagePath)
		{
			Excel.Range TopCell = null;
			Excel.Comment Comment = null;
			Excel.Shape MyShape = null;
			Excel.FillFormat Fill = null;
			try
			{
				try
				{
					TopCell = this.GetTopCell(CommentedCell);
					Comment = TopCell.Comment;
					bool CommentExists = true;
					if (Comment == null)
					{
						CommentExists = false;
						TopCell.AddComment(System.Type.Missing);
						Comment = TopCell.Comment;
					}
					if (Comment != null)
					{
						MyShape = Comment.Shape;
						if (MyShape != null)
						{
							Fill = MyShape.Fill;
							if (Fill != null)
							{
								Image Img = Image.FromFile(ImagePath);
								MyShape.Width = Img.Width;
								MyShape.Height = Img.Height;
								// Image.FromFile keeps the file locked until disposal, so the
								// image is disposed before Excel reads the same file.
								Img.Dispose();
								Fill.UserPicture(ImagePath);
								if (!CommentExists)
									Comment.Text(" ", Missing.Value, Missing.Value);
							}
						}
					}
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.InsertPictureIntoComment", ex.Message);
				}
			}
			finally
			{
				if (TopCell != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(TopCell);
				TopCell = null;
				if (Comment != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comment);
				Comment = null;
				if (MyShape != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(MyShape);
				MyShape = null;
				if (Fill != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Fill);
				Fill = null;
			}
		}

		private void InsertAuthor()
		{
            // Excel's UserName is inserted at the caret and saved at once.
            InsertStringIntoComment(this.ExcelApp.UserName);
		}

		private void InsertDate()
		{
            InsertStringIntoComment(DateTime.Now.ToShortDateString());
		}

		private void InsertTime()
		{
            InsertStringIntoComment(DateTime.Now.ToShortTimeString());
		}

        /// <summary>
        /// Inserts at the caret; text not at position 0 is preceded by a line break. Example:
        /// "Note" with the caret at 4 and "12:30" gives "Note\r\n12:30" with the caret at 4 + 7 =
        /// 11. The result is saved to Excel immediately.
        /// </summary>
        private void InsertStringIntoComment(string str)
        {
            string s = "";
            int iRestorePosition = 0;

            if (string.IsNullOrEmpty(tEdit.Text))
            {
                s = str;
                iRestorePosition = str.Length;
            }
            else
            {
                s = tEdit.Text.Insert(tEdit.SelectionStart, (tEdit.SelectionStart == 0 ? "" : 
					Environment.NewLine) + str);
                // The extra 2 covers the "\r\n" inserted before the string.
                iRestorePosition = (tEdit.SelectionStart == 0 ? str.Length : str.Length + 2);
            }
            LatestSelectionStart = tEdit.SelectionStart + iRestorePosition;
            tEdit.Text = s;
            SaveCommentText();
            RestoreMemoFocus();
        }

		/// <summary>
		/// Appends to the cell's comment, joined by "\n", unless the existing text is blank. A new
		/// comment is seeded with " ", so its trimmed text is empty and str replaces it. Example:
		/// "a" plus "b" gives "a\nb". Afterwards the editor and the node are refreshed.
		/// </summary>
		private void InsertStringIntoComment(Excel.Range CommentedCell, string str)
		{
			Excel.Range TopCell = null;
			Excel.Comment Comment = null;
			try
			{
				try
				{
					TopCell = this.GetTopCell(CommentedCell);
					Comment = TopCell.Comment;
					if (Comment == null)
					{
						TopCell.AddComment(System.Type.Missing);
						Comment = TopCell.Comment;
						Comment.Text(" ", System.Type.Missing, System.Type.Missing);
					}
					if (Comment != null)
					{
						string sOriginalStr = Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing);
                        string sNewStr = (string.IsNullOrEmpty(sOriginalStr.Trim()) ? str : sOriginalStr + "\n" + str);
						Comment.Text(sNewStr, System.Type.Missing, System.Type.Missing);
						this.RefreshCommentInformation();
						this.RefreshNodeCommentByCell(CommentedCell.get_Address(Missing.Value, Missing.Value,
							Excel.XlReferenceStyle.xlA1, Missing.Value, Missing.Value));
					}
				}
				catch (System.Exception ex)
				{
					Log.AddException(" #### MainControls.InsertStringToComment", ex.Message);
				}
			}
			finally
			{
				if (TopCell != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(TopCell);
				TopCell = null;
				if (Comment != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comment);
				Comment = null;
			}
		}
		#endregion Insert
		#region CopyToButtons
		/// <summary>
		/// A single cell is used as is; a larger selection is narrowed with SpecialCells to cells
		/// with comments, and Excel raises an error when none are found, which the catch logs. Each
		/// area is walked by column, then row, and cells with formulas are skipped. Replace sets
		/// the value to the comment text. Append joins the value and the comment with no separator:
		/// "Q1" and "ok" give "Q1ok".
		/// </summary>
		private void CopyCommentsToCell(bool Replace)
		{
			object Selection = null;
			Excel.Range Cells = null;
			Excel.Areas Areas = null;
			bool OldScreenUpdating = true;
			try
			{
				this.SetToolBarButtonsEnabled(false);
				// Screen updating and the cursor are changed for the loop and restored in the
				// finally, even after an error.
				OldScreenUpdating = this.ExcelApp.ScreenUpdating;
				this.ExcelApp.ScreenUpdating = false;
				this.ExcelApp.Cursor = Excel.XlMousePointer.xlWait;
				Selection = ExcelApp.Selection;
				if (Selection != null && Selection is Excel.Range)
				{
					if (AddinExpress.AddIns.Common.XL.adxRangeUtils.IsSingleCellRange(Selection as Excel.Range))
						Cells = Selection as Excel.Range;
					else
						Cells = (Selection as Excel.Range).SpecialCells(Excel.XlCellType.xlCellTypeComments, Type.Missing);
					if (Cells != null)
					{
						Areas = Cells.Areas;
						if (Areas != null)
						{
							for (int i = 1; i <= Areas.Count; i++)
							{
								Excel.Range Area = null;
								try
								{
									Area = Areas[i];
									if (Area != null)
									{
										int Columns = AddinExpress.AddIns.Common.XL.adxRangeUtils.ColumnsCount(Area);
										int Rows = AddinExpress.AddIns.Common.XL.adxRangeUtils.RowsCount(Area);
										for (int j = 1; j <= Columns; j++)
										{
											for (int k = 1; k <= Rows; k++)
											{
												Excel.Range CurrentCell = null;
												Excel.Comment CellComment = null;
												try
												{
													CurrentCell = Area[k, j] as Excel.Range;
													if (CurrentCell != null)
													{
														if ((bool)CurrentCell.HasFormula)
															continue;
														CellComment = this.GetComment(CurrentCell);
														object Str = string.Empty;
														if (Replace)
															Str = CellComment.Text(Missing.Value, Missing.Value, Missing.Value);
														else
														{
															// The value is read and written late-bound with the
															// English culture, so the conversion does not depend
															// on the user's locale.
															object CellValue = CurrentCell.GetType().InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null,
															CurrentCell, null, AddinExpress.AddIns.Common.XL.adxExcelUtils.Application.EnglishCulture);
                                                            Str = CellValue + CellComment.Text(Missing.Value, Missing.Value, Missing.Value);
														}
														CurrentCell.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null,
														CurrentCell, new Object[] { Str }, AddinExpress.AddIns.Common.XL.adxExcelUtils.Application.EnglishCulture);
													}
												}
												finally
												{
													if (CurrentCell != null)
														AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(CurrentCell);
													CurrentCell = null;
													if (CellComment != null)
														AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(CellComment);
													CellComment = null;
												}
											}
										}
									}
								}
								finally
								{
									if (Area != null)
										AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Area);
									Area = null;
								}
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Log.AddException(" #### MainControls.CopyCommentsToCell", ex.Message);
			}
			finally
			{
				// For a single cell, Cells is the Selection object itself, released once below.
				if (Selection != null && !object.ReferenceEquals(Selection, Cells))
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
				Selection = null;
				if (Cells != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Cells);
				Cells = null;
				if (Areas != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Areas);
				Areas = null;
				this.ExcelApp.ScreenUpdating = OldScreenUpdating;
				this.ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
				this.SetToolBarButtonsEnabled();
			}
		}

		/// <summary>
		/// Walks every cell of every area and uses its displayed Text. Replace mode, or a cell
		/// without a comment, goes through SaveCommentText, so an empty cell in replace mode
		/// deletes its comment. Otherwise the text is appended with InsertStringIntoComment.
		/// </summary>
		private void CopyCellsToComments(bool Replace)
		{
			object Selection = null;
			Excel.Areas Areas = null;
			bool OldScreenUpdating = true;
			try
			{
				this.SetToolBarButtonsEnabled(false);
				OldScreenUpdating = this.ExcelApp.ScreenUpdating;
				this.ExcelApp.ScreenUpdating = false;
				this.ExcelApp.Cursor = Excel.XlMousePointer.xlWait;
				Selection = this.ExcelApp.Selection;
				if (Selection != null && Selection is Excel.Range)
				{
					Areas = (Selection as Excel.Range).Areas;
					if (Areas != null)
					{
						for (int i = 1; i <= Areas.Count; i++)
						{
							Excel.Range Area = null;
							try
							{
								Area = Areas[i];
								if (Area != null)
								{
									int Columns = AddinExpress.AddIns.Common.XL.adxRangeUtils.ColumnsCount(Area);
									int Rows = AddinExpress.AddIns.Common.XL.adxRangeUtils.RowsCount(Area);
									for (int j = 1; j <= Columns; j++)
									{
										for (int k = 1; k <= Rows; k++)
										{
											Excel.Range CurrentCell = null;
											Excel.Comment CellComment = null;
											try
											{
												CurrentCell = Area[k, j] as Excel.Range;
												if (CurrentCell != null)
												{
													CellComment = this.GetComment(CurrentCell);
													string Str = CurrentCell.Text.ToString();
													if ((Replace) || (CellComment == null))
														this.SaveCommentText(CurrentCell, Str);
													else
														this.InsertStringIntoComment(CurrentCell, Str);
												}
											}
											finally
											{
												if (CurrentCell != null)
													AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(CurrentCell);
												CurrentCell = null;
												if (CellComment != null)
													AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(CellComment);
												CellComment = null;
											}
										}
									}
								}
							}
							finally
							{
								if (Area != null)
									AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Area);
								Area = null;
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Log.AddException(" #### MainControls.CopyCellsToComments", ex.Message);
			}
			finally
			{
				if (Selection != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Selection);
				Selection = null;
				if (Areas != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Areas);
				Areas = null;
				this.ExcelApp.ScreenUpdating = OldScreenUpdating;
				this.ExcelApp.Cursor = Excel.XlMousePointer.xlDefault;
				this.SetToolBarButtonsEnabled();
			}
		}
		#endregion CopyToButtons
		#region Export
		/// <summary>
		/// Writes a string into Cells[Row, Column]. Header cells are bold and centered
		/// horizontally, other cells are centered vertically. A non-null Sheet adds a hyperlink
		/// whose sub-address is LinkAddress and whose display text is the value. Any comment on the
		/// target cell is removed.
		/// </summary>
		private void SetCellValue(Excel.Range Cells, int Row, int Column, string value, bool Bold, Excel.Worksheet Sheet, string LinkAddress)
		{
			if (Cells == null)
				return;
			Excel.Range Range = null;
			Excel.Font Font = null;
			Excel.Comment Comment = null;
			try
			{
				Range = Cells[Row, Column] as Excel.Range;
				if (Range != null)
				{
					Range.Value2 = value;
					if (Bold)
					{
						Font = Range.Font;
						Font.Bold = true;
						Range.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
					}
					else
						Range.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
					if (Sheet != null)
						Sheet.Hyperlinks.Add(Range, "", LinkAddress,
						Range.Value2, Missing.Value);
					Comment = Range.Comment;
					if (Comment != null)
						Comment.Delete();
				}
			}
			finally
			{
				if (Range != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Range);
				Range = null;
				if (Font != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Font);
				Font = null;
				if (Comment != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Comment);
				Comment = null;
			}
		}

		/// <summary>
		/// AutoFits the 1-based column Index of Cells.
		/// </summary>
		private void AutoFitColumn(Excel.Range Cells, int Index)
		{
			Excel.Range Columns = null;
			Excel.Range Column = null;
			try
			{
				Columns = Cells.Columns;
				if (Columns != null)
				{
					Column = Columns[Index, Missing.Value] as Excel.Range;
					if (Column != null)
						Column.AutoFit();
				}
			}
			finally
			{
				if (Columns != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Columns);
				Columns = null;
				if (Column != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Column);
				Column = null;
			}
		}

		/// <summary>
		/// AutoFits the 1-based row Index of Cells.
		/// </summary>
		private void AutoFitRow(Excel.Range Cells, int Index)
		{
			Excel.Range Rows = null;
			Excel.Range Row = null;
			try
			{
				Rows = Cells.Rows;
				if (Rows != null)
				{
					Row = Rows[Index, Missing.Value] as Excel.Range;
					if (Row != null)
						Row.AutoFit();
				}
			}
			finally
			{
				if (Rows != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Rows);
				Rows = null;
				if (Row != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Row);
				Row = null;
			}
		}
		
		/// <summary>
		/// Adds a new one-sheet workbook and writes a header row plus one row per tree node, in
		/// tree order: address with a hyperlink, then text. Columns and rows are then autofit.
		/// Calculation and screen updating are restored in the finally.
		/// </summary>
		private void ExportComments()
		{
			bool OldScreenUpdating = true;
			Excel.Workbooks Books = null;
			Excel.Workbook ExTempBook = null;
			Excel.Sheets Sheets = null;
			Excel.Worksheet ExTempSheet = null;
			Excel.Range Cells = null;
			Excel.XlCalculation OldCalculation = ExcelApp.Calculation;
			try
			{
				OldScreenUpdating = this.ExcelApp.ScreenUpdating;
				this.ExcelApp.ScreenUpdating = false;
				this.ExcelApp.Calculation = Excel.XlCalculation.xlCalculationManual;
		
				Books = this.ExcelApp.Workbooks;
				if (Books != null)
				{
					// Workbooks.Add is called late-bound with the single-worksheet template.
					ExTempBook = Books.GetType().InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod, null, Books,
						new Object[] { Excel.XlWBATemplate.xlWBATWorksheet }) as Excel.Workbook;
					if (ExTempBook != null)
					{
						Sheets = ExTempBook.Worksheets;
						if (Sheets != null)
						{
							ExTempSheet = Sheets[1] as Excel.Worksheet;
							if (ExTempSheet != null)
							{
								Cells = ExTempSheet.Cells;
								if (Cells != null)
								{
									SetCellValue(Cells, 1, 1, "Cell address", true, null, "");
									SetCellValue(Cells, 1, 2, "Comment text", true, null, "");
									int RowIndex = 2;
									foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in CommentsTree.Nodes)
									{
										SetCellValue(Cells, RowIndex, 1, node.GetValue(clmCell).ToString(), false, ExTempSheet,
											node.GetValue(clmFullAddress).ToString());
										SetCellValue(Cells, RowIndex, 2, node.GetValue(clmComment).ToString(), false, null, "");
										RowIndex++;
									}
									this.AutoFitColumn(Cells, 1);
									this.AutoFitColumn(Cells, 2);
									// Example: 3 nodes fill rows 2 to 4, RowIndex ends at 5, and
									// rows 4 down to 1 are autofit, the header included.
									for (int i = RowIndex - 1; i > 0; i--)
										AutoFitRow(Cells, i);
								}
							}
						}
					}
				}
			}
			finally
			{
				if (Books != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Books);
				Books = null;
				if (ExTempBook != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(ExTempBook);
				ExTempBook = null;
				if (Sheets != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Sheets);
				Sheets = null;
				if (ExTempSheet != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(ExTempSheet);
				ExTempSheet = null;
				if (Cells != null)
					AddinExpress.AddIns.Common.adxUtils.ReleaseComObject(Cells);
				Cells = null;
				this.ExcelApp.Calculation = OldCalculation;
				this.ExcelApp.ScreenUpdating = OldScreenUpdating;
			}
		}
		#endregion Export

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;
		private AddinExpress.AddIns.Templates.TaskPaneTemplate MainTemplate;
		private DevExpress.XtraEditors.MemoEdit tEdit;
		private DevExpress.XtraTreeList.TreeList CommentsTree;
		private DevExpress.XtraTreeList.Columns.TreeListColumn clmCell;
		private DevExpress.XtraTreeList.Columns.TreeListColumn clmComment;
		private CommentPicture commentPicture;
		private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar CommentsToolbar;
		private System.Windows.Forms.ImageList imageList16;
		private System.Windows.Forms.Label lTreeCaption;
		private System.Windows.Forms.Panel TreeBorderPanel;
		private System.Windows.Forms.Label lTreeCounts;
		/// <summary>
		/// Hidden column: the comment's position in Excel's Comments collection, used for sorting
		/// and next/previous.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn clmIndex;
		/// <summary>
		/// Hidden column: the mark-and-sweep flag used by RefreshCommentsTree.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn clmDelete;
		private DevExpress.XtraBars.BarButtonItem tbPrevious;
		private DevExpress.XtraBars.BarButtonItem tbNext;
		private DevExpress.XtraBars.BarButtonItem tbDelete;
		private DevExpress.XtraBars.BarButtonItem tbCopy;
		private DevExpress.XtraBars.BarButtonItem tbPaste;
		private DevExpress.XtraBars.BarSubItem tbCopyToCell;
		private DevExpress.XtraBars.BarButtonItem tbAddToCell;
		private DevExpress.XtraBars.BarButtonItem tbReplaceToCell;
		private DevExpress.XtraBars.BarSubItem tbCopyFromCell;
		private DevExpress.XtraBars.BarButtonItem tbReplaceToComment;
		private DevExpress.XtraBars.BarButtonItem tbAddToComment;
		private DevExpress.XtraBars.BarSubItem tbInsert;
		private DevExpress.XtraBars.BarButtonItem tbInsertPicture;
		private DevExpress.XtraBars.BarButtonItem tbInsertAuthor;
		private DevExpress.XtraBars.BarButtonItem tbInsertDate;
		private DevExpress.XtraBars.BarButtonItem tbInsertTime;
		private DevExpress.XtraBars.BarButtonItem tbSave;
		private DevExpress.XtraEditors.SimpleButton bExport;
		/// <summary>
		/// Hidden column: the external absolute address, used only by export hyperlinks.
		/// </summary>
		private DevExpress.XtraTreeList.Columns.TreeListColumn clmFullAddress;
		private DevExpress.Utils.ToolTipController toolTipController;

		/// <summary>
		/// Disposes the designer components container before the base class cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only the Comment and Cell columns are visible in the tree, and it has no headers. Save,
		/// Previous and Next exist on the toolbar with Visibility Never, so those actions are
		/// reached only through code and the keyboard.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControls));
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
			this.MainTemplate = new AddinExpress.AddIns.Templates.TaskPaneTemplate();
			this.bExport = new DevExpress.XtraEditors.SimpleButton();
			this.lTreeCounts = new System.Windows.Forms.Label();
			this.lTreeCaption = new System.Windows.Forms.Label();
			this.standaloneBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.tEdit = new DevExpress.XtraEditors.MemoEdit();
			this.commentPicture = new CommentPicture();
			this.CommentsTree = new DevExpress.XtraTreeList.TreeList();
			this.clmComment = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.clmCell = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.clmIndex = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.clmDelete = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.clmFullAddress = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.TreeBorderPanel = new System.Windows.Forms.Panel();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.CommentsToolbar = new DevExpress.XtraBars.Bar();
			this.tbDelete = new DevExpress.XtraBars.BarButtonItem();
			this.tbCopy = new DevExpress.XtraBars.BarButtonItem();
			this.tbPaste = new DevExpress.XtraBars.BarButtonItem();
			this.tbCopyToCell = new DevExpress.XtraBars.BarSubItem();
			this.tbAddToCell = new DevExpress.XtraBars.BarButtonItem();
			this.tbReplaceToCell = new DevExpress.XtraBars.BarButtonItem();
			this.tbCopyFromCell = new DevExpress.XtraBars.BarSubItem();
			this.tbAddToComment = new DevExpress.XtraBars.BarButtonItem();
			this.tbReplaceToComment = new DevExpress.XtraBars.BarButtonItem();
			this.tbInsert = new DevExpress.XtraBars.BarSubItem();
			this.tbInsertPicture = new DevExpress.XtraBars.BarButtonItem();
			this.tbInsertAuthor = new DevExpress.XtraBars.BarButtonItem();
			this.tbInsertDate = new DevExpress.XtraBars.BarButtonItem();
			this.tbInsertTime = new DevExpress.XtraBars.BarButtonItem();
			this.tbSave = new DevExpress.XtraBars.BarButtonItem();
			this.tbPrevious = new DevExpress.XtraBars.BarButtonItem();
			this.tbNext = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imageList16 = new System.Windows.Forms.ImageList(this.components);
			this.MainTemplate.InnerPanel.SuspendLayout();
			this.MainTemplate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CommentsTree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			this.SuspendLayout();
			// 
			// MainTemplate
			// 
			this.MainTemplate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.MainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainTemplate.HeaderPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MainTemplate.Header.BackgroundImage")));
			this.MainTemplate.HeaderPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.MainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.MainTemplate.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.MainTemplate.HeaderPanel.Name = "Header";
			this.MainTemplate.HeaderPanel.Size = new System.Drawing.Size(300, 6);
			this.MainTemplate.HeaderPanel.TabIndex = 7;
			this.MainTemplate.InnerPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(234, 239, 243);
			this.MainTemplate.InnerPanel.Appearance.BackColor2 = System.Drawing.Color.FromArgb(234, 239, 243);
			this.MainTemplate.InnerPanel.Appearance.BorderColor = System.Drawing.Color.FromArgb(35, 87, 140);
			this.MainTemplate.InnerPanel.Appearance.Options.UseBackColor = true;
			this.MainTemplate.InnerPanel.Appearance.Options.UseBorderColor = true;
			this.MainTemplate.InnerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.MainTemplate.InnerPanel.Controls.Add(this.bExport);
			this.MainTemplate.InnerPanel.Controls.Add(this.lTreeCounts);
			this.MainTemplate.InnerPanel.Controls.Add(this.lTreeCaption);
			this.MainTemplate.InnerPanel.Controls.Add(this.standaloneBarDockControl);
			this.MainTemplate.InnerPanel.Controls.Add(this.tEdit);
			this.MainTemplate.InnerPanel.Controls.Add(this.commentPicture);
			this.MainTemplate.InnerPanel.Controls.Add(this.CommentsTree);
			this.MainTemplate.InnerPanel.Controls.Add(this.TreeBorderPanel);
			this.MainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainTemplate.InnerPanel.Location = new System.Drawing.Point(6, 6);
			this.MainTemplate.InnerPanel.LookAndFeel.SkinName = "Ixnenex_Blue1";
			this.MainTemplate.InnerPanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.MainTemplate.InnerPanel.LookAndFeel.UseWindowsXPTheme = true;
			this.MainTemplate.InnerPanel.Margin = new System.Windows.Forms.Padding(0);
			this.MainTemplate.InnerPanel.Name = "Panel";
			this.MainTemplate.InnerPanel.Size = new System.Drawing.Size(288, 613);
			this.MainTemplate.InnerPanel.TabIndex = 11;
			this.MainTemplate.Location = new System.Drawing.Point(0, 0);
			this.MainTemplate.LookAndFeel.SkinName = "Ixnenex_Blue1";
			this.MainTemplate.MinimumSize = new System.Drawing.Size(125, 125);
			this.MainTemplate.Name = "MainTemplate";
			this.MainTemplate.ShowActivateButton = DevExpress.XtraBars.BarItemVisibility.Always;
			this.MainTemplate.ShowHelpButton = DevExpress.XtraBars.BarItemVisibility.Always;
			this.MainTemplate.ShowOptionsButton = DevExpress.XtraBars.BarItemVisibility.Never;
			this.MainTemplate.Size = new System.Drawing.Size(300, 651);
			this.MainTemplate.TabIndex = 0;
			this.MainTemplate.AdxAboutClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.MainTemplate_AdxAboutClick);
			this.MainTemplate.AdxHelpClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.MainTemplate_AdxHelpClick);
			this.MainTemplate.AdxSupportClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.MainTemplate_AdxSupportClick);
			this.MainTemplate.AdxLogoClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.MainTemplate_AdxLogoClick);
			this.MainTemplate.AdxActivateClick += new AddinExpress.AddIns.Templates.TaskPaneTemplate.ClickEventHandler(this.MainTemplate_AdxActivateClick);
			// 
			// bExport
			// 
			this.bExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bExport.Location = new System.Drawing.Point(185, 585);
			this.bExport.Name = "bExport";
			this.bExport.Size = new System.Drawing.Size(100, 23);
			toolTipTitleItem1.Text = "Export";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Export all comments to another workbook.";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.bExport.SuperTip = superToolTip1;
			this.bExport.TabIndex = 10;
			this.bExport.Text = "Export";
			this.bExport.Click += new System.EventHandler(this.bExport_Click);
			// 
			// lTreeCounts
			// 
			this.lTreeCounts.AutoSize = true;
			this.lTreeCounts.BackColor = System.Drawing.Color.Transparent;
			this.lTreeCounts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lTreeCounts.Location = new System.Drawing.Point(7, 239);
			this.lTreeCounts.Name = "lTreeCounts";
			this.lTreeCounts.Size = new System.Drawing.Size(14, 13);
			this.lTreeCounts.TabIndex = 6;
			this.lTreeCounts.Text = "0";
			this.lTreeCounts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lTreeCaption
			// 
			this.lTreeCaption.AutoSize = true;
			this.lTreeCaption.BackColor = System.Drawing.Color.Transparent;
			this.lTreeCaption.Location = new System.Drawing.Point(24, 239);
			this.lTreeCaption.Name = "lTreeCaption";
			this.lTreeCaption.Size = new System.Drawing.Size(176, 13);
			this.lTreeCaption.TabIndex = 3;
			this.lTreeCaption.Text = "comments are on the current sheet";
			// 
			// standaloneBarDockControl
			// 
			this.standaloneBarDockControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.standaloneBarDockControl.Appearance.BackColor = System.Drawing.Color.Gray;
			this.standaloneBarDockControl.Appearance.Options.UseBackColor = true;
			this.standaloneBarDockControl.Appearance.Options.UseImage = true;
			this.standaloneBarDockControl.CausesValidation = false;
			this.standaloneBarDockControl.Location = new System.Drawing.Point(4, 3);
			this.standaloneBarDockControl.Name = "standaloneBarDockControl";
			this.standaloneBarDockControl.Size = new System.Drawing.Size(280, 25);
			this.standaloneBarDockControl.Text = "standaloneBarDockControl1";
			// 
			// tEdit
			// 
			this.tEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tEdit.EditValue = "";
			this.tEdit.Location = new System.Drawing.Point(18, 52);
			this.tEdit.Name = "tEdit";
			this.tEdit.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.tEdit.Properties.Appearance.Options.UseFont = true;
			this.tEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.tEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.tEdit.Size = new System.Drawing.Size(254, 128);
			toolTipTitleItem2.Text = "Enter text to automatically add it as a comment  ";
			superToolTip2.Items.Add(toolTipTitleItem2);
			this.tEdit.SuperTip = superToolTip2;
			this.tEdit.TabIndex = 0;
			this.tEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tEdit_KeyDown);
			this.tEdit.Leave += new System.EventHandler(this.tEdit_Leave);
			this.tEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tEdit_MouseDown);
			// 
			// commentPicture
			// 
			this.commentPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.commentPicture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.commentPicture.BackColor = System.Drawing.Color.White;
			this.commentPicture.Location = new System.Drawing.Point(7, 40);
			this.commentPicture.Name = "commentPicture";
			this.commentPicture.Size = new System.Drawing.Size(274, 175);
			this.commentPicture.TabIndex = 2;
			this.commentPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.commentPicture_MouseDown);
			// 
			// CommentsTree
			// 
			this.CommentsTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.CommentsTree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.CommentsTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.clmComment,
				this.clmCell,
				this.clmIndex,
				this.clmDelete,
				this.clmFullAddress});
			this.CommentsTree.Location = new System.Drawing.Point(12, 267);
			this.CommentsTree.Name = "CommentsTree";
			this.CommentsTree.OptionsBehavior.AutoNodeHeight = false;
			this.CommentsTree.OptionsBehavior.Editable = false;
			this.CommentsTree.OptionsBehavior.ImmediateEditor = false;
			this.CommentsTree.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.CommentsTree.OptionsView.ShowColumns = false;
			this.CommentsTree.OptionsView.ShowFocusedFrame = false;
			this.CommentsTree.OptionsView.ShowHorzLines = false;
			this.CommentsTree.OptionsView.ShowIndicator = false;
			this.CommentsTree.OptionsView.ShowRoot = false;
			this.CommentsTree.OptionsView.ShowVertLines = false;
			this.CommentsTree.Size = new System.Drawing.Size(263, 305);
			this.CommentsTree.TabIndex = 1;
			this.CommentsTree.ToolTipController = this.toolTipController;
			this.CommentsTree.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.CommentsTree_CalcNodeHeight);
			this.CommentsTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.CommentsTree_FocusedNodeChanged);
			this.CommentsTree.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.CommentsTree_CustomDrawNodeCell);
			this.CommentsTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CommentsTree_KeyDown);
			this.CommentsTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommentsTree_MouseDown);
			this.CommentsTree.MouseLeave += new System.EventHandler(this.CommentsTree_MouseLeave);
			this.CommentsTree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CommentsTree_MouseMove);
			this.CommentsTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CommentsTree_MouseUp);
			// 
			// clmComment
			// 
			this.clmComment.Caption = "Comment";
			this.clmComment.FieldName = "Comment";
			this.clmComment.Name = "clmComment";
			this.clmComment.OptionsColumn.AllowEdit = false;
			this.clmComment.OptionsColumn.AllowMove = false;
			this.clmComment.OptionsColumn.AllowSort = false;
			this.clmComment.Visible = true;
			this.clmComment.VisibleIndex = 0;
			this.clmComment.Width = 139;
			// 
			// clmCell
			// 
			this.clmCell.Caption = "Cell";
			this.clmCell.FieldName = "Cell";
			this.clmCell.Name = "clmCell";
			this.clmCell.OptionsColumn.AllowEdit = false;
			this.clmCell.OptionsColumn.AllowMove = false;
			this.clmCell.OptionsColumn.AllowSort = false;
			this.clmCell.OptionsColumn.FixedWidth = true;
			this.clmCell.Visible = true;
			this.clmCell.VisibleIndex = 1;
			this.clmCell.Width = 45;
			// 
			// clmIndex
			// 
			this.clmIndex.Caption = "Index";
			this.clmIndex.FieldName = "Index";
			this.clmIndex.Name = "clmIndex";
			this.clmIndex.OptionsColumn.AllowEdit = false;
			this.clmIndex.OptionsColumn.AllowMove = false;
			// 
			// clmDelete
			// 
			this.clmDelete.Caption = "Delete";
			this.clmDelete.FieldName = "Delete";
			this.clmDelete.Name = "clmDelete";
			// 
			// clmFullAddress
			// 
			this.clmFullAddress.FieldName = "clmFullAddress";
			this.clmFullAddress.Name = "clmFullAddress";
			this.clmFullAddress.OptionsColumn.AllowEdit = false;
			this.clmFullAddress.OptionsColumn.AllowFocus = false;
			this.clmFullAddress.OptionsColumn.AllowMove = false;
			this.clmFullAddress.OptionsColumn.AllowSize = false;
			this.clmFullAddress.OptionsColumn.AllowSort = false;
			// 
			// toolTipController
			// 
			this.toolTipController.AutoPopDelay = 50000;
			this.toolTipController.InitialDelay = 40;
			this.toolTipController.ReshowDelay = 1;
			this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
			// 
			// TreeBorderPanel
			// 
			this.TreeBorderPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TreeBorderPanel.BackColor = System.Drawing.Color.Transparent;
			this.TreeBorderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TreeBorderPanel.Location = new System.Drawing.Point(4, 258);
			this.TreeBorderPanel.Name = "TreeBorderPanel";
			this.TreeBorderPanel.Size = new System.Drawing.Size(280, 322);
			this.TreeBorderPanel.TabIndex = 5;
			// 
			// barManager
			// 
			this.barManager.AllowCustomization = false;
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
				this.CommentsToolbar});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.DockControls.Add(this.standaloneBarDockControl);
			this.barManager.Form = this;
			this.barManager.Images = this.imageList16;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				this.tbPrevious,
				this.tbNext,
				this.tbDelete,
				this.tbCopy,
				this.tbPaste,
				this.tbCopyToCell,
				this.tbAddToCell,
				this.tbReplaceToCell,
				this.tbCopyFromCell,
				this.tbReplaceToComment,
				this.tbAddToComment,
				this.tbInsert,
				this.tbInsertPicture,
				this.tbInsertAuthor,
				this.tbInsertDate,
				this.tbInsertTime,
				this.tbSave});
			this.barManager.MaxItemId = 31;
			// 
			// CommentsToolbar
			// 
			this.CommentsToolbar.BarName = "Comments Toolbar";
			this.CommentsToolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
			this.CommentsToolbar.DockCol = 0;
			this.CommentsToolbar.DockRow = 0;
			this.CommentsToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.CommentsToolbar.FloatLocation = new System.Drawing.Point(261, 155);
			this.CommentsToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.tbDelete, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbCopy, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbPaste),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbCopyToCell, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbCopyFromCell),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbInsert, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbSave, true),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbPrevious),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbNext)});
			this.CommentsToolbar.OptionsBar.AllowQuickCustomization = false;
			this.CommentsToolbar.OptionsBar.DisableClose = true;
			this.CommentsToolbar.OptionsBar.DisableCustomization = true;
			this.CommentsToolbar.OptionsBar.DrawDragBorder = false;
			this.CommentsToolbar.StandaloneBarDockControl = this.standaloneBarDockControl;
			this.CommentsToolbar.Text = "Comments Toolbar";
			// 
			// tbDelete
			// 
			this.tbDelete.Caption = "Delete";
			this.tbDelete.Id = 12;
			this.tbDelete.ImageIndex = 1;
			this.tbDelete.Name = "tbDelete";
			toolTipTitleItem3.Text = "Delete";
			superToolTip3.Items.Add(toolTipTitleItem3);
			this.tbDelete.SuperTip = superToolTip3;
			this.tbDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbCopy
			// 
			this.tbCopy.Caption = "Copy";
			this.tbCopy.Id = 13;
			this.tbCopy.ImageIndex = 0;
			this.tbCopy.Name = "tbCopy";
			toolTipTitleItem4.Text = "Copy";
			superToolTip4.Items.Add(toolTipTitleItem4);
			this.tbCopy.SuperTip = superToolTip4;
			this.tbCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbPaste
			// 
			this.tbPaste.Caption = "Paste";
			this.tbPaste.Id = 14;
			this.tbPaste.ImageIndex = 5;
			this.tbPaste.Name = "tbPaste";
			toolTipTitleItem5.Text = "Paste";
			superToolTip5.Items.Add(toolTipTitleItem5);
			this.tbPaste.SuperTip = superToolTip5;
			this.tbPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbCopyToCell
			// 
			this.tbCopyToCell.Caption = "Comment to Cell";
			this.tbCopyToCell.Id = 18;
			this.tbCopyToCell.ImageIndex = 9;
			this.tbCopyToCell.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.tbAddToCell),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbReplaceToCell)});
			this.tbCopyToCell.Name = "tbCopyToCell";
			this.tbCopyToCell.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			toolTipTitleItem6.Text = "Comment to Cell";
			superToolTip6.Items.Add(toolTipTitleItem6);
			this.tbCopyToCell.SuperTip = superToolTip6;
			// 
			// tbAddToCell
			// 
			this.tbAddToCell.Caption = "Add comment text to the cell";
			this.tbAddToCell.Id = 19;
			this.tbAddToCell.Name = "tbAddToCell";
			toolTipTitleItem7.Text = "Add comment text to the cell";
			superToolTip7.Items.Add(toolTipTitleItem7);
			this.tbAddToCell.SuperTip = superToolTip7;
			this.tbAddToCell.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbReplaceToCell
			// 
			this.tbReplaceToCell.Caption = "Replace cell contents with comment text";
			this.tbReplaceToCell.Id = 20;
			this.tbReplaceToCell.Name = "tbReplaceToCell";
			toolTipTitleItem8.Text = "Replace cell contents with comment text";
			superToolTip8.Items.Add(toolTipTitleItem8);
			this.tbReplaceToCell.SuperTip = superToolTip8;
			this.tbReplaceToCell.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbCopyFromCell
			// 
			this.tbCopyFromCell.Caption = "Cell to Comment";
			this.tbCopyFromCell.Id = 21;
			this.tbCopyFromCell.ImageIndex = 2;
			this.tbCopyFromCell.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.tbAddToComment),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbReplaceToComment)});
			this.tbCopyFromCell.Name = "tbCopyFromCell";
			this.tbCopyFromCell.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			toolTipTitleItem9.Text = "Cell to Comment";
			superToolTip9.Items.Add(toolTipTitleItem9);
			this.tbCopyFromCell.SuperTip = superToolTip9;
			// 
			// tbAddToComment
			// 
			this.tbAddToComment.Caption = "Add cell text to the comment";
			this.tbAddToComment.Id = 23;
			this.tbAddToComment.Name = "tbAddToComment";
			toolTipTitleItem10.Text = "Add cell text to the comment";
			superToolTip10.Items.Add(toolTipTitleItem10);
			this.tbAddToComment.SuperTip = superToolTip10;
			this.tbAddToComment.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbReplaceToComment
			// 
			this.tbReplaceToComment.Caption = "Replace comment contents with cell text";
			this.tbReplaceToComment.Id = 22;
			this.tbReplaceToComment.Name = "tbReplaceToComment";
			toolTipTitleItem11.Text = "Replace comment contents with cell text";
			superToolTip11.Items.Add(toolTipTitleItem11);
			this.tbReplaceToComment.SuperTip = superToolTip11;
			this.tbReplaceToComment.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbInsert
			// 
			this.tbInsert.Caption = "Insert";
			this.tbInsert.Id = 24;
			this.tbInsert.ImageIndex = 3;
			this.tbInsert.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.tbInsertPicture),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbInsertAuthor),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbInsertDate),
				new DevExpress.XtraBars.LinkPersistInfo(this.tbInsertTime)});
			this.tbInsert.MenuCaption = "Insert";
			this.tbInsert.Name = "tbInsert";
			this.tbInsert.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			toolTipTitleItem12.Text = "Insert";
			superToolTip12.Items.Add(toolTipTitleItem12);
			this.tbInsert.SuperTip = superToolTip12;
			// 
			// tbInsertPicture
			// 
			this.tbInsertPicture.Caption = "Insert Picture";
			this.tbInsertPicture.Id = 25;
			this.tbInsertPicture.Name = "tbInsertPicture";
			toolTipTitleItem13.Text = "Insert Picture";
			superToolTip13.Items.Add(toolTipTitleItem13);
			this.tbInsertPicture.SuperTip = superToolTip13;
			this.tbInsertPicture.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbInsertAuthor
			// 
			this.tbInsertAuthor.Caption = "Insert Author";
			this.tbInsertAuthor.Id = 26;
			this.tbInsertAuthor.Name = "tbInsertAuthor";
			toolTipTitleItem14.Text = "Insert Author";
			superToolTip14.Items.Add(toolTipTitleItem14);
			this.tbInsertAuthor.SuperTip = superToolTip14;
			this.tbInsertAuthor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbInsertDate
			// 
			this.tbInsertDate.Caption = "Insert Current Date";
			this.tbInsertDate.Id = 27;
			this.tbInsertDate.Name = "tbInsertDate";
			toolTipTitleItem15.Text = "Insert Current Date";
			superToolTip15.Items.Add(toolTipTitleItem15);
			this.tbInsertDate.SuperTip = superToolTip15;
			this.tbInsertDate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbInsertTime
			// 
			this.tbInsertTime.Caption = "Insert Current Time";
			this.tbInsertTime.Id = 28;
			this.tbInsertTime.Name = "tbInsertTime";
			toolTipTitleItem16.Text = "Insert Current Time";
			superToolTip16.Items.Add(toolTipTitleItem16);
			this.tbInsertTime.SuperTip = superToolTip16;
			this.tbInsertTime.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbSave
			// 
			this.tbSave.Caption = "Save";
			this.tbSave.Id = 30;
			this.tbSave.ImageIndex = 8;
			this.tbSave.Name = "tbSave";
			this.tbSave.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.tbSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbPrevious
			// 
			this.tbPrevious.Caption = "Previous";
			this.tbPrevious.Id = 10;
			this.tbPrevious.ImageIndex = 7;
			this.tbPrevious.Name = "tbPrevious";
			this.tbPrevious.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.tbPrevious.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// tbNext
			// 
			this.tbNext.Caption = "Next";
			this.tbNext.Id = 11;
			this.tbNext.ImageIndex = 4;
			this.tbNext.Name = "tbNext";
			this.tbNext.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.tbNext.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ToolBarButtonClicked);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(300, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 651);
			this.barDockControlBottom.Size = new System.Drawing.Size(300, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 651);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(300, 0);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 651);
			// 
			// imageList16
			// 
			this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
			this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList16.Images.SetKeyName(0, "copy.png");
			this.imageList16.Images.SetKeyName(1, "delete.png");
			this.imageList16.Images.SetKeyName(2, "fromcell.png");
			this.imageList16.Images.SetKeyName(3, "insert.png");
			this.imageList16.Images.SetKeyName(4, "next16.png");
			this.imageList16.Images.SetKeyName(5, "paste.png");
			this.imageList16.Images.SetKeyName(6, "picture_comment-16.png");
			this.imageList16.Images.SetKeyName(7, "previous16.png");
			this.imageList16.Images.SetKeyName(8, "save16.png");
			this.imageList16.Images.SetKeyName(9, "tocell.png");
			this.imageList16.Images.SetKeyName(10, "copy16.png");
			this.imageList16.Images.SetKeyName(11, "delete16.png");
			this.imageList16.Images.SetKeyName(12, "fromcell16.png");
			this.imageList16.Images.SetKeyName(13, "insert16.png");
			this.imageList16.Images.SetKeyName(14, "paste16.png");
			this.imageList16.Images.SetKeyName(15, "tocell16.png");
			// 
			// MainControls
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.MainTemplate);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MainControls";
			this.Size = new System.Drawing.Size(300, 651);
			this.MainTemplate.InnerPanel.ResumeLayout(false);
			this.MainTemplate.InnerPanel.PerformLayout();
			this.MainTemplate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CommentsTree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
