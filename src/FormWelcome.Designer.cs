namespace AtherisCustomerFWU
{
    partial class FormWelcome
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWelcome));
            this.linkLabelNote1 = new System.Windows.Forms.LinkLabel();
            this.labelNote4 = new System.Windows.Forms.Label();
            this.labelNote3 = new System.Windows.Forms.Label();
            this.labelNote2 = new System.Windows.Forms.Label();
            this.labelPleaseNote = new System.Windows.Forms.Label();
            this.labelWelcomeMSG2 = new System.Windows.Forms.Label();
            this.labelWelcomeMSG1 = new System.Windows.Forms.Label();
            this.labelHeader = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckBT = new System.ComponentModel.BackgroundWorker();
            this.labelNote5 = new System.Windows.Forms.Label();
            this.buttonStart = new MyButton();
            this.buttonExit = new MyButton();
            this.SuspendLayout();
            // 
            // linkLabelNote1
            // 
            this.linkLabelNote1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelNote1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.linkLabelNote1.Location = new System.Drawing.Point(53, 235);
            this.linkLabelNote1.Name = "linkLabelNote1";
            this.linkLabelNote1.Size = new System.Drawing.Size(641, 36);
            this.linkLabelNote1.TabIndex = 29;
            this.linkLabelNote1.TabStop = true;
            this.linkLabelNote1.Text = "linkLabel1";
            this.linkLabelNote1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelNote1_LinkClicked);
            this.linkLabelNote1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.linkLabelNote1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelNote4
            // 
            this.labelNote4.BackColor = System.Drawing.Color.Transparent;
            this.labelNote4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote4.Location = new System.Drawing.Point(53, 349);
            this.labelNote4.Name = "labelNote4";
            this.labelNote4.Size = new System.Drawing.Size(641, 36);
            this.labelNote4.TabIndex = 28;
            this.labelNote4.Text = "label1";
            this.labelNote4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelNote4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelNote3
            // 
            this.labelNote3.BackColor = System.Drawing.Color.Transparent;
            this.labelNote3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote3.Location = new System.Drawing.Point(53, 311);
            this.labelNote3.Name = "labelNote3";
            this.labelNote3.Size = new System.Drawing.Size(641, 36);
            this.labelNote3.TabIndex = 27;
            this.labelNote3.Text = "label1";
            this.labelNote3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelNote3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelNote2
            // 
            this.labelNote2.BackColor = System.Drawing.Color.Transparent;
            this.labelNote2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote2.Location = new System.Drawing.Point(53, 273);
            this.labelNote2.Name = "labelNote2";
            this.labelNote2.Size = new System.Drawing.Size(641, 36);
            this.labelNote2.TabIndex = 26;
            this.labelNote2.Text = "label1";
            this.labelNote2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelNote2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelPleaseNote
            // 
            this.labelPleaseNote.BackColor = System.Drawing.Color.Transparent;
            this.labelPleaseNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPleaseNote.Location = new System.Drawing.Point(53, 196);
            this.labelPleaseNote.Name = "labelPleaseNote";
            this.labelPleaseNote.Size = new System.Drawing.Size(641, 36);
            this.labelPleaseNote.TabIndex = 25;
            this.labelPleaseNote.Text = "label1";
            this.labelPleaseNote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelPleaseNote.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelWelcomeMSG2
            // 
            this.labelWelcomeMSG2.BackColor = System.Drawing.Color.Transparent;
            this.labelWelcomeMSG2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcomeMSG2.Location = new System.Drawing.Point(53, 150);
            this.labelWelcomeMSG2.Name = "labelWelcomeMSG2";
            this.labelWelcomeMSG2.Size = new System.Drawing.Size(641, 36);
            this.labelWelcomeMSG2.TabIndex = 24;
            this.labelWelcomeMSG2.Text = "label1";
            this.labelWelcomeMSG2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelWelcomeMSG2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelWelcomeMSG1
            // 
            this.labelWelcomeMSG1.BackColor = System.Drawing.Color.Transparent;
            this.labelWelcomeMSG1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWelcomeMSG1.Location = new System.Drawing.Point(53, 113);
            this.labelWelcomeMSG1.Name = "labelWelcomeMSG1";
            this.labelWelcomeMSG1.Size = new System.Drawing.Size(641, 36);
            this.labelWelcomeMSG1.TabIndex = 23;
            this.labelWelcomeMSG1.Text = "label1";
            this.labelWelcomeMSG1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelWelcomeMSG1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.labelHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeader.Location = new System.Drawing.Point(36, 28);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(356, 24);
            this.labelHeader.TabIndex = 22;
            this.labelHeader.Text = "TURRET FIRMWARE UPDATER";
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // backgroundWorkerCheckBT
            // 
            this.backgroundWorkerCheckBT.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckBT_DoWork);
            this.backgroundWorkerCheckBT.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckBT_RunWorkerCompleted);
            // 
            // labelNote5
            // 
            this.labelNote5.BackColor = System.Drawing.Color.Transparent;
            this.labelNote5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote5.Location = new System.Drawing.Point(53, 387);
            this.labelNote5.Name = "labelNote5";
            this.labelNote5.Size = new System.Drawing.Size(641, 36);
            this.labelNote5.TabIndex = 30;
            this.labelNote5.Text = "label1";
            this.labelNote5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.labelNote5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.Color.White;
            this.buttonStart.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
            this.buttonStart.Enabled = false;
            this.buttonStart.EnabledSet = true;
            this.buttonStart.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonStart.FlatAppearance.BorderSize = 0;
            this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonStart.ForeColor = System.Drawing.Color.White;
            this.buttonStart.Location = new System.Drawing.Point(589, 448);
            this.buttonStart.Margin = new System.Windows.Forms.Padding(0);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(90, 27);
            this.buttonStart.TabIndex = 31;
            this.buttonStart.Text = "START";
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            this.buttonStart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.buttonStart.MouseEnter += new System.EventHandler(this.buttonStart_MouseEnter);
            this.buttonStart.MouseLeave += new System.EventHandler(this.buttonStart_MouseLeave);
            this.buttonStart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // buttonExit
            // 
            this.buttonExit.BackColor = System.Drawing.Color.White;
            this.buttonExit.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
            this.buttonExit.EnabledSet = true;
            this.buttonExit.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonExit.FlatAppearance.BorderSize = 0;
            this.buttonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonExit.ForeColor = System.Drawing.Color.White;
            this.buttonExit.Location = new System.Drawing.Point(482, 448);
            this.buttonExit.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(90, 27);
            this.buttonExit.TabIndex = 0;
            this.buttonExit.Text = "EXIT";
            this.buttonExit.UseVisualStyleBackColor = false;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            this.buttonExit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.buttonExit.MouseEnter += new System.EventHandler(this.buttonExit_MouseEnter);
            this.buttonExit.MouseLeave += new System.EventHandler(this.buttonExit_MouseLeave);
            this.buttonExit.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            // 
            // FormWelcome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.blanktemplate;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(730, 500);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.linkLabelNote1);
            this.Controls.Add(this.labelNote4);
            this.Controls.Add(this.labelNote3);
            this.Controls.Add(this.labelNote2);
            this.Controls.Add(this.labelPleaseNote);
            this.Controls.Add(this.labelWelcomeMSG2);
            this.Controls.Add(this.labelWelcomeMSG1);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.labelNote5);
            this.Controls.Add(this.buttonExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormWelcome";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormWelcome";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormWelcome_FormClosed);
            this.Load += new System.EventHandler(this.FormWelcome_Load);
            this.Shown += new System.EventHandler(this.FormWelcome_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormWelcome_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private MyButton buttonExit;
        private System.Windows.Forms.LinkLabel linkLabelNote1;
        private System.Windows.Forms.Label labelNote4;
        private System.Windows.Forms.Label labelNote3;
        private System.Windows.Forms.Label labelNote2;
        private System.Windows.Forms.Label labelPleaseNote;
        private System.Windows.Forms.Label labelWelcomeMSG2;
        private System.Windows.Forms.Label labelWelcomeMSG1;
        private System.Windows.Forms.Label labelHeader;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckBT;
        private System.Windows.Forms.Label labelNote5;
        private MyButton buttonStart;
    }
}
