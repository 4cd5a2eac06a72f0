/*
 * Runs a firmware update of the mouse over Bluetooth LE as a chain of steps, each started by the
 * reply to the step before. A click on Update attaches the reply handler to the control
 * characteristic and sends a select for the init packet. The reply handler then chooses between
 * creating, sending, checksumming and executing chunks, first of the init packet file and then of
 * the firmware file, by starting one background worker per command. The workers and the handler
 * share the phase, chunk index, chunk sizes, offset and running CRCs held in fields. Each
 * acknowledged command arms a 5 s timer that restarts the transfer or gives up, and after the last
 * firmware chunk the page asks the mouse for its version and closes to the summary when that
 * version does not sort below the target.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Security.Cryptography;
using Windows.Storage.Streams;

namespace AtherisCustomerFWU
{
	public partial class MouseUpdate : Form
	{
		/// <summary>
		/// Set to GET_FWVER just before the version request is written;
		/// RdCharacteristic_ValueChanged ignores notifications while it holds any other value.
		/// </summary>
		private FWCMD curcmd = FWCMD.NULL;
		private DeviceInterface device = null;
		/// <summary>
		/// Cursor position relative to the pressed control, saved on mouse down and used as the
		/// anchor while the borderless form is dragged.
		/// </summary>
		private Point lastPoint;
		/// <summary>
		/// Delegates passed to Invoke so that button and timer changes run on the thread that owns
		/// the control or form.
		/// </summary>
		private delegate void EnableCtrldelegate(MyButton ctrl, bool enable, Image img);
		private delegate void CtrlTxtdelegate(MyButton ctrl, string txt, Image img);
		private delegate void TimerStartdelegate(Timer timer);
		/// <summary>
		/// Result of the latest GATT write, shared by the transfer workers; each worker reads it
		/// right after its own write.
		/// </summary>
		private GattCommunicationStatus status;

		/// <summary>
		/// Running CRC32 of the init packet bytes sent since the last reset, compared with the CRC
		/// the mouse returns for command 0x03.
		/// </summary>
		Crc32 initpktcrc = new Crc32();
		/// <summary>
		/// Running CRC32 of the firmware bytes sent, seeded with the prefix the device already
		/// holds when a transfer resumes.
		/// </summary>
		Crc32 Fwdatacrc = new Crc32();

		/// <summary>
		/// Phase of the transfer; the reply handler needs it to tell an init packet reply from a
		/// firmware one, since both phases use the same opcodes.
		/// </summary>
		private eState curState = eState.STATE_NULL;

		/// <summary>
		/// Chunk counts for each phase: the data length divided by the device's maximum object
		/// size, rounded up.
		/// </summary>
		int initpkttotal = 0;
		int fwdatatotal = 0;
		/// <summary>
		/// Index of the next chunk to create in the current phase; each data send worker advances
		/// it by one after its last write.
		/// </summary>
		int curpktno = 0;
		/// <summary>
		/// Maximum object sizes from the select replies; they stay zero until the first select
		/// reply, and the chunk arithmetic divides by them.
		/// </summary>
		uint initpktmax = 0;
		uint fwdatamax = 0;
		/// <summary>
		/// Offset and CRC from the latest select or CRC reply, in the order the device sends them.
		/// </summary>
		uint offset = 0;
		uint SelCRC32 = 0;
		/// <summary>
		/// Failure count shared by MouseFail, the CRC mismatch path and the no-reply timer, so
		/// mixed failures add up; it is reset to zero only when Update is clicked.
		/// </summary>
		int updaterfailretry = 0;

		public MouseUpdate(DeviceInterface device)
		{
			this.device = device;
			InitializeComponent();
		}

		/// <summary>
		/// Fills the title, header and version labels from Common.updateInfo. A stored comparison
		/// below zero, which the version check records when the device version sorts before the
		/// target, colours the target version green.
		/// </summary>
		private void MouseUpdate_Load(object sender, EventArgs e)
		{
			Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());
			labelHeader.Text = string.Format(ResourceStr.Title, Common.updateInfo.GetProductName().ToUpper());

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
			labeltargetver.Text =ResourceStr.newver+ Common.updateInfo.GetMouseFWVer();

			labelCurFWver.Text = ResourceStr.mousever+ Common.updateInfo.GetCurMouseFWVer() ;


		}
		/// <summary>
		/// Starts the transfer from scratch: both buttons are disabled so a second click cannot
		/// start a parallel run, and the chunk index and both CRCs are reset.
		/// </summary>
		private void buttonUpdate_Click(object sender, EventArgs e)
		{
			updaterfailretry = 0;
			buttonCancel.Enabled = false;
			buttonUpdate.Enabled = false;
			buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
			buttonCancel.BackgroundImage = Properties.Resources.button_cancel_disabled;

			curpktno = 0;
			initpktcrc.ResetCRC();
			Fwdatacrc.ResetCRC();

			Common.SetProgressValue(progressBarupdate,0);
			labelPromptMessage.Text = ResourceStr.Nounplug;
			try
			{
				// Must be attached before the select is written so that the select reply reaches
				// the state machine; MouseUpdate_FormClosed detaches it.
				Common.dfuctlCharacteristic.ValueChanged += DfuctlCharacteristic_ValueChanged;
			
				if (!backgroundWorkerSelInitPKT.IsBusy)
				{
					backgroundWorkerSelInitPKT.RunWorkerAsync();// execute cmd:0x06 
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Sets every byte of the given array to 0xFF in place; an empty array is left as it is.
		/// </summary>
		private static void DataDefault(byte[] data)
		{
			for (int i = 0; i < data.GetLength(0); i++)
			{
				data[i] = 0xFF;
			}
		}

		private void backgroundWorkerCheckDfu_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
		}
		private void backgroundWorkerCheckDfu_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
		}
		#region Move
		/// <summary>
		/// Most labels, the progress bar, both buttons and the form itself are wired to this
		/// handler and MouseUpdate_MouseMove in the designer, so the borderless form can be dragged
		/// from any of them.
		/// </summary>
		private void MouseUpdate_MouseDown(object sender, MouseEventArgs e)
		{
			Trace.WriteLine(string.Format("MouseDown at: {0},{1}.", e.X, e.Y));
			lastPoint = new Point(e.X, e.Y);
		}

		/// <summary>
		/// Moves the form by the cursor's offset from the press point while the left button is
		/// held: a press at (10,5) followed by a move to (15,9) shifts the form 5 right and 4 down.
		/// The anchor stays valid because the control moves with the form.
		/// </summary>
		private void MouseUpdate_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Left += e.X - lastPoint.X;
				Top += e.Y - lastPoint.Y;
			}
		}
		#endregion Move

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

		/// <summary>
		/// Picks the summary page as the next page and clears IsExiting, which MouseUpdate_Shown
		/// had set, before the page closes without updating.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Common.IsExiting = false;
			Common.NextPage = PageIndex.FormSummary;
			Close();
		}
		/// <summary>
		/// First step of each pass. It writes select (0x06), and the reply arrives in
		/// DfuctlCharacteristic_ValueChanged rather than here. Because the handler is async void,
		/// it returns to the worker at the first await, so the worker counts as finished while the
		/// write is still pending.
		/// </summary>
		private async void backgroundWorkerSelInitPKT_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Set before the write so that the reply is read as an init packet select.
			curState = eState.STATE_SEL_INITPKT;
			// The no-reply timer is stopped first so that a timer armed by an earlier step cannot
			// fire while this command is in flight; every worker starts this way.
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();
			var dataWriter = new DataWriter();


			// The second byte is 0x01 here and 0x02 in backgroundWorkerSelFWdata_DoWork; that byte
			// alone tells the two selects apart.
			byte[] btData = new byte[2];
			btData[0] = 0x06;
			btData[1] = 0x01;
			dataWriter.WriteBytes(btData);
			status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithResponse);
		
			if (status != GattCommunicationStatus.Success)
			{
				MouseFail();
			}
			else
			{
				// Armed only after an acknowledged write. If no reply comes within its 5000 ms
				// interval, the tick handler counts a failure and restarts.
				StartTimer(timersendsuccessnoresponse);
			}
		}
		/// <summary>
		/// Writes create (0x01) for the init packet chunk at curpktno, followed by the chunk length
		/// in four bytes. The index comes from the field, not from the worker argument.
		/// </summary>
		private async void backgroundWorkerCreate_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{			
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();

			var dataWriter = new DataWriter();
			byte[] btData = new byte[6];
			btData[0] = 0x01;
			btData[1] = 0x01;

			int lenfwdata = 0;
			// Only the last chunk may be short. (len - 1) % max + 1 gives 44 for a 300-byte packet
			// with max 256, and it gives max rather than 0 when the length is an exact multiple.
			if (curpktno == initpkttotal - 1)
			{
				lenfwdata = (int)((Common.updateInfo.GetInitPKTDataLen() - 1) % initpktmax + 1);
			}
			else
			{
				lenfwdata = (int)initpktmax;
			}
			// BitConverter follows the host's byte order; on a little-endian host these bytes
			// match the low-byte-first fields parsed from replies.
			var initpkgdatalen = BitConverter.GetBytes(lenfwdata);
			btData[2] = initpkgdatalen[0];
			btData[3] = initpkgdatalen[1];
			btData[4] = initpkgdatalen[2];
			btData[5] = initpkgdatalen[3];
			dataWriter.WriteBytes(btData);


			status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithResponse);
		
			if (status != GattCommunicationStatus.Success)
			{
				MouseFail();
			}
			else
			{
				// The data send starts in the 0x01 reply handler, once the object exists.
				StartTimer(timersendsuccessnoresponse);
			}
		}
		/// <summary>
		/// Streams one init packet chunk of packetlen bytes, passed in by the 0x01 reply handler,
		/// to the packet characteristic in writes of up to 20 bytes, then sends 0x03 to ask the
		/// device for its CRC.
		/// </summary>
		private async void backgroundWorkerinitpktdatasend_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();

			int packetlen = Convert.ToInt32(e.Argument);
			// The file is reopened for each chunk and positioned at the chunk's start, curpktno *
			// initpktmax.
			var fwdata = File.OpenRead(Common.strinitpktname);

			fwdata.Position = curpktno * initpktmax;
			// Raises ProgressChanged, which sets the status text and resets the bar to 0%.
			backgroundWorkerinitpktdatasend.ReportProgress(0);

		    var dataWriter = new DataWriter();


			byte[] btData = new byte[20];
			int readnum = 0;
			int perdone = 0;
			int datadone = 0;
           
			while (packetlen > datadone)
			{
				readnum = fwdata.Read(btData, 0, 20);
				// A short read is copied to an array of exactly that size, so the CRC and the
				// write cover only the bytes that were read.
				if (readnum < 20)
				{
					byte[] data = new byte[readnum];
					Array.Copy(btData, data, readnum);
					initpktcrc.AddData(data);
					dataWriter.WriteBytes(data);
				}
				else
				{
					initpktcrc.AddData(btData);
					dataWriter.WriteBytes(btData);
					
				}
				datadone += readnum;
				// Written without response; only the CRC reply after the chunk shows whether the
				// data arrived intact.
				status = await Common.dfupktCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithoutResponse);
		
				if (status == GattCommunicationStatus.Success)
				{
						
					// Progress is the file position over the whole init packet length, so it spans
					// all chunks: position 150 of 300 shows 50%.
					perdone = (int)(fwdata.Position * 100 / Common.updateInfo.GetInitPKTDataLen());
					Common.SetCtrText(labelUpdateprogress, perdone.ToString() + "%", Color.Black);
					Common.SetProgressValue(progressBarupdate, perdone);
				}
				else
				{
					fwdata.Close();
					MouseFail();
					return;
				}
			}
			fwdata.Close();
		 
			// Advanced before the CRC request so that the 0x04 reply handler compares the next
			// index with initpkttotal.
			++curpktno;
			Common.SetProgressValue(progressBarupdate, 100);
			Common.SetCtrText(labelUpdateprogress, "100%", Color.Black);
			if (status == GattCommunicationStatus.Success)
			{
				// DetachBuffer emptied the writer, so it now holds only the 0x03 opcode.
				dataWriter.WriteByte(0x03);
				status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithResponse);
		
				if (status != GattCommunicationStatus.Success)
				{
					MouseFail();

				}
				else
				{
					StartTimer(timersendsuccessnoresponse);
				}
			}
		}
		/// <summary>
		/// Runs once per init packet chunk, in answer to the ReportProgress(0) call at the start of
		/// the send.
		/// </summary>
		private void backgroundWorkerinitpktdatasend_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			Common.SetCtrText(labelUpdateInfor, "Send Init Packet Data...", Color.Black);
			Common.SetProgressValue(progressBarupdate, e.ProgressPercentage);
			Common.SetCtrText(labelUpdateprogress, e.ProgressPercentage + "%", Color.Black);
		}

		/// <summary>
		/// Writes execute (0x04). It is used after a chunk's CRC matches and when the device
		/// already holds the whole image; the reply picks the next chunk or phase.
		/// </summary>
		private async void backgroundWorkerexecutecmd_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();

			var dataWriter = new DataWriter();
			dataWriter.WriteByte(0x04);
			status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithResponse);
		
			if (status != GattCommunicationStatus.Success)
			{
				MouseFail();
			}
			else
			{
				StartTimer(timersendsuccessnoresponse);
			}
		}

		/// <summary>
		/// Firmware select: the same as the init select, but with 0x02 as the second byte, and it
		/// sets the phase to STATE_SEL_FWDATA.
		/// </summary>
		private async void backgroundWorkerSelFWdata_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			curState = eState.STATE_SEL_FWDATA;
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();

			var dataWriter = new DataWriter();
			byte[] btData = new byte[2];
			btData[0] = 0x06;
			btData[1] = 0x02;
			dataWriter.WriteBytes(btData);
			status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithResponse);
		
			if (status != GattCommunicationStatus.Success)
			{
				MouseFail();
			}
			else
			{
				StartTimer(timersendsuccessnoresponse);
			}
		}
		/// <summary>
		/// Firmware counterpart of backgroundWorkerCreate_DoWork: create with second byte 0x02 and
		/// the length of chunk curpktno.
		/// </summary>
		private async void backgroundWorkerCreateFWdata_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();

			var dataWriter = new DataWriter();
			byte[] btData = new byte[6];
			btData[0] = 0x01;
			btData[1] = 0x02;

			int lenfwdata = 0;
			if (curpktno == fwdatatotal - 1)
			{
				// For a 10000-byte image with 4096-byte chunks, the third and last chunk is (9999
				// % 4096) + 1 = 1808 bytes.
				lenfwdata = (int)((Common.updateInfo.GetFWDDataLen() - 1) % fwdatamax + 1);
			}
			else
			{
				lenfwdata = (int)fwdatamax;
			}
			var fwdatalen = BitConverter.GetBytes(lenfwdata);
			btData[2] = fwdatalen[0];
			btData[3] = fwdatalen[1];
			btData[4] = fwdatalen[2];
			btData[5] = fwdatalen[3];
			dataWriter.WriteBytes(btData);

			status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithResponse);

			if (status != GattCommunicationStatus.Success)
			{
				MouseFail();
			}
			else
			{
				StartTimer(timersendsuccessnoresponse);
			}
		}

		/// <summary>
		/// Sends one firmware chunk as packetlen / 20 writes, rounded up, then asks for the CRC
		/// with 0x03.
		/// </summary>
		private async void backgroundWorkerfwdatasend_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();
			// Set before any await, so the completion handler reads 1 and starts no new select.
			e.Result = 1;
			int packetlen = Convert.ToInt32(e.Argument);
			var fwfile = File.OpenRead(Common.strfwname);

			fwfile.Position = curpktno * fwdatamax;

			Common.SetCtrText(labelUpdateInfor, ResourceStr.updatefw, Color.Black);
			Common.SetProgressValue(progressBarupdate, 0);
			Common.SetCtrText(labelUpdateprogress, "0%", Color.Black);


		    var dataWriter = new DataWriter();
			int readnum = 0;
			// A 4096-byte chunk gives 204 full writes plus one of 16 bytes, 205 in all.
			int pktcounter = packetlen / 20;        //Send packet length
			if (packetlen % 20 != 0)
				pktcounter += 1;
			byte[] btData = new byte[20];           //Send packet data
			for (int i = 0; i < pktcounter; i++)
			{
				// Cleared on each pass, so any bytes past a short read stay zero.
				Array.Clear(btData, 0, 20);
				if (i == pktcounter - 1)
				{
					if (packetlen % 20 != 0)
					{
						// The final write gets a buffer of exactly the remaining size, so no
						// padding reaches the device or the CRC.
						btData = new byte[packetlen % 20];
					}
				}
				readnum = fwfile.Read(btData, 0, btData.Length);
				// The whole buffer goes into the CRC, which matches what is written next.
				Fwdatacrc.AddData(btData);
				dataWriter.WriteBytes( btData);
				status = await Common.dfupktCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithoutResponse);
				if (status == GattCommunicationStatus.Success)
				{
					Common.SetProgressValue(progressBarupdate, (int)(fwfile.Position * 100 / Common.updateInfo.GetFWDDataLen()));
					Common.SetCtrText(labelUpdateprogress, (int)(fwfile.Position * 100 / Common.updateInfo.GetFWDDataLen()) + "%", Color.Black);
				}
				else
				{    
					fwfile.Close();
					MouseFail();
					return;
				}
			}
			fwfile.Close();
			// Advanced before 0x03 so that the 0x04 reply can tell whether chunks remain.
			curpktno++;

			dataWriter.WriteByte(0x03);
			status = await Common.dfuctlCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithResponse);

			if (status != GattCommunicationStatus.Success)
			{
				MouseFail();
			}
			else
			{
				StartTimer(timersendsuccessnoresponse);
			}
		}
		/// <summary>
		/// Starts a firmware select again only when the worker's result is 0.
		/// </summary>
		private void backgroundWorkerfwdatasend_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			int result = Convert.ToInt32(e.Result);
			if (result == 0)
			{
				if (!backgroundWorkerSelFWdata.IsBusy)
				{
					backgroundWorkerSelFWdata.RunWorkerAsync();
				}
			}
		}
		/// <summary>
		/// Reply state machine for the control characteristic. Each notification starts with 0x60,
		/// then holds the opcode it answers and a result byte. With result 1 it starts the worker
		/// for the next step, chosen by opcode and curState, and it runs on whatever thread raises
		/// ValueChanged.
		/// </summary>
		private void DfuctlCharacteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
		{
			// Any reply stops the no-reply timer; the step it starts arms the timer again after
			// its own write.
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();

			byte[] data;
			CryptographicBuffer.CopyToByteArray(args.CharacteristicValue, out data);
			// A notification shorter than the three header bytes counts as a failure.
			if (data == null || data.Length < 3)
			{
				MouseFail();
				return;
			}
			if (data[0] == 0x60 && data[2] == 1)
			{
				switch (data[1])
				{
					case 0x06:							//Select: max object size, offset, CRC
						// A select reply needs 15 bytes: the header plus three four-byte values
						// for maximum size, offset and CRC.
						if (data.Length < 15)
						{
							MouseFail();
							break;
						}
						if (curState == eState.STATE_SEL_INITPKT)
						{
							// Each value is read low byte first: the bytes 00 01 00 00 give 256.
							initpktmax = data[3] + (uint)data[4] * 256 + (uint)data[5] * 256 * 256 + (uint)data[6] * 256 * 256 * 256;
							offset = data[7] + (uint)data[8] * 256 + (uint)data[9] * 256 * 256 + (uint)data[10] * 256 * 256 * 256;
							SelCRC32 = data[11] + (uint)data[12] * 256 + (uint)data[13] * 256 * 256 + (uint)data[14] * 256 * 256 * 256;
							// When the device already holds the whole init packet with the
							// expected CRC, the init phase is skipped and the firmware select
							// follows.
							if (offset == Common.updateInfo.GetInitPKTDataLen() && SelCRC32 == Common.updateInfo.GetInitPKTDataCRC())
							{
								curState = eState.STATE_SEL_FWDATA;
								if (!backgroundWorkerSelFWdata.IsBusy)
								{
									backgroundWorkerSelFWdata.RunWorkerAsync();
								}
							}
							else
							{
								// Rounded-up division: 300 bytes with max 256 gives 2 chunks.
								initpkttotal = (int)(Common.updateInfo.GetInitPKTDataLen() / initpktmax);
								if (Common.updateInfo.GetInitPKTDataLen() % initpktmax != 0)
									initpkttotal += 1;
								curState = eState.STATE_UPDATE_INITPKT;
								if (!backgroundWorkerCreate.IsBusy)
								{
									// Starts at curpktno, which Update, MouseFail, the CRC
									// mismatch path and the timer restart all set to 0.
									backgroundWorkerCreate.RunWorkerAsync(curpktno);
								}
							}
						}
						else if (curState == eState.STATE_SEL_FWDATA)
						{
							fwdatamax = data[3] + (uint)data[4] * 256 + (uint)data[5] * 256 * 256 + (uint)data[6] * 256 * 256 * 256;
							offset = data[7] + (uint)data[8] * 256 + (uint)data[9] * 256 * 256 + (uint)data[10] * 256 * 256 * 256;
							SelCRC32 = data[11] + (uint)data[12] * 256 + (uint)data[13] * 256 * 256 + (uint)data[14] * 256 * 256 * 256;
							var fwdata = File.OpenRead(Common.strfwname);
							Crc32 selectCRC32 = new Crc32();
							// The device's offset is checked against the local file. When it is
							// past the end, no prefix is read and offsetInFile rules out both the
							// skip and the resume paths.
							bool offsetInFile = offset <= fwdata.Length;
							byte[] btCRC = new byte[offsetInFile ? offset : 0];
							fwdata.Read(btCRC, 0, btCRC.Length);
							fwdata.Close();
							// CRC of the first offset bytes of the local image, to be compared
							// with the CRC the device reports for what it holds.
							selectCRC32.AddData(btCRC);
							fwdatatotal = (int)(Common.updateInfo.GetFWDDataLen() / fwdatamax);
							if (Common.updateInfo.GetFWDDataLen() % fwdatamax != 0)
								fwdatatotal += 1;
							// The device already holds the whole image with a matching CRC, so no
							// data is sent and only the execute command goes out. Every chunk counts
							// as sent, so its reply leads on to the version check.
							if (offsetInFile && offset == Common.updateInfo.GetFWDDataLen() && SelCRC32 == selectCRC32.Crc32Value)
							{
								curpktno = fwdatatotal;
								if (!backgroundWorkerexecutecmd.IsBusy)
								{
									backgroundWorkerexecutecmd.RunWorkerAsync();
								}
							}
							else
							{
								if (offsetInFile && SelCRC32 == selectCRC32.Crc32Value)
								{
									// Resume case. The chunk index comes from the offset: offset
									// 8192 with 4096-byte chunks resumes at chunk 2. Creating that
									// chunk drops what the device holds of it, so the running CRC
									// starts as the CRC of the bytes before the chunk.
									Array.Resize(ref btCRC, (int)(offset - offset % fwdatamax));
									Fwdatacrc.ResetCRC();
									Fwdatacrc.AddData(btCRC);
									curpktno = (int)(offset / fwdatamax);
									curState = eState.STATE_UPDATE_FWDATA;
									if (!backgroundWorkerCreateFWdata.IsBusy)
									{
										backgroundWorkerCreateFWdata.RunWorkerAsync(curpktno);
									}
								}
								else
								{
									// Neither a full nor a partial match, so the firmware is sent
									// from the first chunk.
									curpktno = 0;
									curState = eState.STATE_UPDATE_FWDATA;

									if (!backgroundWorkerCreateFWdata.IsBusy)							//From fwdata start
									{
										backgroundWorkerCreateFWdata.RunWorkerAsync(curpktno);
									}
								}
							}
						}
						break;
					case 0x01:							//Create object
						// Create acknowledged: the chunk length is worked out the same way the
						// create worker did and passed to the send worker for the current phase.
						int lenfwdata = 0;
						if (curState == eState.STATE_UPDATE_INITPKT)
						{
							if (curpktno == initpkttotal - 1)
							{
								lenfwdata = (int)((Common.updateInfo.GetInitPKTDataLen() - 1) % initpktmax + 1);
							}
							else
							{
								lenfwdata = (int)initpktmax;
							}
							if (!backgroundWorkerinitpktdatasend.IsBusy)
							{
								backgroundWorkerinitpktdatasend.RunWorkerAsync(lenfwdata);        // sends the data, then cmd:0x03
							}
						}
						else
						{
							if (curpktno == fwdatatotal - 1)
							{
								lenfwdata = (int)((Common.updateInfo.GetFWDDataLen() - 1) % fwdatamax + 1);
							}
							else
							{
								lenfwdata = (int)fwdatamax;
							}
							if (!backgroundWorkerfwdatasend.IsBusy)
							{
								backgroundWorkerfwdatasend.RunWorkerAsync(lenfwdata);
							}
						}
						break;
					case 0x03:							//Calculate CRC
						// A CRC reply needs 11 bytes: the header, the offset and the CRC.
						if (data.Length < 11)
						{
							MouseFail();
							break;
						}

						offset = data[3] + (uint)data[4] * 256 + (uint)data[5] * 256 * 256 + (uint)data[6] * 256 * 256 * 256;
						SelCRC32 = data[7] + (uint)data[8] * 256 + (uint)data[9] * 256 * 256 + (uint)data[10] * 256 * 256 * 256;
						{
							// The device's CRC covers everything received in this phase, so it is
							// compared with the running CRC rather than a per-chunk one.
							if ( SelCRC32 == initpktcrc.Crc32Value &&curState == eState.STATE_UPDATE_INITPKT)
							{
								if (!backgroundWorkerexecutecmd.IsBusy)
								{
									backgroundWorkerexecutecmd.RunWorkerAsync();
								}
							}
							else if (SelCRC32 == Fwdatacrc.Crc32Value && curState == eState.STATE_UPDATE_FWDATA)
							{
								if (!backgroundWorkerexecutecmd.IsBusy)
								{
									backgroundWorkerexecutecmd.RunWorkerAsync();			//FWDATA valid
								}
							}
							else
							{
								// A CRC mismatch counts against Common.MAX_RETRY; past that limit
								// the user chooses between reconnecting and stopping.
								updaterfailretry++;
								if (updaterfailretry > Common.MAX_RETRY)			//Update failed
								{
									DialogResult result = MessageBox.Show(ResourceStr.mousefail, "Update Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
									if (result == DialogResult.Retry)
									{
										// Retry leaves this page for the connect page.
										Common.NextPage = PageIndex.ConectDFUMS;
										Common.IsExiting = false;
										Common.CloseWinForm(this);
									}
									else
									{
										Common.SetCtrText(labelUpdateInfor, ResourceStr.updatefail, Color.Red);
										EnableMyButton(buttonCancel, true, Properties.Resources.button_cancel_normal);
									}
								}
								else
								{
									// Restarts from the init select. curState is set to
									// STATE_SEL_FWDATA here, and the select worker replaces it
									// with STATE_SEL_INITPKT when it runs.
									curpktno = 0;
									initpktcrc.ResetCRC();
									Fwdatacrc.ResetCRC();

									curState = eState.STATE_SEL_FWDATA;
									if (!backgroundWorkerSelInitPKT.IsBusy)
									{
										backgroundWorkerSelInitPKT.RunWorkerAsync();
									}
								}
							}
						}
						break;
					case 0x04:							//Execute
						// Execute acknowledged. In the init phase this creates the next chunk, or
						// moves to the firmware select once curpktno reaches initpkttotal.
						if (curState == eState.STATE_UPDATE_INITPKT)
						{
							if (curpktno < initpkttotal)
							{
								if (!backgroundWorkerCreate.IsBusy)
								{
									backgroundWorkerCreate.RunWorkerAsync(curpktno);
								}
							}
							else 
							{
								curState = eState.STATE_SEL_FWDATA;
								if (!backgroundWorkerSelFWdata.IsBusy)
								{
									backgroundWorkerSelFWdata.RunWorkerAsync();
								}
							}
						}
						else
						{
							if (curpktno < fwdatatotal)
							{
								if (!backgroundWorkerCreateFWdata.IsBusy)
								{
									backgroundWorkerCreateFWdata.RunWorkerAsync(curpktno);
								}
							}	
							else   
							{
								// All firmware chunks are executed: the progress controls are
								// hidden and the reset messages are shown.
								Common.SetControlVisible(labelPromptMessage, false);
								Common.SetControlVisible(progressBarupdate, false);
								Common.SetControlVisible(labelUpdateInfor, false);
								Common.SetControlVisible(labelUpdateprogress, false);
								Common.SetControlVisible(labelUpdateSucess, true);
								Common.SetControlVisible(labelNotereset, true);
							
								Common.SetCtrText(labelUpdateSucess, ResourceStr.resetdev, Common.lightgreen);
								Common.SetCtrText(labelNotereset, ResourceStr.noteresetdev, Common.lightgray);
						
								// Holds this callback thread for 20 s before the version check
								// starts.
								System.Threading.Thread.Sleep(20000);
								if (!backgroundWorkerCheckVer.IsBusy)
								{
									backgroundWorkerCheckVer.RunWorkerAsync();
								}
							}
						}
						break;
				}
			}
			else if (data[0] == 0x60)
			{
				// Any other result on a 0x60 reply fails the step, except a create reply, which is
				// ignored; notifications that do not start with 0x60 are ignored too.
				if (data[1] != 0x01)
				{
					MouseFail();
				}
			}
		}
		/// <summary>
		/// Attaches the read characteristic's handler, enables its notifications and writes a
		/// version request to the write characteristic; the answer is handled in
		/// RdCharacteristic_ValueChanged. When Common.Service is null nothing is sent, though the
		/// handler is still attached.
		/// </summary>
		private async void backgroundWorkerCheckVer_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			int retry;
			Common.rdCharacteristic.ValueChanged += RdCharacteristic_ValueChanged;
			if (Common.Service != null)
			{
				// This makes up to Common.MAX_RETRY attempts, 1 s apart. The loop ends on the
				// first acknowledged request, which arms timerCheckVer for 5 s; when none is
				// acknowledged, failure is shown and Cancel is re-enabled.
				for (retry = 0; retry < Common.MAX_RETRY; retry++)
				{
					try
					{
						// This local status hides the shared field of the same name.
						GattCommunicationStatus status = await Common.rdCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);// For notify type characteristics

						if (status == GattCommunicationStatus.Success)
						{
							byte[] btData = new byte[8];
							btData[0] = 0x00;               //OP[0]      
							btData[1] = 0x00;               //OP[1]
							btData[2] = 0x00;               //OP[2]
							btData[3] = 0x00;               //OP[3]
							btData[4] = 0x00;               //REPORTID
							btData[5] = 0x81;               //REQUESTID
							btData[6] = 0x00;               //DATA[0]
							btData[7] = 0x00;               //DATA[1]
							var dataWriter = new DataWriter();
							dataWriter.WriteBytes(btData);
							// Set before the write so that a fast reply is not dropped by the
							// notification handler.
							curcmd = FWCMD.GET_FWVER;
							
							status = await Common.wrCharacteristic.WriteValueAsync(dataWriter.DetachBuffer(), GattWriteOption.WriteWithResponse);

							if (status == GattCommunicationStatus.Success)
							{
								StartTimer(timerCheckVer);
								break;
							}
							else
							{
								MessageBox.Show("Send FW Version fail" + retry);
							}
						}
					}
					catch (Exception) { }
					System.Threading.Thread.Sleep(1000);					//Delay to check if mouse reseting ready
				}
				// retry reaches MAX_RETRY only when the loop ran out without a break, that is,
				// when no request was acknowledged.
				if (retry == Common.MAX_RETRY)
				{
					Common.SetCtrText(labelUpdateSucess, ResourceStr.updatefail, Color.Red);
					EnableMyButton(buttonCancel, true, Properties.Resources.button_cancel_normal);
				}
			}
		}
		/// <summary>
		/// A version reply is accepted only when byte 0 is at least 1 and byte 7 is 2, and
		/// accepting it stops timerCheckVer. Bytes 0 to 2 form the version, so 1, 2 and 3 give
		/// "1.02.03". A reply too short to index throws, and the catch swallows it.
		/// </summary>
		private void RdCharacteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
		{
			byte[] data;
			CryptographicBuffer.CopyToByteArray(args.CharacteristicValue, out data);

			if (curcmd == FWCMD.GET_FWVER)
			{
				try
				{
					String ver = "";
					if ((data[0] >= 0x01) && (data[7] == 0x02))
					{
						timerCheckVer.Stop();
						timerCheckVer.Enabled = false;
						
						ver = string.Format("{0:D}.{1:D2}.{2:D2}", data[0], data[1], data[2]);
						Common.updateInfo.SetCurMouseFWVer(ver);
						// Versions are compared as strings. A result below 0 keeps this page,
						// shows failure and re-enables Cancel; otherwise the update counts as
						// passed and the form closes to the summary after 1.5 s.
						int nVerSame = string.Compare(ver, Common.updateInfo.GetMouseFWVer());
						Common.updateInfo.SetMouseSameVer(nVerSame);
						if (nVerSame < 0)
						{
							Common.SetCtrText(labelCurFWver, ResourceStr.mousever+ver, Common.lightgray);
							Common.SetCtrText(labeltargetver, ResourceStr.newver+ Common.updateInfo.GetMouseFWVer(), Common.lightgreen);
							Common.SetCtrText(labelUpdateSucess, ResourceStr.updatefail, Color.Red);
							EnableMyButton(buttonCancel, true, Properties.Resources.button_cancel_normal);
						}
						else
						{
							Common.SetCtrText(labelCurFWver, ResourceStr.mousever+ ver, Common.lightgray);
							Common.SetCtrText(labeltargetver, ResourceStr.newver+ Common.updateInfo.GetMouseFWVer(), Common.lightgray);
							
							Common.MousePass = true;
							Common.NextPage = PageIndex.FormSummary;
							// Holds the callback thread for 1.5 s, with the new versions on
							// screen, before the page closes.
							System.Threading.Thread.Sleep(1500);
							Common.IsExiting = false;
							Common.CloseWinForm(this);
						}
					}
				}
				catch (Exception) { }
			}
		}
		/// <summary>
		/// Shared failure path for a failed write or a malformed reply. Past Common.MSUnReach
		/// failures it asks the user; below that it resets the index and CRCs and restarts from the
		/// init select. It counts in updaterfailretry alongside the CRC and timeout paths.
		/// </summary>
		private void MouseFail()
		{
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();

			updaterfailretry++;
			if (updaterfailretry > Common.MSUnReach)			//Update failed
			{
				DialogResult result = MessageBox.Show(ResourceStr.mousefail, "Update Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Retry)
				{
					Common.NextPage = PageIndex.ConectDFUMS;
					Common.IsExiting = false;
					Common.CloseWinForm(this);
					Common.dfuconn = false;
				}
				else
				{
					Common.SetCtrText(labelUpdateInfor, ResourceStr.updatefail, Color.Red);
					EnableMyButton(buttonCancel, true, Properties.Resources.button_cancel_normal);
				}
					
			}
			else
			{
				curpktno = 0;
				initpktcrc.ResetCRC();
				Fwdatacrc.ResetCRC();

				curState = eState.STATE_SEL_FWDATA;
				if (!backgroundWorkerSelInitPKT.IsBusy)
				{
					backgroundWorkerSelInitPKT.RunWorkerAsync();
				}
			}
		}
		private void EnableMyBTN(MyButton ctrl, bool enable, Image image)
		{
			ctrl.Enabled = enable;
			ctrl.BackgroundImage = image;
		}
		/// <summary>
		/// Calls EnableMyBTN through Invoke on the button's thread when the call comes from a
		/// worker or BLE callback.
		/// </summary>
		private void EnableMyButton(MyButton ctrl, bool enable, Image img)
		{
			if (ctrl.InvokeRequired)
			{
				ctrl.Invoke(new EnableCtrldelegate(EnableMyBTN), ctrl, enable, img);
			}
			else
			{
				EnableMyBTN(ctrl, enable, img);
			}
		}
		private void MyBTNTxt(MyButton ctrl, string txt, Image img)
		{
			ctrl.Text = txt;
		}
		private void SetMyButtonTxt(MyButton ctrl, string txt, Image img)
		{
			if (ctrl.InvokeRequired)
			{
				ctrl.Invoke(new CtrlTxtdelegate(MyBTNTxt), ctrl, txt, img);
			}
			else
			{
				ctrl.Text = txt;
			}
		}
		private void TimerStart(Timer timer)
		{
			timer.Enabled = true;
			timer.Start();
		}
		/// <summary>
		/// A Forms timer ticks only on a thread with a message loop, which the workers and BLE
		/// callbacks lack, so the timers are started through Invoke on this page's thread.
		/// </summary>
		private void StartTimer(Timer timer)
		{
			if (InvokeRequired)
			{
				Invoke(new TimerStartdelegate(TimerStart), timer);
			}
			else
			{
				TimerStart(timer);
			}
		}
		/// <summary>
		/// Fires 5 s after an acknowledged command that got no reply. It counts a failure against
		/// Common.MAX_RETRY, then either asks the user or restarts from the init select with the
		/// index and CRCs reset.
		/// </summary>
		private async void timersendsuccessnoresponse_Tick(object sender, EventArgs e)				//Not receive any response from mouse after timer
		{
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();

			updaterfailretry++;
			if (updaterfailretry > Common.MAX_RETRY)			//Update failed
			{
				DialogResult result = MessageBox.Show(ResourceStr.mousefail, "Update Failed", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Retry)
				{
					Common.NextPage = PageIndex.ConectDFUMS;
					Common.IsExiting = false;
					Common.CloseWinForm(this);
				}
				else
				{
					Common.SetCtrText(labelUpdateInfor,ResourceStr.updatefail, Color.Red);
					EnableMyButton(buttonCancel, true, Properties.Resources.button_cancel_normal);
					
				}
			}
			else
			{
				// Armed again first, so an attempt that fails here counts as another missing
				// answer; the select worker stops it when the restart goes ahead.
				StartTimer(timersendsuccessnoresponse);
				try
				{
					// The restart goes ahead only when re-enabling control notifications succeeds;
					// an exception is swallowed and leaves the re-armed timer to count another
					// failure.
					GattCommunicationStatus status = await Common.dfuctlCharacteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);// For notify type characteristics

					if (status == GattCommunicationStatus.Success)		//Get response again
					{
						curpktno = 0;
						initpktcrc.ResetCRC();
						Fwdatacrc.ResetCRC();

						if (!backgroundWorkerSelInitPKT.IsBusy)
						{
							backgroundWorkerSelInitPKT.RunWorkerAsync();        // execute cmd:0x06 
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}
		/// <summary>
		/// Sets IsExiting and makes sure the no-reply timer is not running when the page appears.
		/// </summary>
		private void MouseUpdate_Shown(object sender, EventArgs e)
		{
			Common.IsExiting = true;
			timersendsuccessnoresponse.Enabled = false;
			timersendsuccessnoresponse.Stop();
		}
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// The reset labels start hidden, and the transfer's threads show them. Their handles
			// are made here, so those calls are marshalled to this page's thread.
			IntPtr handle = labelUpdateSucess.Handle;
			handle = labelNotereset.Handle;
		}
		private void MouseUpdate_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The characteristics outlive this page, so its handlers are detached: a retried
			// update gets a new page, and only that one may answer the mouse.
			if (Common.dfuctlCharacteristic != null)
				Common.dfuctlCharacteristic.ValueChanged -= DfuctlCharacteristic_ValueChanged;
			if (Common.rdCharacteristic != null)
				Common.rdCharacteristic.ValueChanged -= RdCharacteristic_ValueChanged;
		}
		/// <summary>
		/// Stopped first, so the check runs once for each time the version request arms the timer.
		/// </summary>
		private void timerCheckVer_Tick(object sender, EventArgs e)
		{
			timerCheckVer.Enabled = false;
			timerCheckVer.Stop();
			// If the stored version is still an empty string when this 5 s timer fires, failure is
			// shown in place of the reset message and Cancel is re-enabled.
			if (Common.updateInfo.GetCurMouseFWVer() == "")
			{
				Common.SetCtrText(labelUpdateSucess, ResourceStr.updatefail, Color.Red);
				EnableMyButton(buttonCancel, true, Properties.Resources.button_cancel_normal);
			}
		}
	}
}
