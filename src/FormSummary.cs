using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// The last page: whether the mouse was updated, and its version against the package's.
    /// Its button ends the program.
    /// </summary>
    public class FormSummary : Form
    {
        private Point lastPoint;

        public FormSummary()
        {
            InitializeComponent();
        }

        private void FormSummary_Load(object sender, EventArgs e)
        {
            this.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            labelHeader.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            if (Common.MousePass)
                Common.UpdateLabel(labelResult, ResourceStr.mouseupdated, Common.lightgreen);
            else
                Common.UpdateLabel(labelResult, ResourceStr.mousenotupdated, Color.Red);
            // As on the update pages: the package's version is green while the mouse's is older.
            labelCurFWver.ForeColor = Common.lightgray;
            labeltargetver.ForeColor = Common.updateInfo.GetMouseSameVer() < 0 ? Common.lightgreen : Common.lightgray;
            labelCurFWver.Text = ResourceStr.mousever + Common.updateInfo.GetCurMouseFWVer();
            labeltargetver.Text = ResourceStr.newver + Common.updateInfo.GetMouseFWVer();
        }

        private void FormSummary_Shown(object sender, EventArgs e)
        {
            Common.IsExiting = true;
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            Common.RestoreSleep();
            Application.Exit();
        }

        private void buttonFinish_MouseEnter(object sender, EventArgs e)
        {
            buttonFinish.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonFinish_MouseLeave(object sender, EventArgs e)
        {
            buttonFinish.BackgroundImage = Properties.Resources.button_update_normal;
        }

        /// <summary>
        /// The form has no border, so the form and every control share these handlers to let the
        /// user drag the window.
        /// </summary>
        private void FormSummary_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            lastPoint = new Point(e.X, e.Y);
        }

        private void FormSummary_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSummary));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelResult = new System.Windows.Forms.Label();
            this.labelCurFWver = new System.Windows.Forms.Label();
            this.labeltargetver = new System.Windows.Forms.Label();
            this.buttonFinish = new AtherisCustomerFWU.MyButton();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.labelHeader.Location = new System.Drawing.Point(36, 28);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(356, 24);
            this.labelHeader.TabIndex = 0;
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseMove);
            // 
            // labelResult
            // 
            this.labelResult.BackColor = System.Drawing.Color.Transparent;
            this.labelResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.labelResult.Location = new System.Drawing.Point(38, 150);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(653, 65);
            this.labelResult.TabIndex = 1;
            this.labelResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseDown);
            this.labelResult.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseMove);
            // 
            // labelCurFWver
            // 
            this.labelCurFWver.AutoSize = true;
            this.labelCurFWver.BackColor = System.Drawing.Color.Transparent;
            this.labelCurFWver.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelCurFWver.Location = new System.Drawing.Point(39, 418);
            this.labelCurFWver.Name = "labelCurFWver";
            this.labelCurFWver.Size = new System.Drawing.Size(112, 18);
            this.labelCurFWver.TabIndex = 2;
            this.labelCurFWver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseDown);
            this.labelCurFWver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseMove);
            // 
            // labeltargetver
            // 
            this.labeltargetver.AutoSize = true;
            this.labeltargetver.BackColor = System.Drawing.Color.Transparent;
            this.labeltargetver.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labeltargetver.Location = new System.Drawing.Point(39, 448);
            this.labeltargetver.Name = "labeltargetver";
            this.labeltargetver.Size = new System.Drawing.Size(106, 18);
            this.labeltargetver.TabIndex = 3;
            this.labeltargetver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseDown);
            this.labeltargetver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseMove);
            // 
            // buttonFinish
            // 
            this.buttonFinish.BackColor = System.Drawing.Color.White;
            this.buttonFinish.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
            this.buttonFinish.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonFinish.EnabledSet = true;
            this.buttonFinish.FlatAppearance.BorderSize = 0;
            this.buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonFinish.ForeColor = System.Drawing.Color.White;
            this.buttonFinish.Location = new System.Drawing.Point(589, 448);
            this.buttonFinish.Margin = new System.Windows.Forms.Padding(0);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(90, 27);
            this.buttonFinish.TabIndex = 4;
            this.buttonFinish.TabStop = false;
            this.buttonFinish.Text = "FINISH";
            this.buttonFinish.UseVisualStyleBackColor = false;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            this.buttonFinish.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseDown);
            this.buttonFinish.MouseEnter += new System.EventHandler(this.buttonFinish_MouseEnter);
            this.buttonFinish.MouseLeave += new System.EventHandler(this.buttonFinish_MouseLeave);
            this.buttonFinish.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseMove);
            // 
            // FormSummary
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.blanktemplate;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 500);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.labeltargetver);
            this.Controls.Add(this.labelCurFWver);
            this.Controls.Add(this.labelResult);
            this.Controls.Add(this.labelHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormSummary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormSummary_Load);
            this.Shown += new System.EventHandler(this.FormSummary_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormSummary_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        private Label labelHeader;
        private Label labelResult;
        private Label labelCurFWver;
        private Label labeltargetver;
        private MyButton buttonFinish;
    }
}
