namespace AtherisCustomerFWU
{
    partial class ConectDFUMS
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConectDFUMS));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelpoweroffms = new System.Windows.Forms.Label();
            this.labelenterdfu = new System.Windows.Forms.Label();
            this.labeluntillblink = new System.Windows.Forms.Label();
            this.labeltargetver = new System.Windows.Forms.Label();
            this.labelCurFWver = new System.Windows.Forms.Label();
            this.labelwithin2min = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckconnectdfu = new System.ComponentModel.BackgroundWorker();
            this.buttonUpdate = new AtherisCustomerFWU.MyButton();
            this.buttonCancel = new AtherisCustomerFWU.MyButton();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.labelHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeader.Location = new System.Drawing.Point(35, 28);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(356, 24);
            this.labelHeader.TabIndex = 4;
            this.labelHeader.Text = "IXTELIN TURRET FIRMWARE UPDATER";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // labelpoweroffms
            // 
            this.labelpoweroffms.BackColor = System.Drawing.Color.Transparent;
            this.labelpoweroffms.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelpoweroffms.Location = new System.Drawing.Point(270, 173);
            this.labelpoweroffms.Name = "labelpoweroffms";
            this.labelpoweroffms.Size = new System.Drawing.Size(367, 40);
            this.labelpoweroffms.TabIndex = 5;
            this.labelpoweroffms.Text = "label1";
            this.labelpoweroffms.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.labelpoweroffms.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // labelenterdfu
            // 
            this.labelenterdfu.BackColor = System.Drawing.Color.Transparent;
            this.labelenterdfu.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelenterdfu.Location = new System.Drawing.Point(270, 352);
            this.labelenterdfu.Name = "labelenterdfu";
            this.labelenterdfu.Size = new System.Drawing.Size(367, 40);
            this.labelenterdfu.TabIndex = 6;
            this.labelenterdfu.Text = "label1";
            this.labelenterdfu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.labelenterdfu.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // labeluntillblink
            // 
            this.labeluntillblink.BackColor = System.Drawing.Color.Transparent;
            this.labeluntillblink.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labeluntillblink.Location = new System.Drawing.Point(270, 407);
            this.labeluntillblink.Name = "labeluntillblink";
            this.labeluntillblink.Size = new System.Drawing.Size(367, 40);
            this.labeluntillblink.TabIndex = 7;
            this.labeluntillblink.Text = "label1";
            this.labeluntillblink.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.labeluntillblink.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // labeltargetver
            // 
            this.labeltargetver.AutoSize = true;
            this.labeltargetver.BackColor = System.Drawing.Color.Transparent;
            this.labeltargetver.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labeltargetver.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labeltargetver.Location = new System.Drawing.Point(42, 609);
            this.labeltargetver.Name = "labeltargetver";
            this.labeltargetver.Size = new System.Drawing.Size(106, 18);
            this.labeltargetver.TabIndex = 29;
            this.labeltargetver.Text = "Latest Version:";
            this.labeltargetver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.labeltargetver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // labelCurFWver
            // 
            this.labelCurFWver.AutoSize = true;
            this.labelCurFWver.BackColor = System.Drawing.Color.Transparent;
            this.labelCurFWver.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelCurFWver.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurFWver.Location = new System.Drawing.Point(42, 579);
            this.labelCurFWver.Name = "labelCurFWver";
            this.labelCurFWver.Size = new System.Drawing.Size(112, 18);
            this.labelCurFWver.TabIndex = 28;
            this.labelCurFWver.Text = "Mouse Version:";
            this.labelCurFWver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.labelCurFWver.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // labelwithin2min
            // 
            this.labelwithin2min.BackColor = System.Drawing.Color.Transparent;
            this.labelwithin2min.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelwithin2min.Location = new System.Drawing.Point(270, 458);
            this.labelwithin2min.Name = "labelwithin2min";
            this.labelwithin2min.Size = new System.Drawing.Size(367, 40);
            this.labelwithin2min.TabIndex = 30;
            this.labelwithin2min.Text = "label1";
            this.labelwithin2min.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.labelwithin2min.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // backgroundWorkerCheckconnectdfu
            // 
            this.backgroundWorkerCheckconnectdfu.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckconnectdfu_DoWork);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.BackColor = System.Drawing.Color.White;
            this.buttonUpdate.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_disabled;
            this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonUpdate.Enabled = false;
            this.buttonUpdate.EnabledSet = true;
            this.buttonUpdate.FlatAppearance.BorderSize = 0;
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonUpdate.ForeColor = System.Drawing.Color.White;
            this.buttonUpdate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonUpdate.Location = new System.Drawing.Point(597, 595);
            this.buttonUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(90, 27);
            this.buttonUpdate.TabIndex = 27;
            this.buttonUpdate.TabStop = false;
            this.buttonUpdate.Text = "NEXT";
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            this.buttonUpdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.buttonUpdate.MouseEnter += new System.EventHandler(this.buttonUpdate_MouseEnter);
            this.buttonUpdate.MouseLeave += new System.EventHandler(this.buttonUpdate_MouseLeave);
            this.buttonUpdate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.White;
            this.buttonCancel.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(492, 595);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 27);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "SKIP";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            this.buttonCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            // 
            // ConectDFUMS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.failure;
            this.ClientSize = new System.Drawing.Size(730, 649);
            this.Controls.Add(this.labelwithin2min);
            this.Controls.Add(this.labeltargetver);
            this.Controls.Add(this.labelCurFWver);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labeluntillblink);
            this.Controls.Add(this.labelenterdfu);
            this.Controls.Add(this.labelpoweroffms);
            this.Controls.Add(this.labelHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConectDFUMS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConectDFUMS";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConectDFUMS_FormClosed);
            this.Load += new System.EventHandler(this.ConectDFUMS_Load);
            this.Shown += new System.EventHandler(this.ConectDFUMS_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectDFUMS_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelpoweroffms;
        private System.Windows.Forms.Label labelenterdfu;
        private System.Windows.Forms.Label labeluntillblink;
        private System.Windows.Forms.Label labeltargetver;
        private System.Windows.Forms.Label labelCurFWver;
        private MyButton buttonUpdate;
        private MyButton buttonCancel;
        private System.Windows.Forms.Label labelwithin2min;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckconnectdfu;
    }
}
