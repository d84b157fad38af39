using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Employee
{
    /// <summary>
    /// Sends commands to the front-panel display through the HID handle that FindTheHid opens.
    /// Every public command first checks that the product ID is 3 or 5, and sends nothing
    /// otherwise.
    /// </summary>
    class VFD
    {

        // a few constant 

        static byte VFD_Instruction      = 0x10;   // 0001 0000
        /// <summary>
        /// In every command built below, the low nibble ORed onto one of the codes in this list
        /// equals the number of payload bytes that follow it. For example, VFD_DataWrite | 0x07 is
        /// followed by seven characters.
        /// </summary>
        static byte RTC_DisplaySet       = 0x30;   // 0011 0000
        static byte VFD_Command          = 0x50;   // 0101 0000
        static byte VFD_TopiconSet       = 0x70;   // 0111 0000
        static byte VFD_DataWrite        = 0x90;   // 1001 0000
        static byte VFD_CGRAMDataWrite   = 0xb0;   // 1011 0000
        static byte RTC_SyncTime         = 0xd0;   // 1101 0000
        static byte RTC_RegWrite         = 0xf0;   // 1111 0000


        // variables to manage the HID
        private bool _MyDeviceDetected = new bool(); 
        private string _MyDevicePathName;        
        private Int32 _HIDHandle;
        private IntPtr _DeviceNotificationHandle;


        // declarations of managed classes defined for this project
        private DeviceManagement _MyDeviceManagement = new DeviceManagement();
        private hid _MyHID = new hid();

        //********************************************************************
        // Use a routine like this to find your device, if its 
        // VendorID and ProductID are known.
        //********************************************************************        

        public bool FindTheHid(IntPtr formHandle)
        {
            Boolean deviceFound = false;
            // The search loop is bounded by the length of devicePathName as it stands after
            // FindDeviceFromGuid.
            String[] devicePathName = new String[128];
            Guid hidGuid;
            Int32 memberIndex = 0;
            Int32 Result;
            FileIOApiDeclarations.SECURITY_ATTRIBUTES mSecurityAttributes = new FileIOApiDeclarations.SECURITY_ATTRIBUTES();
            bool RegisteredForDeviceNotifications = false;

            try
            {
                hidGuid = Guid.Empty;
                _MyDeviceDetected = false;
                mSecurityAttributes.lpSecurityDescriptor = 0;
                mSecurityAttributes.bInheritHandle = Convert.ToInt32(true);
                mSecurityAttributes.nLength = Marshal.SizeOf(mSecurityAttributes);

                // ***
                // API function: 'HidD_GetHidGuid

                // Purpose: Get the GUID for all system HIDs.
                // Accepts: 'hidGuid' - a pointer to the structure for the HID GUID. 
                // ***
                hidApiHead.HidD_GetHidGuid(ref hidGuid);

                hidGuid.ToString();
                // ***
                // API function: 'FindDeviceFromGuid'

                // Purpose: Retrieves a list of the device paths for all attached HIDs that match a specified GUID.
                // Accepts:
                //  'myGuid' - the GUID. 
                //  'devicePathName' - pointer to an array of strings that will contain the device path names.
                // Returns: True on success, False on failure. 
                // ***
                deviceFound = _MyDeviceManagement.FindDeviceFromGuid(hidGuid, ref devicePathName);

                if (deviceFound == true)
                {

                    // ***
                    // API function: 'CreateFile
                    // Purpose: Retrieves a handle to a device.
                    // Accepts:   
                    //           A device path name returned by SetupDiGetDeviceInterfaceDetail
                    //           The type of access requested (read/write)
                    //           FILE_SHARE attributes to allow other processes to access the device while this handle is open
                    //           A Security structure or IntPtr.Zero. 
                    //           A creation disposition value. Use OPEN_EXISTING for devices.
                    //           Flags and attributes for files. Not used for devices.
                    //           Handle to a template file. Not used. 
                    // Returns: a handle that enables reading and writing to the device.
                    // ***
                    
                    memberIndex = 0;
                    // Opens each listed path in turn and stops at the first device whose vendor
                    // and product IDs both match. Paths that fail to open are skipped.
                    do
                    {
                        _HIDHandle = FileIOApiDeclarations.CreateFile(devicePathName[memberIndex], FileIOApiDeclarations.GENERIC_READ | FileIOApiDeclarations.GENERIC_WRITE, FileIOApiDeclarations.FILE_SHARE_READ | FileIOApiDeclarations.FILE_SHARE_WRITE, ref mSecurityAttributes, FileIOApiDeclarations.OPEN_EXISTING, 0, 0);

                        if (_HIDHandle != FileIOApiDeclarations.INVALID_HANDLE_VALUE)
                        {
                            // The returned handle is valid, 
                            // now try to get the device's Vendor ID and Product ID.

                            // ***
                            // API function: 'HidD_GetAttributes

                            // Purpose: Retrieves a HIDD_ATTRIBUTES structure containing the Vendor ID, 
                            // Product ID, and Product Version Number for a device.
                            // Accepts: 
                            // An open handle to the device.
                            // A pointer to receive a HIDD_ATTRIBUTES structure.
                            // Returns: True on success, False on failure.
                            // ***
                            _MyHID.DeviceAttributes.Size = Marshal.SizeOf(_MyHID.DeviceAttributes);
                            // HidD_GetAttributes requires the Size field to be set first, which is
                            // why it is filled from Marshal.SizeOf just above.
                            Result = hidApiHead.HidD_GetAttributes(_HIDHandle, ref _MyHID.DeviceAttributes);

                            if (Result != 0)
                            {
                                // Do the Vendor ID and Product ID match the desired values?
                                // (An application can have more than one HID with the same
                                // Vendor and Product IDs if their version numbers are different.
                                // An application should check eacn device's version number
                                // to determine which version is attached.)

                                if ((_MyHID.DeviceAttributes.VendorID == 0x51C) || (_MyHID.DeviceAttributes.VendorID == 0x1308))
                                {
                                    // Only product IDs 3 and 5 are accepted here, the same pair
                                    // every command method checks before writing.
                                    if ((_MyHID.DeviceAttributes.ProductID == 3) || (_MyHID.DeviceAttributes.ProductID == 5))
                                    {
                                        string s = "Device detected:  Vendor ID = " + _MyHID.DeviceAttributes.VendorID.ToString("x") + "  Product ID = " +
                                        _MyHID.DeviceAttributes.ProductID.ToString("x") + Environment.NewLine + "Success!!";

                                        // Both the Vendor ID and Product ID match the desired values.
                                        _MyDeviceDetected = true;

                                        // Save the DevicePathName for OnDeviceChange().
                                        _MyDevicePathName = devicePathName[memberIndex];
                                        // The matching handle stays open in _HIDHandle and is used
                                        // by every later write. It is closed only after a failed
                                        // write.
                                        break;
                                    }
                                }

                                // The device's Vendor ID and Product ID doesn't match the desired values.
                                _MyDeviceDetected = false;

                                // Handles to non-matching devices are closed, so only the chosen
                                // device is held open.
                                Result = FileIOApiDeclarations.CloseHandle(_HIDHandle);

                            }
                            else
                            {
                                // There was a problem in retrieving the information.
                                _MyDeviceDetected = false;
                                Result = FileIOApiDeclarations.CloseHandle(_HIDHandle);
                            }
                        }
                        memberIndex = memberIndex + 1;
                    } while (!((_MyDeviceDetected || (memberIndex == devicePathName.Length))));
                }

                if (_MyDeviceDetected == true)
                {
                    // Passing the form handle lets that window receive arrival and removal
                    // notifications for this device path.
                    RegisteredForDeviceNotifications = _MyDeviceManagement.RegisterForDeviceNotifications(_MyDevicePathName, formHandle, hidGuid, ref _DeviceNotificationHandle);
                    // Capabilities must be read before any write, because OutputReportByteLength
                    // sizes every output buffer.
                    _MyHID.Capabilities = _MyHID.GetDeviceCapabilities(_HIDHandle);

                    // A failed registration only shows a message. The method still returns true
                    // because the device was found.
                    if (RegisteredForDeviceNotifications == false)
                    {
                        MessageBox.Show("Device not found.");
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception above is swallowed, so the result is whatever _MyDeviceDetected held
            // when it was thrown.
            return _MyDeviceDetected;
        }

        /// <summary>
        /// Sends a two-byte command after a zero report ID, and the rest of the report stays zero.
        /// Needs an OutputReportByteLength of at least 3.
        /// </summary>
        private bool WriteReport(Byte Byte1, Byte Byte2 )
        {

            // ***
            // API call: WriteFile
            //
            // Purpose: Sends a report to the HID.
            //
            // Accepts:
            // The device's handle.
            // A pointer to the buffer that contains the data to be written 
            // to the device.
            // The number of bytes to write.
            // A pointer to a variable to hold the number of bytes written.
            // NULL to perform a synchronous write operation.
            //
            // Returns: True on success, False on failure.
            //
            // ***

            // The first byte of the buffer must contain a Report ID.
            // Some devices don't use numbered reports which may cause
            // the first byte to contain data. 
            // For devices with numbered reports, the first byte must be zero. 

            // Write a report to the device.

            bool success;
            // OutputReportByteLength counts the report ID byte. New arrays are zero-filled, so
            // unused trailing bytes go out as zero.
            Byte[] OutputReportBuffer = new Byte[_MyHID.Capabilities.OutputReportByteLength ];
            
            OutputReportBuffer[0] = 0x00;
            OutputReportBuffer[1]= Byte1;
            OutputReportBuffer[2]= Byte2;

            hid.OutputReport _MyOutputReport = new hid.OutputReport(); 
            success = _MyOutputReport.Write(OutputReportBuffer, _HIDHandle );
            if (!(success ))
            {

                // Something went wrong. The HID might have been removed. 
                // Close and reopen the handle to the device. 
                // The device's Add event will notify the application that the device is attached.
                FileIOApiDeclarations.CloseHandle(_HIDHandle);
                // Cleared after a failed write, and the closed handle dropped. Only FindTheHid sets
                // them back, after reopening the device.
                _MyDeviceDetected = false;
                _HIDHandle = FileIOApiDeclarations.INVALID_HANDLE_VALUE;
            }
            return success;

        }


        /// <summary>
        /// Copies OutputReportByteLength - 1 bytes of InBuf after the report ID, so InBuf must be
        /// at least that long. The 8-byte buffer from VfdShowString fits a report length of at most
        /// 9.
        /// </summary>
        private void WriteReport(Byte[] InBuf)
        {
            // ***
            // API call: WriteFile
            //
            // Purpose: Sends a report to the HID.
            //
            // Accepts:
            // The device's handle.
            // A pointer to the buffer that contains the data to be written 
            // to the device.
            // The number of bytes to write.
            // A pointer to a variable to hold the number of bytes written.
            // NULL to perform a synchronous write operation.
            //
            // Returns: True on success, False on failure.
            //
            // ***

            // The first byte of the buffer must contain a Report ID.
            // Some devices don't use numbered reports which may cause
            // the first byte to contain data. 
            // For devices with numbered reports, the first byte must be zero. 

            // Write a report to the device.
            byte i;
           
            Byte[] OutputReportBuffer = new Byte[_MyHID.Capabilities.OutputReportByteLength];


            OutputReportBuffer[0] = 0x00;
            // Shifted by one: with a 9-byte report, InBuf[0..7] lands in buffer[1..8].
            for (i = 0; i < _MyHID.Capabilities.OutputReportByteLength -1; i++)
            {
                OutputReportBuffer[i+1] = InBuf[i];
            }


            // 'Write a Report
            hid.OutputReport _MyOutputReport = new hid.OutputReport();
            if (!(_MyOutputReport.Write(OutputReportBuffer, _HIDHandle)))
            {

                // Something went wrong. The HID might have been removed. 
                // Close and reopen the handle to the device. 
                // The device's Add event will notify the application that the device is attached.
                FileIOApiDeclarations.CloseHandle(_HIDHandle);
                _MyDeviceDetected = false;
                _HIDHandle = FileIOApiDeclarations.INVALID_HANDLE_VALUE;
            }
        }


        /// <summary>
        /// Sends eight command bytes after the report ID, so the report must be at least 9 bytes
        /// long. Unlike the other overloads, it waits 50 ms after each write.
        /// </summary>
        private bool WriteReport(Byte cByte0, Byte cByte1, Byte cByte2, Byte cByte3, Byte cByte4, Byte cByte5, Byte cByte6, Byte cByte7)
        {
            // ***
            // API call: WriteFile
            //
            // Purpose: Sends a report to the HID.
            //
            // Accepts:
            // The device's handle.
            // A pointer to the buffer that contains the data to be written 
            // to the device.
            // The number of bytes to write.
            // A pointer to a variable to hold the number of bytes written.
            // NULL to perform a synchronous write operation.
            //
            // Returns: True on success, False on failure.
            //
            // ***

            // The first byte of the buffer must contain a Report ID.
            // Some devices don't use numbered reports which may cause
            // the first byte to contain data. 
            // For devices with numbered reports, the first byte must be zero. 

            // Write a report to the device.

            bool success;
            Byte[] OutputReportBuffer = new Byte[_MyHID.Capabilities.OutputReportByteLength];

            OutputReportBuffer[0] = 0x00;
            OutputReportBuffer[1] = cByte0;
            OutputReportBuffer[2] = cByte1;
            OutputReportBuffer[3] = cByte2;
            OutputReportBuffer[4] = cByte3;
            OutputReportBuffer[5] = cByte4;
            OutputReportBuffer[6] = cByte5;
            OutputReportBuffer[7] = cByte6;
            OutputReportBuffer[8] = cByte7;

            hid.OutputReport _MyOutputReport = new hid.OutputReport();
            success = _MyOutputReport.Write(OutputReportBuffer, _HIDHandle);
            if (!(success))
            {

                // Something went wrong. The HID might have been removed. 
                // Close and reopen the handle to the device. 
                // The device's Add event will notify the application that the device is attached.
                FileIOApiDeclarations.CloseHandle(_HIDHandle);
                _MyDeviceDetected = false;
                _HIDHandle = FileIOApiDeclarations.INVALID_HANDLE_VALUE;
            }

            // The pause runs after every call, failed or not, so back-to-back commands are at
            // least 50 ms apart.
            System.Threading.Thread.Sleep(50);
            return success;
        }

        public Boolean VfdOpenClock()
        {
            Boolean success = false;

            if ((_MyHID.DeviceAttributes.ProductID == 3) | (_MyHID.DeviceAttributes.ProductID == 5))
            {
                // VfdCloseClock sends the same command with 0x00 in place of 0x03.
                success = WriteReport((Byte)(RTC_DisplaySet | 0x01), 0x03, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00);
            }

            return success;
        }


        public Boolean VfdCloseClock()
        {
            Boolean success = false;

            if ((_MyHID.DeviceAttributes.ProductID == 3) | (_MyHID.DeviceAttributes.ProductID == 5))
            {
                success = WriteReport((Byte)(RTC_DisplaySet | 0x01), 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00);
            }

            return success;
        }


        public Boolean VfdClearString()
        {
            Boolean success = false;
            if ((_MyHID.DeviceAttributes.ProductID == 3) | (_MyHID.DeviceAttributes.ProductID == 5))
            {
                // VfdClearAll differs from this only in the subcommand byte, 0x06 instead of 0x05.
                success = WriteReport((Byte)(VFD_Command | 0x01), 0x05, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00);
            }

            return success;
        }

        public Boolean VfdClearAll()
        {
            Boolean success = false;
            if ((_MyHID.DeviceAttributes.ProductID == 3) | (_MyHID.DeviceAttributes.ProductID == 5))
            {
                success = WriteReport((Byte)(VFD_Command | 0x01), 0x06, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00);
            }

            return success;
        }

        public Boolean RtcSyncWatches()
        {
            Boolean success = false;
            if ((_MyHID.DeviceAttributes.ProductID == 3) | (_MyHID.DeviceAttributes.ProductID == 5))
            {
                // Seven BCD bytes in this order: second, minute, hour, day of week (Sunday is 0),
                // day, month, and year minus 2000. Years before 2000 make Convert.ToByte throw,
                // and two BCD digits cover only 2000 to 2099.
                success = WriteReport(Convert.ToByte(RTC_SyncTime | 0x07),
                HexToBcd(Convert.ToByte(DateTime.Now.Second)),
                HexToBcd(Convert.ToByte(DateTime.Now.Minute)),
                HexToBcd(Convert.ToByte(DateTime.Now.Hour)),
                HexToBcd(Convert.ToByte(DateTime.Now.DayOfWeek)),
                HexToBcd(Convert.ToByte(DateTime.Now.Day)),
                HexToBcd(Convert.ToByte(DateTime.Now.Month)),
                HexToBcd(Convert.ToByte((DateTime.Now.Year )-2000)));
            }

            return success;
        }

        /// <summary>
        /// Packs a value from 0 to 99 into two BCD digits. For example, 59 becomes 0x59 (5 &lt;&lt;
        /// 4 plus 9). Larger inputs do not fit one nibble per digit.
        /// </summary>
        private Byte HexToBcd(Byte iData)
        {
            return (byte)((iData % 10) + ((iData / 10) << 4));
        }



        /// <summary>
        /// Returns the cursor to the first position, so each scroll frame overwrites the previous
        /// one. It goes through the 8-byte overload, so it also waits 50 ms.
        /// </summary>
        private void VFDCursorhome()
        {
            if ((_MyHID.DeviceAttributes.ProductID == 3) | (_MyHID.DeviceAttributes.ProductID == 5))
            {
                WriteReport((Byte)(VFD_Instruction | 0x01), 0x02, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00);   
            }

        }




        /// <summary>
        /// Scrolls str across the 20-character line, one position per frame. str must not be null.
        /// Always returns true, even when nothing is sent or writes fail.
        /// </summary>
        public Boolean VfdShowString(String str)
        {
           
            Byte[] DataBuffer = new Byte[8];

            if ((_MyHID.DeviceAttributes.ProductID == 3) | (_MyHID.DeviceAttributes.ProductID == 5))
            {
                int i, j, k, l, m,n;

                i = 0;
                n = str.Length;


                // Pads to exactly 20 if shorter, otherwise to the next multiple of 20: 25 characters
                // become 40, and 40 stay 40.
                if (str.Length <= 20)
                {
                    for (; str.Length < 20; str += " ") ;
                }
                else
                {
                    k = (20 - (str.Length % 20)) % 20;
                    for (j = 0; j < k; j++)
                    {
                        str += " ";
                    }
                }

                // Hides the clock before writing text. Nothing here shows it again.
                VfdCloseClock();
                i = 0;
                // Runs length - 19 frames, each showing characters i to i + 19. A padded
                // 40-character string gives 21 frames, the last showing characters 20 to 39. A
                // 20-character string gives one frame with no scrolling.
                for (; i < (str.Length - 19); i++)
                {
                    VFDCursorhome();
                    // Each frame goes out as 7 + 7 + 6 characters. Casting a char to Byte keeps
                    // only its low 8 bits.
                    DataBuffer[0] = (Byte)(VFD_DataWrite | 0x07);
                    for (l = 0; l < 7; l++)
                    {
                        DataBuffer[l + 1] = (Byte)str[l + i];
                    }

                    WriteReport(DataBuffer);
                    // With the 50 ms cursor-home pause, each frame takes at least 95 ms.
                    System.Threading.Thread.Sleep(15);         
                    DataBuffer[0] = (Byte)(VFD_DataWrite | 0x07);

                    for (m = 0; m < 7; m++)
                    {
                        DataBuffer[m + 1] = (Byte)str[m + 7 + i];
                    }
                    WriteReport(DataBuffer);
                    System.Threading.Thread.Sleep(15);
                    DataBuffer[0] = (Byte)(VFD_DataWrite | 0x06);

                    for (k = 0; k < 6; k++)
                    {
                        DataBuffer[k + 1] = (Byte)str[k + 14 + i];
                    }
                    WriteReport(DataBuffer);
                    System.Threading.Thread.Sleep(15);
                }
            }
            return true;
        }


        /// <summary>
        /// Sends the four bytes of iIcon, low byte first. Only the low five bits of each byte are
        /// kept, and the top two bits tag the byte's position: 0x00, 0x40, 0x80, 0xC0. For example,
        /// VFDIcon.Play (0x20000) goes out as 0x82 in the third slot.
        /// </summary>
        public Boolean VfdIconSet(UInt32 iIcon)
        {
            if ((_MyHID.DeviceAttributes.ProductID == 3) | (_MyHID.DeviceAttributes.ProductID == 5))
            {
                WriteReport((Byte)(VFD_TopiconSet | 0x04), (Byte)((iIcon & 0x1f)),
              (Byte)((iIcon >> 8) & 0x1f | 0x40), (Byte)((iIcon >> 16) & 0x1f | 0x80),
               (Byte)((iIcon >> 24) & 0x1f | 0xc0), 0, 0, 0);
                // This adds to the 50 ms the write overload already waits, so each call takes at
                // least 100 ms. Always returns true.
                System.Threading.Thread.Sleep(50);
            } 
            return true;
        }


    }
}
