namespace MainPage
{
    /// <summary>
    /// The entry points of the flashing library (Functions.ISPDLL), bound by name with
    /// GetProcAddress when the dongle updater starts. Every one uses the platform's default
    /// convention (stdcall on x86); strings go as ANSI and bool as a 4-byte BOOL.
    /// </summary>
    internal static class UpdateFirmware
    {
        internal delegate void SnxISP_SetXtalEnable(bool Enable);
        internal delegate void SnxISP_SetVendorID(int VID);
        internal delegate void SnxISP_SetProductID(int PID);
        internal delegate int SnxISP_GetLastErrorCode();
        internal delegate int SnxISP_GetISPProcessPos();
        internal delegate void SnxISP_SetChipName(string ChipName);
        internal delegate void SnxISP_LoadSN8FileData(string FilePath);
        internal delegate int SnxISP_GetSN8CheckSum();
        internal delegate void SnxISP_SetPassword(string Password);
        internal delegate void SnxISP_LoadBuffer(byte[] Data, int Length);
        internal delegate void SnxISP_StartISP();

        internal static SnxISP_SetXtalEnable SetXtalEnable;
        internal static SnxISP_SetVendorID SetVendorID;
        internal static SnxISP_SetProductID SetProductID;

        /// <summary>
        /// Polled by Functions.SONIXISP: 0 is no error.
        /// </summary>
        internal static SnxISP_GetLastErrorCode GetLastErrorCode;

        /// <summary>
        /// Polled by Functions.SONIXISP: the percentage flashed, 100 when done.
        /// </summary>
        internal static SnxISP_GetISPProcessPos GetISPProcessPos;
        internal static SnxISP_SetChipName SetChipName;
        internal static SnxISP_LoadSN8FileData LoadSN8FileData;

        /// <summary>
        /// The checksum of the file given to LoadSN8FileData; 0 means no usable file.
        /// </summary>
        internal static SnxISP_GetSN8CheckSum GetSN8CheckSum;
        internal static SnxISP_SetPassword SetPassword;
        internal static SnxISP_LoadBuffer LoadBuffer;
        internal static SnxISP_StartISP StartISP;
    }
}
