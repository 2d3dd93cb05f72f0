/*
 * Wraps the terminal's USB and communication APIs in static helpers. openUsb reads the current USB
 * setting, then closes and reopens the port with setting 3 and storage 3. It reads the state
 * again, then closes and reopens with the values read at the start. The connect, disconnect and
 * file transfer helpers call KProtocol, log failures through the shared LogWriter, and return
 * either the raw code or a success flag. COMSend makes a round trip over the virtual serial port
 * COM1 and waits on message boxes.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using Bt.CommLib;
using SCAN.lib;
using Bt.SysLib;

namespace SCAN.lib
{
    class BtCommLib{
        static LogWriter logger = LogWriter.getInstance();
        public static void openUsb()
        {
            int ret = 0;
            string sMessage = "";
            string openState = "";
            int open_status = 0;
            uint usbSetting = 0;
            uint tempSetting = 0;
            uint storageSetting = 0;
            uint tempStorage = 0;
            int open_status2 = 0;
            uint usbSetting2 = 0;
            uint tempSetting2 = 0;
            uint storageSetting2 = 0;

            try
            {
                // Get USB state
                ret = Usb.btUSBGetSetting(ref open_status, ref usbSetting, ref storageSetting);
                // If this first read fails, nothing has been closed yet, so returning here leaves
                // the port open as it was.
                if (ret != 0)
                {
                    sMessage = "btUSBGetSetting error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "Error");
                    return;
                }
                else
                {
                    if (open_status == 1) openState = "Enable" ;
                    else if (open_status == 0) openState = "Disable";
                    sMessage = "Enable/Disable:" + openState 
                                + "\r\nFunction:" + usbSetting 
                                + "\r\nPublic storage:" + storageSetting + "\r\n"; 
                }

                // Reopen USB
                ret = Usb.btUSBClose();
                // A failed close skips the temporary reopen, but the reset below still runs.
                if (ret != 0)
                {
                    sMessage = "btUSBClose error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "Error");
                }
                else
                {
                    tempSetting = 3;
                    tempStorage = 3;
                    ret = Usb.btUSBOpen(tempSetting, tempStorage);
                    if (ret != 0)
                    {
                        sMessage = "btUSBOpen error ret[" + ret + "]";
                        MessageBox.Show(sMessage, "Error");
                    }
                    else
                    {
                        // Get USB state
                        ret = Usb.btUSBGetSetting(ref open_status2, ref usbSetting2, ref storageSetting2);
                        if (ret != 0)
                        {
                            sMessage = "btUSBGetSetting error ret[" + ret + "]";
                            MessageBox.Show(sMessage, "Error");
                        }
                        else
                        {
                            if (open_status2 == 1) openState = "Enable";
                            else if (open_status2 == 0) openState = "Disable";
                            sMessage = "Enable/Disable:" + openState + "\r\nFunction:" + usbSetting2 
                                        + "\r\nPublic storage:" + storageSetting2 + "\r\n";
                        }
                    }
                }

                // Reset
                ret = Usb.btUSBClose();
                if (ret != 0)
                {
                    sMessage = "btUSBClose error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "Error");
                }

                // Restores the function and storage values captured by the first btUSBGetSetting
                // call, replacing the temporary 3/3 setting.
                tempSetting = usbSetting;
                tempStorage = storageSetting;
                ret = Usb.btUSBOpen(tempSetting, tempStorage);
                if (ret != 0)
                {
                    sMessage = "btUSBOpen error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "Error");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Returns the status from btUSBGetConnectStatus, where 1 is described as communication
        /// possible and 0 as not possible. An API error returns 0, and an exception shows its text
        /// and then returns the value held so far.
        /// </summary>
        public static int checkUsbStatus()
        {
            int ret = 0;
            string sMessage = "";
            string sUsbStatus = "";
            int usbStatus = 0;
            try
            {
                ret = Usb.btUSBGetConnectStatus(ref usbStatus);
                if (ret != 0)
                {
                    sMessage = "btUSBGetConnectStatus error ret[" + ret + "]";
                    return 0;
                }
                if (usbStatus == 1) sUsbStatus = "Communication is possible.";
                else if (usbStatus == 0) sUsbStatus = "Communication is not possible.";
                sMessage = sUsbStatus + "\r\n";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return usbStatus;
        }
        /// <summary>
        /// Returns the KProtocol result code unchanged; if the call throws, the exception is
        /// dropped and 0 is returned. The log file path goes to the native call as a StringBuilder.
        /// </summary>
        public static int listen(string logFile)
        {
            int ret = 0;
            try
            {
                ret = KProtocol.btCommListen(10, 8, new System.Text.StringBuilder(logFile));
            }
            catch (Exception ex)
            {
            }
            return ret;
        }

        /// <summary>
        /// A nonzero code is logged and returned to the caller; an exception is logged and 0 is
        /// returned.
        /// </summary>
        public static int connect(uint timeout)
        {
            int ret = 0;
            try
            {
                ret = KProtocol.btCommConnect(timeout, 8);
                if (ret != 0)
                {
                    logger.Log("btCommConnect error ret[" + ret + "]");
                    return ret;
                }
            }
            catch (Exception ex)
            {
                logger.Log(ex.ToString());
            }
            return ret;
        }
        /// <summary>
        /// Handles results like connect: a nonzero code is logged and returned, and an exception is
        /// logged with 0 returned.
        /// </summary>
        public static int disconnect(uint timeout)
        {
            int ret = 0;
            try
            {
                ret = KProtocol.btCommDisconnect(timeout, 8);
                if (ret != 0)
                {
                    logger.Log("btCommDisconnect error ret[" + ret + "]");
                    return ret;
                }
            }
            catch (Exception ex)
            {
                logger.Log(ex.ToString());
            }
            return ret;
        }

        public static bool downloadFile(string local, string remote)
        {
            bool bRet = false;
            System.Text.StringBuilder localSB = new System.Text.StringBuilder(local);
            System.Text.StringBuilder remoteSB = new System.Text.StringBuilder(remote);
            try
            {
                //download from remote(server) to local device
                logger.Log(string.Format("download file: local=>{0},remote=>{1}", local, remote));
                // btCommGetFile takes the remote path first and the local path second, the reverse
                // of this method's parameter order.
                int ret = KProtocol.btCommGetFile(remoteSB, localSB, 10, 8);

                if (ret != 0)
                {
                    logger.Log("btCommGetFile error ret[" + ret + "]");
                    return false;
                }
                // Success is announced in a message box, while uploadFile only logs it.
                MessageBox.Show("file downloaded");
                bRet = true;
            }
            catch (Exception ex)
            {
                logger.Log(ex.ToString());
            }
            return bRet;
        }
        /// <summary>
        /// Returns true only when btCommPutFile returns 0. overWrite and createFolder pass straight
        /// through to that call, and local comes before remote there.
        /// </summary>
        public static bool uploadFile(string local, string remote, bool overWrite, bool createFolder)
        {
            bool bRet = false;
            System.Text.StringBuilder local_s = new System.Text.StringBuilder(local);
            System.Text.StringBuilder remote_s = new System.Text.StringBuilder(remote);
            try
            {
                //upload to remote(server) from local device
                logger.Log(string.Format("upload file: local=>{0},remote=>{1},overWrite=>{2},createFolder=>{3}", local, remote, overWrite, createFolder));
                int ret = KProtocol.btCommPutFile(local_s, remote_s, overWrite, createFolder, 10, 8);

                if (ret != 0)
                {
                    logger.Log("btCommPutFile error ret[" + ret + "]");
                    return bRet;
                }
                logger.Log("file uploaded");
                bRet = true;
            }
            catch (Exception ex)
            {
                logger.Log(ex.ToString());
            }
            return bRet;
        }
        //#### Virtual COM ####
        public static void COMSend()
        {
            string sMessage = "";
            SerialPort port = new SerialPort();
            try
            {
                //Virtual COM Settings
                port.PortName = "COM1";
                port.BaudRate = 9600;
                port.Parity = Parity.None;
                port.DataBits = 8;
                port.StopBits = StopBits.One;
                port.Open();

                //Send data
                string send_data = "Hello!!";
                // Code page 932 is used both to encode this text and to decode the reply.
                byte[] s = System.Text.Encoding.GetEncoding(932).GetBytes(send_data);
                port.Write(s, 0, s.GetLength(0));

                //Display send data
                sMessage = "Data to transmit:" + send_data + "\r\nInput data with serial port communication terminal and then press OK.";
                // The message box blocks until OK is pressed, which gives the terminal on the
                // other end time to send its data.
                MessageBox.Show(sMessage, "Virtual COM communication"); //Waiting key input.

                //Receive data
                byte[] buf = new byte[port.BytesToRead];
                // The buffer was sized from BytesToRead at the moment OK was pressed, so only
                // bytes that had arrived by then are read.
                port.Read(buf, 0, buf.GetLength(0));

                //Display receive data
                sMessage = "Received data:" + System.Text.Encoding.GetEncoding(932).GetString(buf, 0, buf.Length);
                MessageBox.Show(sMessage, "Virtual COM communication"); //Display waiting-key window.

                port.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
