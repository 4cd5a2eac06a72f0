/*
 * Shows a borderless connection page and, in the background, searches for a Bluetooth LE device
 * that exposes the service at Common.razerserviceguid and whose device id contains the configured
 * VID and PID. When it finds one, it derives a DFU address from the id, enables notifications on
 * the read characteristic and writes a start command to the write characteristic. If that write is
 * acknowledged, it enables the Next button and sets Common.mouseconn. Results are handed to the
 * next page through static Common fields. The Next and Skip handlers choose the next page and
 * close the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Bluetooth;
using Windows.Storage.Streams;
using Windows.Devices.Enumeration;

namespace AtherisCustomerFWU
{
    public class ConectAtherisMS : Form
    {
        #region Fields
        /// <summary>
        /// Press position in the pressed control's client coordinates; MouseMove subtracts it from
        /// the current position to get the drag distance.
        /// </summary>
        private Point lastPoint;
        private System.Diagnostics.Process btpair = null;
        #endregion
        #region Methods
        
        /// <summary>
        /// The device is stored before InitializeComponent, so it is available to anything the
        /// designer wiring triggers.
        /// </summary>
        public ConectAtherisMS(DeviceInterface device)
        {
            this.device = device;

            InitializeComponent();
        }

        private void ConectAtherisMS_Load(object sender, EventArgs e)
        {
            // The window title and the header share one format: ResourceStr.Title filled with the
            // upper-cased product name.
            this.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            labelHeader.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            labelswitchtobt.Text = ResourceStr.switchtobt;
            labelenterpairingmode.Text = ResourceStr.enterpairingmode;
            linkLabelopenbtsetting.Text = ResourceStr.openbtsetting;
            // Only the phrase "Bluetooth Settings" inside the localized text is made clickable.
            // For example, with "Open Bluetooth Settings", index is 5 and the link covers 18
            // characters, 5 through 22.
            int index = ResourceStr.openbtsetting.IndexOf("Bluetooth Settings");
            linkLabelopenbtsetting.LinkArea = new LinkArea(index, "Bluetooth Settings".Length);
            labelPairAtheris.Text = ResourceStr.pairatheris;
            
            // Next stays disabled until the background search gets an acknowledged start command.
            buttonUpdate.Enabled = false;
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
            // if never search for DFU service, then find it now
            if (!backgroundWorkerCheckMSconn.IsBusy)
            {
                // The search starts only if the worker is not already running.
                backgroundWorkerCheckMSconn.RunWorkerAsync();
            }
        }
        
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Skip moves on to the summary page. IsExiting is cleared so the close counts as
            // navigation rather than exit.
            Common.NextPage = PageIndex.FormSummary;
            Common.IsExiting = false;
            Close();
        }
        

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_click;
            Common.IsExiting = false;

            // Next hands the connected service and characteristics, held in Common, to the
            // AddDfuMS page.
            Common.NextPage = PageIndex.AddDfuMS;
            Close();
        }

        private void buttonCancel_MouseEnter(object sender, System.EventArgs e)
        {
            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_MouseLeave(object sender, System.EventArgs e)
        {
            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonUpdate_MouseEnter(object sender, System.EventArgs e)
        {
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonUpdate_MouseLeave(object sender, System.EventArgs e)
        {
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
        }

        private void ConectAtherisMS_MouseDown(object sender, MouseEventArgs e)
        {
            //According to the label position 
            //Or Set the whole point 
            Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            // MouseDown is wired on the form, every label and both buttons, so a drag can start
            // from any of them.
            lastPoint = new Point(e.X, e.Y);
        }

        private void ConectAtherisMS_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging needs the left button. For example, a press at (10,5) and a move to (14,3)
            // shifts the window 4 right and 2 up.
            if (e.Button == MouseButtons.Left)
            {
                //Move the window
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }
        #endregion

        private delegate void EnableCtrldelegate(MyButton ctrl, bool enable, System.Drawing.Image img);
        /// <summary>
        /// Runs on the UI thread through Invoke and updates both the enabled state and the
        /// background image.
        /// </summary>
        private void EnableMyBTN(MyButton ctrl, bool enable, System.Drawing.Image image)
        {
            ctrl.Enabled = enable;
            ctrl.BackgroundImage = image;
        }
        private void EnableMyButton(MyButton ctrl, bool enable, System.Drawing.Image img)
        {
            // From the worker thread the call is marshalled so the image changes too. On the UI
            // thread only Enabled is set and img is not applied.
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(new EnableCtrldelegate(EnableMyBTN), ctrl, enable, img);
            }
            else
            {
                ctrl.Enabled = enable;
            }
        }

        /// <summary>
        /// Because the handler is async void, the worker reports completion at its first await, so
        /// IsBusy no longer tracks this loop. The remaining iterations run as continuations.
        /// </summary>
        private async void backgroundWorkerCheckMSconn_DoWork(object sender, DoWorkEventArgs e)
        {
            int addressStart = 0;
            // This polls until a matching device accepts the start command, or until the page is
            // closed.
            while (!IsDisposed)
            {
                
                string mouseId = "";
                // The selector matches GATT service instances with the configured UUID. There is
                // one entry per device offering it.
                var mouseServiceSelector = GattDeviceService.GetDeviceSelectorFromUuid(Common.razerserviceguid);
                var mouseservices = await DeviceInformation.FindAllAsync(mouseServiceSelector);
                if (mouseservices.Count > 0)
                {
                    // Loop through all of the found devices to find the first
                    // Atheris customer device 
                    foreach (DeviceInformation device in mouseservices)
                    {
                        mouseId = device.Id;

                        // Both checks are case-sensitive substring tests on the device id.
                        if (mouseId.Contains(Common.updateInfo.GetMouseVID()) && mouseId.Contains(Common.updateInfo.GetMousePID()))
                        {
                            // Finds "PID" case-insensitively, then the next '#' after it, and
                            // takes the 12 characters before that '#'. If '#' is at index 60,
                            // addressStart is 48.
                            addressStart = mouseId.IndexOf('#', mouseId.ToUpper().IndexOf("PID")) - 12;
                            // The 12 characters are parsed as hex, and one is added. For example,
                            // "0123456789AB" gives 0x0123456789AC as the DFU address.
                            Common.SetDFUMac(Convert.ToUInt64(mouseId.Substring(addressStart, 12), 16) + 1);
                            Common.Service = await GattDeviceService.FromIdAsync(device.Id);

                            if (Common.Service != null)
                            {
                                try
                                {
                                    // For each characteristic UUID, only the first match is kept.
                                    var wrcharacs = Common.Service.GetCharacteristics(Common.razerwrCharacteristicguid);
                                    if (wrcharacs.Count > 0)
                                        Common.wrCharacteristic = wrcharacs[0];
                                    var rdcharacs = Common.Service.GetCharacteristics(Common.razerrdCharacteristicguid);
                                    if (rdcharacs.Count > 0)
                                        Common.rdCharacteristic = rdcharacs[0];


                                    // Notifications are enabled on the read characteristic before
                                    // anything is written. The start command is sent only if this
                                    // succeeds.
                                    GattCommunicationStatus status = await Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);

                                    if (status == GattCommunicationStatus.Success)
                                    {
                                        var writer = new DataWriter();
                                        byte[] startcmd = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x81, 0x00, 0x00 };
                                        writer.WriteBytes(startcmd);
                                        // WriteWithResponse makes finalstatus reflect the device's
                                        // acknowledgement rather than a local send.
                                        GattCommunicationStatus finalstatus = await Common.wrCharacteristic.WriteValueAsync(writer.DetachBuffer(), GattWriteOption.WriteWithResponse);
                                        // A refused start command leaves the search going.
                                        if (finalstatus != GattCommunicationStatus.Success)
                                            continue;
                                        // Called from a non-UI thread, so EnableMyButton marshals
                                        // the change and shows the normal image.
                                        EnableMyButton(buttonUpdate, true, Properties.Resources.button_update_normal);
                                        Common.mouseconn = true;
                                        // break  exit 
                                        break;
                                    }
                                    else
                                    {
                                        // Releases the service and nulls the shared
                                        // characteristics so the next candidate or poll starts
                                        // from null.
                                        Common.Service.Dispose();
                                        Common.Service = null;
                                        Common.wrCharacteristic = null;
                                        Common.rdCharacteristic = null;
                                    }

                                }
                                catch (Exception)
                                {
                                    // Exceptions in the setup, such as a null read characteristic,
                                    // are handled like a failed subscription.
                                    Common.Service.Dispose();
                                    Common.Service = null;
                                    Common.wrCharacteristic = null;
                                    Common.rdCharacteristic = null;
                                }
                            }
                        }
                    }
                    // Leaves the polling loop once a device has accepted the start command.
                    if (Common.mouseconn == true)
                        break;
                }
                else
                {
                    
                    // If no device offers the service, the shared connected flag is cleared.
                    Common.mouseconn = false;
                }
                // Waits 100 ms between searches, blocking the thread that runs the continuation.
                Thread.Sleep(100);
            }
        }

        private void linkLabelopenbtsetting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the Windows Control Panel Bluetooth applet so the user can pair the device.
            btpair = System.Diagnostics.Process.Start("bthprops.cpl");
        }

        private void ConectAtherisMS_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void ConectAtherisMS_Shown(object sender, EventArgs e)
        {
            // Set once the page is visible. Only Skip and Next clear it before closing, so any
            // other close leaves it true.
            Common.IsExiting = true;
        }

        

        /// <summary>
        /// Disposes designer-held components, then the base form and its controls.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConectAtherisMS));
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelswitchtobt = new System.Windows.Forms.Label();
            this.labelenterpairingmode = new System.Windows.Forms.Label();
            this.labelPairAtheris = new System.Windows.Forms.Label();
            this.linkLabelopenbtsetting = new System.Windows.Forms.LinkLabel();
            this.backgroundWorkerCheckMSconn = new System.ComponentModel.BackgroundWorker();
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
            this.labelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.labelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // labelswitchtobt
            // 
            this.labelswitchtobt.BackColor = System.Drawing.Color.Transparent;
            this.labelswitchtobt.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelswitchtobt.Location = new System.Drawing.Point(270, 139);
            this.labelswitchtobt.Name = "labelswitchtobt";
            this.labelswitchtobt.Size = new System.Drawing.Size(367, 40);
            this.labelswitchtobt.TabIndex = 5;
            this.labelswitchtobt.Text = "label1";
            this.labelswitchtobt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.labelswitchtobt.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // labelenterpairingmode
            // 
            this.labelenterpairingmode.BackColor = System.Drawing.Color.Transparent;
            this.labelenterpairingmode.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelenterpairingmode.Location = new System.Drawing.Point(270, 298);
            this.labelenterpairingmode.Name = "labelenterpairingmode";
            this.labelenterpairingmode.Size = new System.Drawing.Size(367, 51);
            this.labelenterpairingmode.TabIndex = 6;
            this.labelenterpairingmode.Text = "label1";
            this.labelenterpairingmode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.labelenterpairingmode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // labelPairAtheris
            // 
            this.labelPairAtheris.BackColor = System.Drawing.Color.Transparent;
            this.labelPairAtheris.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelPairAtheris.Location = new System.Drawing.Point(270, 602);
            this.labelPairAtheris.Name = "labelPairAtheris";
            this.labelPairAtheris.Size = new System.Drawing.Size(367, 67);
            this.labelPairAtheris.TabIndex = 7;
            this.labelPairAtheris.Text = "label1";
            this.labelPairAtheris.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.labelPairAtheris.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // linkLabelopenbtsetting
            // 
            this.linkLabelopenbtsetting.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelopenbtsetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.linkLabelopenbtsetting.Location = new System.Drawing.Point(270, 459);
            this.linkLabelopenbtsetting.Name = "linkLabelopenbtsetting";
            this.linkLabelopenbtsetting.Size = new System.Drawing.Size(367, 51);
            this.linkLabelopenbtsetting.TabIndex = 31;
            this.linkLabelopenbtsetting.TabStop = true;
            this.linkLabelopenbtsetting.Text = "linkLabel1";
            this.linkLabelopenbtsetting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelopenbtsetting_LinkClicked);
            this.linkLabelopenbtsetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.linkLabelopenbtsetting.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // backgroundWorkerCheckMSconn
            // 
            this.backgroundWorkerCheckMSconn.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckMSconn_DoWork);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.BackColor = System.Drawing.Color.White;
            this.buttonUpdate.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.button_update_normal;
            this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonUpdate.Enabled = false;
            this.buttonUpdate.EnabledSet = true;
            this.buttonUpdate.FlatAppearance.BorderSize = 0;
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.buttonUpdate.ForeColor = System.Drawing.Color.White;
            this.buttonUpdate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonUpdate.Location = new System.Drawing.Point(597, 735);
            this.buttonUpdate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(90, 27);
            this.buttonUpdate.TabIndex = 27;
            this.buttonUpdate.TabStop = false;
            this.buttonUpdate.Text = "NEXT";
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            this.buttonUpdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.buttonUpdate.MouseEnter += new System.EventHandler(this.buttonUpdate_MouseEnter);
            this.buttonUpdate.MouseLeave += new System.EventHandler(this.buttonUpdate_MouseLeave);
            this.buttonUpdate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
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
            this.buttonCancel.Location = new System.Drawing.Point(492, 735);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 27);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "SKIP";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            this.buttonCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            // 
            // ConectAtherisMS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackgroundImage = global::AtherisCustomerFWU.Properties.Resources.step1_nomouse;
            this.ClientSize = new System.Drawing.Size(730, 787);
            this.Controls.Add(this.linkLabelopenbtsetting);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelPairAtheris);
            this.Controls.Add(this.labelenterpairingmode);
            this.Controls.Add(this.labelswitchtobt);
            this.Controls.Add(this.labelHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConectAtherisMS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConectAtherisMS_FormClosed);
            this.Load += new System.EventHandler(this.ConectAtherisMS_Load);
            this.Shown += new System.EventHandler(this.ConectAtherisMS_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConectAtherisMS_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        
        private Label labelHeader;
        private Label labelswitchtobt;
        private Label labelenterpairingmode;
        private Label labelPairAtheris;
        private MyButton buttonUpdate;
        private MyButton buttonCancel;
        private DeviceInterface device = null;
        private LinkLabel linkLabelopenbtsetting;
        private BackgroundWorker backgroundWorkerCheckMSconn;
    }
}
