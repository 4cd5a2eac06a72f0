/*
 * Runs the update wizard as a Windows Forms application context that shows one page at a time. The
 * constructor checks the OS, may install a bootloader driver, and builds the page forms in wizard
 * order, showing only the first. When the shown page closes, OnFormClosed reads Common.NextPage
 * and rebuilds that page if its list entry was disposed. It then opens the new page where the old
 * one stood, or ends the application. Pages steer navigation only through Common.NextPage and
 * Common.IsExiting, set before they close.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// As an ApplicationContext it keeps the message loop running across page changes until
    /// ExitThread or Application.Exit is called.
    /// </summary>
    class appContextDevice : ApplicationContext
    {
        protected DeviceInterface device;  
        /// <summary>
        /// The position of each form in this list must match the integer value of its PageIndex,
        /// because OnFormClosed selects pages with ElementAt((int)Common.NextPage).
        /// </summary>
        protected List<Form> deviceForms;  
        protected Form currForm;  
        protected int currIdx;

        /// <summary>
        /// Chooses one of four installers from bitness and the Windows 10 check. For example,
        /// 32-bit Windows 8.1 gives the path \BootLoader\Win81below\i386\DPInst_x86.exe under the
        /// working directory.
        /// </summary>
        public void InstallBL()
        {
            bool is64bit, isabove10;
            is64bit = device.Is64Bit();
            isabove10 = device.IsWin10orGreater();
            // This is the process working directory, which can differ from the executable folder
            // that Common.resfile is built from.
            string drvpath = Environment.CurrentDirectory;
            if (is64bit && isabove10)
            {
                // Trimming trailing backslashes first keeps a directory ending in a separator from
                // producing a doubled separator before the appended part.
                drvpath = drvpath.TrimEnd('\\') + @"\BootLoader\Win10\amd64\DPInst_amd64.exe";
            }
            else if (!is64bit && isabove10)
            {
                drvpath = drvpath.TrimEnd('\\') + @"\BootLoader\Win10\i386\DPInst_x86.exe";
            }
            else if (!is64bit && !isabove10)
            {
                drvpath = drvpath.TrimEnd('\\') + @"\BootLoader\Win81below\i386\DPInst_x86.exe";
            }
            else
            {
                drvpath = drvpath.TrimEnd('\\') + @"\BootLoader\Win81below\amd64\DPInst_amd64.exe";
            }
            device.InstallBLDrv(drvpath);
        }

        private bool ossupport = false;
        public appContextDevice()
        {
            InitializeDevice();
        }
       
        /// <summary>
        /// Builds the device interface, installs the bootloader driver when needed and creates the
        /// page list. Any exception is shown in a message box, and the program then ends.
        /// </summary>
        public virtual void InitializeDevice()
        {
            try
            {
                bool fbt = false;
                bool fbton = false;
                bool fsupportble = false;
                deviceForms = new List<Form>();
                device = new DeviceInterface();
                
                // Common.updateInfo must be set before this context is built; if it is null, the
                // dereference throws and the catch below reports the error. The driver is
                // installed for any version other than exactly 2.0.
                if (Common.updateInfo.GetDockBLVer() != 2.0F)
                {
                    InstallBL();
                }
             
                // Below Windows 8.1 only the welcome page exists, created without a device. Any
                // NextPage past WelcomePage then fails the Count check in OnFormClosed, and the
                // thread exits.
                if (!device.IsWin8P1orGreater())
                {
                    ossupport = false;
                    deviceForms.Add(new FormWelcome(null, ossupport, false, false, false));
                    currForm = deviceForms.First();
                    currForm.Closed += OnFormClosed;
                    currForm.Show();
                    return;
                }
                // The three flags are filled by reference before the welcome page receives them.
                device.haveBT(ref fbt, ref fbton, ref fsupportble);

                ossupport = true;
                
                deviceForms.Add(new FormWelcome(device, true, fbt, fbton, fsupportble));
                deviceForms.Add(new FormFWUStep1(device)); //Dock - Launch dock update menu
                deviceForms.Add(new ConectAtherisMS(device));  //Dock - Ask the customer to connect the Ixtelin Madison Wireless mouse
                deviceForms.Add(new AddDfuMS(device));  // Dock - connect the madison mouse
                deviceForms.Add(new MouseUpdate(device)); //Dock  - Update the mouse firmware
                deviceForms.Add(new FormSummary());//Check the dock and the mouse versions
                deviceForms.Add(new ConectDFUMS(device));//Disconnect the mouse from DFU mode
                currForm = deviceForms.First();
                currIdx = deviceForms.IndexOf(currForm);

                currForm.Closed += OnFormClosed;
                currForm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Application.Exit();
            }       
        }
        
        protected void OnFormClosed(object sender, EventArgs e)
        {
            // The location is captured before Dispose so that the next page opens where the old
            // one was.
            Point loc = currForm.Location;
            
            currForm.Dispose();
            currForm = null;
            GC.Collect();

            // A NextPage at or beyond the list size skips to ExitThread below.
            if (Common.NextPage < (PageIndex)deviceForms.Count)
            {
                currForm = deviceForms.ElementAt((int)Common.NextPage);
                // Pages closed earlier are disposed but stay in the list, so revisiting a page
                // builds a fresh instance here. That instance is not stored back in the list, so
                // each later visit rebuilds it again.
                if (currForm == null || currForm.IsDisposed)
                {
                    switch (Common.NextPage)
                    {
                        case PageIndex.WelcomePage:
                            bool fbt = false;
                            bool fbton = false;
                            bool fsupportble = false;
                            // The welcome page is rebuilt with a fresh Bluetooth query rather than
                            // the flags captured at startup.
                            device.haveBT(ref fbt, ref fbton, ref fsupportble);
                            currForm = new FormWelcome(device, ossupport, fbt, fbton, fsupportble);
                            break;
                        case PageIndex.DongleUpdate:
                            currForm = new FormFWUStep1(device);
                            break;
                        case PageIndex.ConectAtherisMS:
                            currForm = new ConectAtherisMS(device);
                            break;
                        case PageIndex.AddDfuMS:
                            currForm = new AddDfuMS(device);
                            break;
                        case PageIndex.MouseUpdate:
                            currForm = new MouseUpdate(device);
                            break;
                        case PageIndex.FormSummary:
                            currForm = new FormSummary();
                            break;
                        case PageIndex.ConectDFUMS:
                            currForm = new ConectDFUMS(device);
                            break;
                        default:
                            break;
                    }
                }
                if (currForm != null)
                {
                    // IsExiting starts true in Common, so the application ends here unless the
                    // page that just closed cleared it.
                    if (Common.IsExiting)
                    {
                        Application.Exit();
                        return;
                    }
                    // Each new instance needs the handler attached again, or closing it would not
                    // advance the wizard.
                    currForm.Closed += OnFormClosed;
                    currForm.Location = loc;
                    currForm.Show();
                    return;
                }
            }
            // Reached only when NextPage is out of range; ending the context's thread stops the
            // message loop it runs.
            ExitThread();
        }
    }
}
