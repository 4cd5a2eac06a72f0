using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// The dock step, the page after START. The package updates only the mouse, so NEXT goes on
    /// to pairing the mouse and SKIP to the summary.
    /// </summary>
    public class FormFWUStep1 : Form
    {
        private Point lastPoint;

        public FormFWUStep1(DeviceInterface device)
        {
            this.device = device;

            InitializeComponent();
        }

        private void FormFWUStep1_Load(object sender, EventArgs e)
        {
            this.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            labelHeader.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            labelDockStep.Text = ResourceStr.dockstep;
        }

        private void FormFWUStep1_Shown(object sender, EventArgs e)
        {
            // Only NEXT and SKIP clear it, so closing any other way ends the program.
            Common.IsExiting = true;
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = Properties.Resources.button_update_click;
            Common.IsExiting = false;
            Common.NextPage = PageIndex.ConectAtherisMS;
            Close();
        }

        private void buttonSkip_Click(object sender, EventArgs e)
        {
            Common.IsExiting = false;
            Common.NextPage = PageIndex.FormSummary;
            Close();
        }

        private void buttonSkip_MouseEnter(object sender, EventArgs e)
        {
            buttonSkip.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonSkip_MouseLeave(object sender, EventArgs e)
        {
            buttonSkip.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonNext_MouseEnter(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonNext_MouseLeave(object sender, EventArgs e)
        {
            buttonNext.BackgroundImage = Properties.Resources.button_update_normal;
        }

        /// <summary>
        /// The form has no border, so the form and every control share these handlers to let the
        /// user drag the window.
        /// </summary>
        private void FormFWUStep1_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            lastPoint = new Point(e.X, e.Y);
        }

        private void FormFWUStep1_MouseMove(object sender, MouseEventArgs e)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFWUStep1));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelDockStep = new System.Windows.Forms.Label();
            this.buttonNext = new AtherisCustomerFWU.MyButton();
            this.buttonSkip = new AtherisCustomerFWU.MyButton();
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
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseMove);
            // 
            // labelDockStep
            // 
            this.labelDockStep.BackColor = System.Drawing.Color.Transparent;
            this.labelDockStep.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelDockStep.Location = new System.Drawing.Point(53, 113);
            this.labelDockStep.Name = "labelDockStep";
            this.labelDockStep.Size = new System.Drawing.Size(641, 60);
            this.labelDockStep.TabIndex = 1;
            this.labelDockStep.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseDown);
            this.labelDockStep.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseMove);
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.Color.White;
            this.buttonNext.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
            this.buttonNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonNext.EnabledSet = true;
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonNext.ForeColor = System.Drawing.Color.White;
            this.buttonNext.Location = new System.Drawing.Point(589, 448);
            this.buttonNext.Margin = new System.Windows.Forms.Padding(0);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(90, 27);
            this.buttonNext.TabIndex = 3;
            this.buttonNext.TabStop = false;
            this.buttonNext.Text = "NEXT";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseDown);
            this.buttonNext.MouseEnter += new System.EventHandler(this.buttonNext_MouseEnter);
            this.buttonNext.MouseLeave += new System.EventHandler(this.buttonNext_MouseLeave);
            this.buttonNext.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseMove);
            // 
            // buttonSkip
            // 
            this.buttonSkip.BackColor = System.Drawing.Color.White;
            this.buttonSkip.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
            this.buttonSkip.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSkip.EnabledSet = true;
            this.buttonSkip.FlatAppearance.BorderSize = 0;
            this.buttonSkip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSkip.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonSkip.ForeColor = System.Drawing.Color.White;
            this.buttonSkip.Location = new System.Drawing.Point(482, 448);
            this.buttonSkip.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSkip.Name = "buttonSkip";
            this.buttonSkip.Size = new System.Drawing.Size(90, 27);
            this.buttonSkip.TabIndex = 2;
            this.buttonSkip.TabStop = false;
            this.buttonSkip.Text = "SKIP";
            this.buttonSkip.UseVisualStyleBackColor = false;
            this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
            this.buttonSkip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseDown);
            this.buttonSkip.MouseEnter += new System.EventHandler(this.buttonSkip_MouseEnter);
            this.buttonSkip.MouseLeave += new System.EventHandler(this.buttonSkip_MouseLeave);
            this.buttonSkip.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseMove);
            // 
            // FormFWUStep1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.blanktemplate;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 500);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonSkip);
            this.Controls.Add(this.labelDockStep);
            this.Controls.Add(this.labelHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormFWUStep1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FormFWUStep1_Load);
            this.Shown += new System.EventHandler(this.FormFWUStep1_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormFWUStep1_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        private Label labelHeader;
        private Label labelDockStep;
        private MyButton buttonNext;
        private MyButton buttonSkip;
        private DeviceInterface device = null;
    }
}
