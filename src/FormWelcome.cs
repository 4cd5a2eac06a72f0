/*
 * Shows the welcome screen and enables Start only when the OS and Bluetooth state passed to the
 * constructor allow it. Load fills up to five note labels for the current case. The link opens the
 * Bluetooth settings panel, and a background worker waits for that panel to exit. The completion
 * handler then queries device.haveBT again and rebuilds the notes. Start records the next page in
 * Common before closing. The form has no border, so it is moved by dragging: every control shares
 * the mouse handlers, which move the whole form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    public partial class FormWelcome : Form
    {
        /// <summary>
        /// Settings panel process started by the link click; the worker polls it, and the
        /// completion handler disposes it and sets it back to null.
        /// </summary>
        private Process btpair = null;
        /// <summary>
        /// The three Bluetooth flags below are copied only when ossupport is true and otherwise
        /// stay false; the completion handler overwrites them through device.haveBT.
        /// </summary>
        private bool ossupport = false;
        private bool havebt = false;
        private bool bton = false;
        private bool supportble = false;

        /// <summary>
        /// Static, and assigned only when ossupport is true; the completion handler uses it to
        /// query Bluetooth again.
        /// </summary>
        public static DeviceInterface device = null;

        public FormWelcome(DeviceInterface device,bool ossupport,   bool havebt , bool bton, bool supportble )
        {
            this.ossupport = ossupport;

            if (ossupport == true)
            {
                this.havebt = havebt;
                this.bton = bton;
                this.supportble = supportble;
                FormWelcome.device = device;
            }

            InitializeComponent();
        }

        private void FormWelcome_Load(object sender, EventArgs e)
        {
            // Paired with Common.RestoreSleep in the Exit handler.
            Common.PreventSleep(true);

            this.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            this.labelHeader.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            this.labelWelcomeMSG1.Text = ResourceStr.welcomemsg1;
            this.labelWelcomeMSG2.Text = ResourceStr.welcomemsg2;
            this.labelPleaseNote.Text = ResourceStr.welcomenote;

            // Unsupported OS: the warning replaces the note and all five note lines are hidden.
            // Start keeps the Enabled=false set by the designer, now with the disabled image.
            if (ossupport == false)
            {
                this.labelPleaseNote.Text = ResourceStr.win8later;
                this.labelPleaseNote.ForeColor = Color.Red;
                this.buttonStart.Enabled = false;
                this.buttonStart.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_disabled;
                this.linkLabelNote1.Visible = false;
                this.labelNote2.Visible = false;
                this.labelNote3.Visible = false;
                this.labelNote4.Visible = false;
                this.labelNote5.Visible = false;
                
            }
            else
            {
                // Each case fills the labels from the top so no gap is left: no Bluetooth uses all
                // five lines, Bluetooth off uses four and Bluetooth on uses three.
                if (havebt == false)
                {
                    linkLabelNote1.Text = ResourceStr.noBT;
                    linkLabelNote1.ForeColor = Color.Red;
                    linkLabelNote1.LinkArea = new LinkArea(0, 0);
                    labelNote2.Text = ResourceStr.UsePCwithBTv4;
                    labelNote3.Text = ResourceStr.ConnectAnotherMouse;
                    labelNote4.Text = ResourceStr.ConnectAnotherMouse1;
                    labelNote5.Text = ResourceStr.connectadapter;
                }
                else
                {
                    if (bton == false)
                    {
                        linkLabelNote1.Text = ResourceStr.enableBT;
                        // The link covers the four characters of "here"; for a text like "Click
                        // here to enable." IndexOf gives 6, so characters 6 to 9 are clickable.
                        int beginpos = ResourceStr.enableBT.IndexOf("here");
                        linkLabelNote1.LinkArea = new LinkArea(beginpos, 4);
                        labelNote2.Text = ResourceStr.ConnectAnotherMouse;
                        labelNote3.Text = ResourceStr.ConnectAnotherMouse1;
                        labelNote4.Text = ResourceStr.connectadapter;
                        labelNote5.Visible = false;
                    }
                    else
                    {
                        linkLabelNote1.Text = ResourceStr.ConnectAnotherMouse;
                        linkLabelNote1.LinkArea = new LinkArea(0, 0);
                        labelNote2.Text = ResourceStr.ConnectAnotherMouse1;
                        labelNote3.Text = ResourceStr.connectadapter;
                        labelNote4.Visible = false;
                        labelNote5.Visible = false;

                        // This is the only place during Load that enables Start.
                        buttonStart.Enabled = true;
                    }
                }

            }
        }

        private void linkLabelNote1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // bthprops.cpl is the Windows Bluetooth settings control panel.
            btpair = Process.Start("bthprops.cpl");

            // RunWorkerAsync throws if the worker is still busy, so repeated clicks during a wait
            // only reopen the panel.
            if (!backgroundWorkerCheckBT.IsBusy)
                backgroundWorkerCheckBT.RunWorkerAsync();

        }

        /// <summary>
        /// Runs off the UI thread: it spins until the settings panel exits, then waits two seconds
        /// before the completion handler checks Bluetooth.
        /// </summary>
        private void backgroundWorkerCheckBT_DoWork(object sender, DoWorkEventArgs e)
        {
            while (btpair.HasExited == false)
            {
            }

            Thread.Sleep(2000);

        }


        private void backgroundWorkerCheckBT_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Releases the process handle so the next link click starts from a clean state.
            btpair.Dispose();
            btpair = null;
            // Up to three queries, 100 ms apart. For example, if bton turns true on the second
            // call, the loop sleeps once for 100 ms and then breaks.
            int retry = 3;
            while (retry > 0)
            {
                device.haveBT(ref havebt, ref bton, ref supportble);


                Logger.getInstance().writeLog(DateTime.Now.ToLongTimeString() + "call havebt ,bton:" + bton, LogType.Info);

                if (bton == true)
                    break;

                Thread.Sleep(100);

                retry--;
            }


            if (bton == true)
            {
                // Without support flagged, the user only gets a message and the labels stay as
                // they were.
                if (!supportble)
                {
                    MessageBox.Show(this, ResourceStr.UsePCwithBTv4);
                }
                else
                {
                    // Rebuilds the labels with the same three layouts that Load uses, so Start can
                    // become enabled here too.
                    if (havebt == false)
                    {
                        linkLabelNote1.Text = ResourceStr.noBT;
                        linkLabelNote1.ForeColor = Color.Red;
                        linkLabelNote1.LinkArea = new LinkArea(0, 0);
                        labelNote2.Text = ResourceStr.UsePCwithBTv4;
                        labelNote3.Text = ResourceStr.ConnectAnotherMouse;
                        labelNote4.Text = ResourceStr.ConnectAnotherMouse1;
                        labelNote5.Text = ResourceStr.connectadapter;
                    }
                    else
                    {
                        if (bton == false)
                        {
                            linkLabelNote1.Text = ResourceStr.enableBT;
                            int beginpos = ResourceStr.enableBT.IndexOf("here");
                            linkLabelNote1.LinkArea = new LinkArea(beginpos, 4);
                            labelNote2.Text = ResourceStr.ConnectAnotherMouse;
                            labelNote3.Text = ResourceStr.ConnectAnotherMouse1;
                            labelNote4.Text = ResourceStr.connectadapter;
                            labelNote5.Visible = false;
                        }
                        else
                        {
                            linkLabelNote1.Text = ResourceStr.ConnectAnotherMouse;
                            linkLabelNote1.LinkArea = new LinkArea(0, 0);
                            labelNote2.Text = ResourceStr.ConnectAnotherMouse1;
                            labelNote3.Text = ResourceStr.connectadapter;
                            labelNote4.Visible = false;
                            labelNote5.Visible = false;

                            buttonStart.Enabled = true;
                        }
                    }
                }
            }
            else
            {
                // Shows only the text before the first period; for example, "Enable Bluetooth.
                // Click here." gives "Enable Bluetooth".
                MessageBox.Show(this, ResourceStr.enableBT.Split('.')[0]);
            }

        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Undoes the PreventSleep call from Load before ending the whole application.
            Common.RestoreSleep();
            Application.Exit();

        }

        private void buttonExit_MouseEnter(object sender, EventArgs e)
        {
            buttonExit.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_hover;
        }
        private void buttonExit_MouseLeave(object sender, EventArgs e)
        {
            buttonExit.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_cancel_normal;
        }


            private void buttonStart_Click(object sender, EventArgs e)
        {
            buttonStart.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_click;
            // Clearing IsExiting and setting NextPage before Close tells whatever reads Common
            // after this form that the user chose to go on to the dongle update.
            Common.IsExiting = false;
            Common.NextPage = PageIndex.DongleUpdate;
            Close();
        }

        private void buttonStart_MouseEnter(object sender, EventArgs e)
        {
            buttonStart.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_hover;
        }
        private void buttonStart_MouseLeave(object sender, EventArgs e)
        {
            buttonStart.BackgroundImage = AtherisCustomerFWU.Properties.Resources.button_update_normal;
        }

        private void FormWelcome_Shown(object sender, EventArgs e)
        {
            // Set when the form is shown, so any close other than Start leaves IsExiting true.
            Common.IsExiting = true;
            try
            {
                if(this.ossupport == true)
                {
                    // The closing-apps notice is skipped only for the three listed dock PID
                    // values; it is never shown on an unsupported OS.
                    if (Common.updateInfo.GetDockPID() != "1000" &&
                        Common.updateInfo.GetDockPID() != "0401" &&
                        Common.updateInfo.GetDockPID() != "0A00")
                    {
                        MessageBox.Show(ResourceStr.closesynapse + "\r\n\r\n" + ResourceStr.closeallapp, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);                        
         
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("FormWelcome_Shown: " + ex.Message);
            }

        }        

        /// <summary>
        /// Cursor position at the press, relative to whichever control was pressed. Because every
        /// control shares these handlers, dragging from any of them moves the form.
        /// </summary>
        System.Drawing.Point lastPoint;
        private void FormWelcome_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            lastPoint = new System.Drawing.Point(e.X, e.Y);
        }

        private void FormWelcome_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Moves the form by the cursor's offset from the press point; for example, a press
                // at (10,10) then a move to (15,12) shifts the form 5 right and 2 down. The
                // control moves with the form, so the cursor's offset returns to zero.
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        private void FormWelcome_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)// closed by the user
            {
            }


        }

    }
}
