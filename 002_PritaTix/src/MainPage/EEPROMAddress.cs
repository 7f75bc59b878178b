namespace EEPROM
{
    /// <summary>
    /// The profile data shared by the settings window, its dialogs and the device helpers.
    /// ProfileData holds the current profile as the WirelessLevel10M window reads it (2433 bytes),
    /// ProfileDataTemp what the device holds, and Profile1Data … Profile5Data the per-profile
    /// caches (null until read). The macro arrays are never assigned, so they are allocated here,
    /// one 256-byte macro block each.
    /// </summary>
    internal static class EEPROMAddress
    {
        /// <summary>
        /// Every macro array takes this length, so each cache and its working array match in size.
        /// The copy branch in THERONGetMacro copies the cache's full length into the working array
        /// and relies on that. The fetch there writes up to element 45, so a value below 46 makes
        /// it throw IndexOutOfRangeException.
        /// </summary>
        private const int MacroLength = 256;

        internal static byte[] ProfileData;
        internal static byte[] ProfileDataTemp;
        internal static byte[] Profile1Data;
        internal static byte[] Profile2Data;
        internal static byte[] Profile3Data;
        internal static byte[] Profile4Data;
        internal static byte[] Profile5Data;

        /// <summary>
        /// A new array is all zero, which the check in THERONGetMacro (elements 2 and 6 both zero)
        /// treats as not yet read. That method fills only elements 5 to 45 from the device.
        /// </summary>
        internal static byte[] Profile1Macro1 = new byte[MacroLength];
        internal static byte[] Profile1Macro2 = new byte[MacroLength];
        internal static byte[] Profile1Macro3 = new byte[MacroLength];
        internal static byte[] Profile1Macro4 = new byte[MacroLength];
        internal static byte[] Profile1Macro5 = new byte[MacroLength];
        internal static byte[] Profile1Macro6 = new byte[MacroLength];
        internal static byte[] Profile1Macro7 = new byte[MacroLength];
        internal static byte[] Profile1Macro8 = new byte[MacroLength];
        internal static byte[] Profile1Macro9 = new byte[MacroLength];
        internal static byte[] Profile2Macro1 = new byte[MacroLength];
        internal static byte[] Profile2Macro2 = new byte[MacroLength];
        internal static byte[] Profile2Macro3 = new byte[MacroLength];
        internal static byte[] Profile2Macro4 = new byte[MacroLength];
        internal static byte[] Profile2Macro5 = new byte[MacroLength];
        internal static byte[] Profile2Macro6 = new byte[MacroLength];
        internal static byte[] Profile2Macro7 = new byte[MacroLength];
        internal static byte[] Profile2Macro8 = new byte[MacroLength];
        internal static byte[] Profile2Macro9 = new byte[MacroLength];
        internal static byte[] Profile3Macro1 = new byte[MacroLength];
        internal static byte[] Profile3Macro2 = new byte[MacroLength];
        internal static byte[] Profile3Macro3 = new byte[MacroLength];
        internal static byte[] Profile3Macro4 = new byte[MacroLength];
        internal static byte[] Profile3Macro5 = new byte[MacroLength];
        internal static byte[] Profile3Macro6 = new byte[MacroLength];
        internal static byte[] Profile3Macro7 = new byte[MacroLength];
        internal static byte[] Profile3Macro8 = new byte[MacroLength];
        internal static byte[] Profile3Macro9 = new byte[MacroLength];
        internal static byte[] Profile4Macro1 = new byte[MacroLength];
        internal static byte[] Profile4Macro2 = new byte[MacroLength];
        internal static byte[] Profile4Macro3 = new byte[MacroLength];
        internal static byte[] Profile4Macro4 = new byte[MacroLength];
        internal static byte[] Profile4Macro5 = new byte[MacroLength];
        internal static byte[] Profile4Macro6 = new byte[MacroLength];
        internal static byte[] Profile4Macro7 = new byte[MacroLength];
        internal static byte[] Profile4Macro8 = new byte[MacroLength];
        internal static byte[] Profile4Macro9 = new byte[MacroLength];
        internal static byte[] Profile5Macro1 = new byte[MacroLength];
        internal static byte[] Profile5Macro2 = new byte[MacroLength];
        internal static byte[] Profile5Macro3 = new byte[MacroLength];
        internal static byte[] Profile5Macro4 = new byte[MacroLength];
        internal static byte[] Profile5Macro5 = new byte[MacroLength];
        internal static byte[] Profile5Macro6 = new byte[MacroLength];
        internal static byte[] Profile5Macro7 = new byte[MacroLength];
        internal static byte[] Profile5Macro8 = new byte[MacroLength];
        internal static byte[] Profile5Macro9 = new byte[MacroLength];

        /// <summary>
        /// One working array per button, shared by all five profiles. THERONGetMacro overwrites it
        /// with whichever profile it read last for that button.
        /// </summary>
        internal static byte[] ProfileMacro1 = new byte[MacroLength];
        internal static byte[] ProfileMacro2 = new byte[MacroLength];
        internal static byte[] ProfileMacro3 = new byte[MacroLength];
        internal static byte[] ProfileMacro4 = new byte[MacroLength];
        internal static byte[] ProfileMacro5 = new byte[MacroLength];
        internal static byte[] ProfileMacro6 = new byte[MacroLength];
        internal static byte[] ProfileMacro7 = new byte[MacroLength];
        internal static byte[] ProfileMacro8 = new byte[MacroLength];
        internal static byte[] ProfileMacro9 = new byte[MacroLength];
    }
}
