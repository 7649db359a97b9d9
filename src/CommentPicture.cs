/*
 * A white panel drawn as a framed comment box. Eight picture boxes form the frame: corners keep a
 * fixed size, and edges are anchored and stretched so the frame follows resizes. A grey, centred
 * hint label fills the middle. Frame images are only loaded when SetOfficeColorTheme is called.
 * That method picks "blue" or "black" by Excel version and Office colour scheme. Mouse-downs on
 * the label are re-raised as the control's own.
 */
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.AddIns.Common.XL;

namespace AddinExpress.AddIns.xlCommentsManager
{
    public class CommentPicture : UserControl
    {
        private PictureBox picTopLeft;
        private PictureBox picTopCenter;
        private PictureBox picBottomLeft;
        private PictureBox picTopRight;
        private PictureBox picBottomRight;
        private PictureBox picCenterRight;
        private PictureBox picCenterLeft;
        private PictureBox picBottomCenter;
        private Label lBackgroundText;
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The left and right columns are 6 px wide and the top row is 6 px high. The bottom row is
        /// 28 px high, and its right corner is 57 px wide.
        /// </summary>
        private void InitializeComponent()
        {
            picBottomLeft = new PictureBox();
            picTopCenter = new PictureBox();
            picTopLeft = new PictureBox();
            picTopRight = new PictureBox();
            picBottomRight = new PictureBox();
            picCenterRight = new PictureBox();
            picCenterLeft = new PictureBox();
            picBottomCenter = new PictureBox();
            lBackgroundText = new Label();
            ((ISupportInitialize)(picBottomLeft)).BeginInit();
            ((ISupportInitialize)(picTopCenter)).BeginInit();
            ((ISupportInitialize)(picTopLeft)).BeginInit();
            ((ISupportInitialize)(picTopRight)).BeginInit();
            ((ISupportInitialize)(picBottomRight)).BeginInit();
            ((ISupportInitialize)(picCenterRight)).BeginInit();
            ((ISupportInitialize)(picCenterLeft)).BeginInit();
            ((ISupportInitialize)(picBottomCenter)).BeginInit();
            SuspendLayout();
            // 
            // picBottomLeft
            // 
            picBottomLeft.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            picBottomLeft.Location = new System.Drawing.Point(0, 151);
            picBottomLeft.Name = "picBottomLeft";
            picBottomLeft.Size = new System.Drawing.Size(6, 28);
            picBottomLeft.TabIndex = 2;
            picBottomLeft.TabStop = false;
            // 
            // picTopCenter
            // 
            picTopCenter.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right))));
            picTopCenter.Location = new System.Drawing.Point(6, 0);
            picTopCenter.Name = "picTopCenter";
            picTopCenter.Size = new System.Drawing.Size(251, 6);
            picTopCenter.SizeMode = PictureBoxSizeMode.StretchImage;
            picTopCenter.TabIndex = 1;
            picTopCenter.TabStop = false;
            // 
            // picTopLeft
            // 
            picTopLeft.Location = new System.Drawing.Point(0, 0);
            picTopLeft.Name = "picTopLeft";
            picTopLeft.Size = new System.Drawing.Size(6, 30);
            picTopLeft.TabIndex = 0;
            picTopLeft.TabStop = false;
            // 
            // picTopRight
            // 
            picTopRight.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            picTopRight.Location = new System.Drawing.Point(257, 0);
            picTopRight.Name = "picTopRight";
            picTopRight.Size = new System.Drawing.Size(6, 30);
            picTopRight.TabIndex = 3;
            picTopRight.TabStop = false;
            // 
            // picBottomRight
            // 
            picBottomRight.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            picBottomRight.Location = new System.Drawing.Point(207, 151);
            picBottomRight.Name = "picBottomRight";
            picBottomRight.Size = new System.Drawing.Size(57, 28);
            picBottomRight.TabIndex = 4;
            picBottomRight.TabStop = false;
            // 
            // picCenterRight
            // 
            picCenterRight.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Right))));
            picCenterRight.Location = new System.Drawing.Point(257, 6);
            picCenterRight.Name = "picCenterRight";
            picCenterRight.Size = new System.Drawing.Size(6, 145);
            picCenterRight.SizeMode = PictureBoxSizeMode.StretchImage;
            picCenterRight.TabIndex = 5;
            picCenterRight.TabStop = false;
            // 
            // picCenterLeft
            // 
            picCenterLeft.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)));
            picCenterLeft.Location = new System.Drawing.Point(0, 6);
            picCenterLeft.Name = "picCenterLeft";
            picCenterLeft.Size = new System.Drawing.Size(6, 145);
            picCenterLeft.SizeMode = PictureBoxSizeMode.StretchImage;
            picCenterLeft.TabIndex = 6;
            picCenterLeft.TabStop = false;
            // 
            // picBottomCenter
            // 
            picBottomCenter.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            picBottomCenter.Location = new System.Drawing.Point(6, 151);
            picBottomCenter.Name = "picBottomCenter";
            picBottomCenter.Size = new System.Drawing.Size(201, 28);
            picBottomCenter.SizeMode = PictureBoxSizeMode.StretchImage;
            picBottomCenter.TabIndex = 7;
            picBottomCenter.TabStop = false;
            // 
            // lBackgroundText
            // 
            lBackgroundText.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) | AnchorStyles.Right)));
            lBackgroundText.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            lBackgroundText.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            lBackgroundText.Location = new System.Drawing.Point(27, 35);
            lBackgroundText.Name = "lBackgroundText";
            lBackgroundText.Size = new System.Drawing.Size(206, 82);
            lBackgroundText.TabIndex = 8;
            lBackgroundText.Text = "Enter text to automatically add it as a comment  ";
            lBackgroundText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lBackgroundText.MouseDown += new MouseEventHandler(lBackgroundText_MouseDown);
            // 
            // CommentPicture
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = System.Drawing.Color.White;
            Controls.Add(lBackgroundText);
            Controls.Add(picBottomCenter);
            Controls.Add(picCenterLeft);
            Controls.Add(picCenterRight);
            Controls.Add(picBottomRight);
            Controls.Add(picTopRight);
            Controls.Add(picBottomLeft);
            Controls.Add(picTopCenter);
            Controls.Add(picTopLeft);
            Name = "CommentPicture";
            Size = new System.Drawing.Size(263, 179);
            ((ISupportInitialize)(picBottomLeft)).EndInit();
            ((ISupportInitialize)(picTopCenter)).EndInit();
            ((ISupportInitialize)(picTopLeft)).EndInit();
            ((ISupportInitialize)(picTopRight)).EndInit();
            ((ISupportInitialize)(picBottomRight)).EndInit();
            ((ISupportInitialize)(picCenterRight)).EndInit();
            ((ISupportInitialize)(picCenterLeft)).EndInit();
            ((ISupportInitialize)(picBottomCenter)).EndInit();
            ResumeLayout(false);

        }

        public CommentPicture()
        {
			// These styles route all painting through the control's own paint pass into an
			// off-screen buffer.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            // This replaces the designer text at runtime, so the string set in InitializeComponent
            // is never shown.
            lBackgroundText.Text = Consts.BackgroundEditorText;
		}

        public void SetOfficeColorTheme()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentPicture));
            var colorScheme = AddinExpress.MSO.ADXAddinModule.CurrentInstance.OfficeColorScheme;
            var color = "blue";
			// Any Excel version after Excel14 always gets "black", whatever the scheme. For older
			// versions, only the Silver and Black schemes switch to "black", and any other scheme
			// keeps "blue".
			if (adxExcelUtils.Application.appVersion > ExcelVersion.Excel14)
			{
				color = "black";
			}
           else if (colorScheme == AddinExpress.MSO.OfficeColorScheme.Silver)
            {
                color = "black";
            }
            else if (colorScheme == AddinExpress.MSO.OfficeColorScheme.Black)
            {
                color = "black";
            }

            // Each key is a fixed prefix plus the colour suffix; for example "black" gives
            // "commenttopleft_black".
            picTopLeft.Image = ((System.Drawing.Image)(resources.GetObject("commenttopleft_" + color)));
            picTopCenter.Image = ((System.Drawing.Image)(resources.GetObject("commenttopcenter_" + color)));
            picTopRight.Image = ((System.Drawing.Image)(resources.GetObject("commenttopright_" + color)));
            picCenterLeft.Image = ((System.Drawing.Image)(resources.GetObject("commentcenterleft_" + color)));
            picCenterRight.Image = ((System.Drawing.Image)(resources.GetObject("commentcenterright_" + color)));
            picBottomLeft.Image = ((System.Drawing.Image)(resources.GetObject("commentbottomleft_" + color)));
            picBottomCenter.Image = ((System.Drawing.Image)(resources.GetObject("commentbottomcenter_" + color)));
            picBottomRight.Image = ((System.Drawing.Image)(resources.GetObject("commentbottomright_" + color)));
        }

        private void lBackgroundText_MouseDown(object sender, MouseEventArgs e)
        {
            // The label covers most of the middle of the control, so clicks on it are passed on to
            // the control's MouseDown subscribers.
            OnMouseDown(e);
        }
    }
}
