using System;

namespace Employee
{
    /// <summary>
    /// The attributes and capabilities of the device that VFD holds, and the write of its output
    /// reports.
    /// </summary>
    class hid
    {
        public hidApiHead.HIDD_ATTRIBUTES DeviceAttributes;
        public hidApiHead.HIDP_CAPS Capabilities;

        /// <summary>
        /// Reads the capabilities from the device's preparsed data. All zero when either call fails.
        /// </summary>
        public hidApiHead.HIDP_CAPS GetDeviceCapabilities(int hidHandle)
        {
            IntPtr preparsedData = IntPtr.Zero;
            hidApiHead.HIDP_CAPS capabilities = new hidApiHead.HIDP_CAPS();

            if (hidApiHead.HidD_GetPreparsedData(hidHandle, ref preparsedData) != 0)
            {
                if (hidApiHead.HidP_GetCaps(preparsedData, ref capabilities) != hidApiHead.HIDP_STATUS_SUCCESS)
                    capabilities = new hidApiHead.HIDP_CAPS();
                hidApiHead.HidD_FreePreparsedData(preparsedData);
            }
            return capabilities;
        }

        public class OutputReport
        {
            /// <summary>
            /// Writes the whole buffer, report ID first, as one output report.
            /// </summary>
            public bool Write(byte[] reportBuffer, int deviceHandle)
            {
                int numberOfBytesWritten = 0;
                return FileIOApiDeclarations.WriteFile(deviceHandle, reportBuffer, reportBuffer.Length, ref numberOfBytesWritten, 0) != 0;
            }
        }
    }
}
