/*
 * Borderless wizard page that tells the user how to put the mouse into update mode, shows its
 * current and latest firmware versions, and enables NEXT once the update characteristic accepts
 * notifications. Load fills in the texts and starts the background worker, which retries the
 * descriptor write until it succeeds, then enables NEXT and sets Common.dfuconn. Shown sets
 * Common.IsExiting, and only the NEXT handler clears it before closing, after pointing
 * Common.NextPage at the mouse update page; SKIP points it at the summary instead. Every label and
 * button forwards mouse-down and mouse-move to the form so the window can be dragged from
 * anywhere.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    public partial class ConectDFUMS : Form
    {

        /// <summary>
        /// Press position in the coordinates of the control that got the press, kept for working
        /// out the drag offset.
        /// </summary>
        private Point lastPoint;
        private void EnableMyBTN(MyButton ctrl, bool enable, Image image)
        {
            ctrl.Enabled = enable;
            ctrl.BackgroundImage = image;
        }
        /// <summary>
        /// Off the UI thread, the change is marshalled through Invoke to EnableMyBTN, which also
        /// sets the image; on the UI thread only Enabled is changed.
        /// </summary>
        private void EnableMyButton(MyButton ctrl, bool enable, Image img)
        {
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(new EnableCtrldelegate(this.EnableMyBTN), ctrl, enable, img);
            }else
            {
                ctrl.Enabled = enable;
            }
        }
        public ConectDFUMS(DeviceInterface device)
        {
            this.device = device;
            InitializeComponent();
        }
        private DeviceInterface device=null;
        private void ConectDFUMS_Load(object sender, EventArgs e)
        {
            
            this.Text = String.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            labelHeader.Text = String.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
            labelpoweroffms.Text = ResourceStr.poweroffmouse;
            labelenterdfu.Text = ResourceStr.msenterdfustep;
            labeluntillblink.Text = ResourceStr.untillblinking;
            labelwithin2min.Text = ResourceStr.updatein2min;
            labelwithin2min.ForeColor = Color.Red;
            // A negative result from GetMouseSameVer shows the latest version in green; any other
            // value leaves both versions gray.
            if (Common.updateInfo.GetMouseSameVer() < 0)
            {
                labelCurFWver.ForeColor = Common.lightgray;
                labeltargetver.ForeColor = Common.lightgreen;
            }
            else
            {
                labelCurFWver.ForeColor = Common.lightgray;
                labeltargetver.ForeColor = Common.lightgray;
            }
            labeltargetver.Text = ResourceStr.newver + Common.updateInfo.GetMouseFWVer();
            labelCurFWver.Text = ResourceStr.mousever + Common.updateInfo.GetCurMouseFWVer();
            // RunWorkerAsync throws if the worker is still running, so a second Load must not
            // start it again.
            if (!backgroundWorkerCheckconnectdfu.IsBusy)
            {
                backgroundWorkerCheckconnectdfu.RunWorkerAsync();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // NextPage must be set before closing so the caller knows which page to open next.
            Common.NextPage = PageIndex.FormSummary;
            Common.CloseWinForm(this);
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_click;
            // Cleared only here, so closing the page any other way after Shown leaves IsExiting
            // true.
            Common.IsExiting = false;
            Common.NextPage = PageIndex.MouseUpdate;
            this.Close();
        }

        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonUpdate_MouseEnter(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonUpdate_MouseLeave(object sender, EventArgs e)
        {
            buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
        }

        private void ConectDFUMS_MouseDown(object sender, MouseEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine(String.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            lastPoint = new Point(e.X, e.Y);
        }

        private void ConectDFUMS_MouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held, the pressed control keeps getting the events, so e
            // and lastPoint share coordinates: a press at (10,5) and a move to (14,3) shift the
            // form 4 px right and 2 px up.
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        private delegate void EnableCtrldelegate(MyButton ctrl, bool enable, Image img);

        /// <summary>
        /// The handler is async void, so the worker counts as finished at the first await while
        /// this loop keeps running on other threads. It ends when notifications are enabled or the
        /// page is closed; failures and exceptions just retry every 100 ms.
        /// </summary>
        private async void backgroundWorkerCheckconnectdfu_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!IsDisposed)
            {
                try
                {
                    var sts =await  Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(Windows.Devices.Bluetooth.GenericAttributeProfile.GattClientCharacteristicConfigurationDescriptorValue.Notify);
                    // Any other status leaves Common.dfuconn as it was and retries; only an
                    // exception clears it.
                    if(sts== Windows.Devices.Bluetooth.GenericAttributeProfile.GattCommunicationStatus.Success)
                    {
                        // Runs on a pool thread here, so EnableMyButton takes the Invoke path.
                        EnableMyButton(buttonUpdate, true, Properties.Resources.button_update_normal);
                        Common.dfuconn = true;
                        break;
                    }

                }
                catch(Exception)
                {
                    Common.dfuconn = false;

                }
                System.Threading.Thread.Sleep(100);

            }
           
              
    }

        private void ConectDFUMS_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void ConectDFUMS_Shown(object sender, EventArgs e)
        {
            // Set each time the page is first displayed; see buttonUpdate_Click for the one place
            // it is cleared.
            Common.IsExiting = true;
        }
    }
}
