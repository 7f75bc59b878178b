/*
 * Reads one macro slot for a profile and button and returns its name text and its first byte as a
 * number. The slot's bytes come either from a cached byte array reached through
 * EEPROM.EEPROMAddress or, when that cache's bytes at index 2 and index 6 are both zero, from the
 * device one byte at a time. For each byte, SetFeature is called and then GetFeature. The profile
 * (0..4) and button (0..8) pick one of 45 ProfileXMacroY cache arrays and a device address. The
 * chosen cache is then copied into one of nine ProfileMacroN arrays, and every profile writes to
 * these same nine arrays. The name is decoded from cache indices 6..39 as UTF-16 and cut to the
 * length held at index 5; the number is index 0 as decimal text.
 */
namespace MainPage
{
    using System;
    using System.Text;

    internal partial class Functions
    {
        /// <summary>
        /// Takes a profile index in 0..4 and a button index in 0..8 and returns a two-element
        /// array. Element 0 is the decoded name and element 1 is index 0 of the slot's cache array
        /// written in decimal. Any other pair of values matches no case, so two empty strings come
        /// back and neither the device nor any array is touched. The chosen cache array and its
        /// ProfileMacroN are changed as a side effect, so callers that read those arrays afterwards
        /// see the new bytes.
        /// </summary>
        internal static string[] V2GetMacro(int NowProfile, int ButtonNum)
        {
            // 34 bytes hold 17 UTF-16 code units. Every path fills this buffer from indices 6
            // through 39 of the chosen cache array. A new buffer is made on each call, so no
            // earlier call's bytes can reach this decode.
            byte[] buffer = new byte[0x22];
            // Both elements start as empty strings, so an unmatched profile or button, or a name
            // decode that throws, still returns non-null strings. For example NowProfile 5 matches
            // no case, and the caller receives two empty strings.
            string[] result = new string[] { "", "" };
            // NowProfile picks the Profile1..Profile5 family of cache arrays and an address base
            // for device reads. The bases for values 0 to 4 are 0xd00, 0x1800, 0x2300, 0x2e00 and
            // 0x3900. They are 0xb00 (2816) apart, so profile 2's base is 0xd00 + 2 × 0xb00 =
            // 0x2300.
            switch (NowProfile)
            {
                // Profile index 0 works on the Profile1MacroN arrays, with device addresses from
                // 0xd00 up to 0xea8.
                case 0:
                    // ButtonNum picks MacroN with N = ButtonNum + 1 and adds ButtonNum × 0x30 to
                    // the profile base; for button 4 that is 0xd00 + 4 × 0x30 = 0xdc0. Each slot
                    // reads 41 addresses and slots are 48 apart, so no two slots' address windows
                    // overlap and a gap of 7 addresses lies between them.
                    switch (ButtonNum)
                    {
                        // Button 0 of profile 0 reads addresses 0xd00 through 0xd28 and copies the
                        // result into ProfileMacro1. Button 0 of every profile writes to that same
                        // array.
                        case 0:
                        {
                            // The device is read only when index 2 and index 6 of the cache are
                            // both zero. Any non-zero value in either one, such as index 2 = 1
                            // with index 6 = 0, takes the copy-only path further down. The loop
                            // below never writes index 2, so if it is zero it stays zero. In that
                            // case the next call reads from the device again unless the newly read
                            // index 6 is non-zero.
                            if ((EEPROM.EEPROMAddress.Profile1Macro1[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro1[6] == 0))
                            {
                                // 0x29 means 41 passes, with i from 0 to 40, filling cache indices
                                // 5 through 45; indices 0 to 4 keep their earlier values. Each
                                // pass makes one SetFeature call and one GetFeature call, so a
                                // full read takes 82 calls.
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The request has five bytes: 0, 0xdf, the low byte of the
                                    // address, 0, and the high byte of the address. For i = 7 the
                                    // address is 0xd00 + 7 = 0xd07, which is 3335 in decimal.
                                    // Index 2 gets 3335 % 256 = 7 and index 4 gets 3335 / 256 = 13
                                    // (0x0d). Both values stay below 256, so the byte casts lose
                                    // nothing.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xd00 + i) % 0x100), 0, (byte) ((0xd00 + i) / 0x100) }, Define.MouseDevice, 9);
                                    // The reply is fetched straight after each request, and only
                                    // its index 2 is used, as the byte for the address just sent.
                                    // A null reply, or one shorter than three bytes, makes the
                                    // next line throw. That line is outside any catch, so the
                                    // exception reaches the caller and the cache is left only
                                    // partly filled.
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    // The reply byte goes to index i + 5, so i = 0 lands at index
                                    // 5 and i = 40 at index 45. The cache array therefore needs at
                                    // least 46 elements.
                                    EEPROM.EEPROMAddress.Profile1Macro1[i + 5] = featureRes[2];
                                    // The current copy gets the same byte in the same pass, so the
                                    // two arrays agree on 5..45. Indices 0..4 of ProfileMacro1
                                    // are copied from the cache after this loop.
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = featureRes[2];
                                }
                                // ProfileMacro1 now matches Profile1Macro1 on indices 0 through
                                // 45. On this path, any ProfileMacro1 elements past index 45 keep
                                // their earlier values.
                                for (int m = 0; m < 5; m++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile1Macro1[m];
                                }
                                // Cache index 6 + j goes to buffer index j, so buffer[0] is
                                // cache[6] and buffer[33] is cache[39]. Cache index 5 is not part
                                // of the text; it sets the text's length below.
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro1[6 + j];
                                }
                                // The try covers only the decode. If Remove throws, result[0]
                                // keeps the empty string set at the start, and result[1] is still
                                // filled after the try.
                                try
                                {
                                    // Encoding.Unicode reads the 34 bytes as little-endian UTF-16,
                                    // giving 17 characters, and Remove(n) keeps the first n of
                                    // them. n is cache[5] / 2 with integer division: cache[5] = 10
                                    // keeps 5 characters (buffer bytes 0..9), cache[5] = 11 also
                                    // keeps 5, and cache[5] = 0 gives an empty name. A cache[5] of
                                    // 36 or more asks for more than 17 characters, so Remove
                                    // throws ArgumentOutOfRangeException. That exception is a
                                    // SystemException, which the catch absorbs.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro1[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                // Index 0 of the cache is returned as decimal text, so a stored 3
                                // comes back as "3" and a stored 0 as "0". This index is read from
                                // the cache, and the device loop above never writes it.
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro1[0].ToString();
                                // Leaves the ButtonNum switch, so the read path skips the
                                // copy-only path that follows.
                                break;
                            }
                            // Copies the whole cache, indices 0 through 4 included, as the
                            // read path does. ProfileMacro1 must be at least as long as Profile1Macro1,
                            // or this loop throws outside any catch.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro1.Length; k++)
                            {
                                // Copies element by element. Only the shared ProfileMacro1 array
                                // changes; the Profile1Macro1 cache is left as it was.
                                EEPROM.EEPROMAddress.ProfileMacro1[k] = EEPROM.EEPROMAddress.Profile1Macro1[k];
                            }
                            // Uses the same byte window as the read path: cache indices 6 through
                            // 39 go into the 34-byte buffer.
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro1[6 + n];
                            }
                            try
                            {
                                // When this path was taken because index 6 is non-zero, buffer[0]
                                // holds that non-zero byte. The length still comes only from
                                // cache[5]; for example cache[5] = 20 keeps 10 characters.
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro1[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            // Converts cache index 0 to decimal text as the read path does; for
                            // example a stored 255 returns "255".
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro1[0].ToString();
                            break;
                        }
                        // Button 1 of profile 0 reads addresses 0xd30 through 0xd58 and copies the
                        // result into ProfileMacro2.
                        case 1:
                        {
                            if ((EEPROM.EEPROMAddress.Profile1Macro2[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro2[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 40 the address is 0xd30 + 0x28 = 0xd58, giving low
                                    // byte 0x58 and high byte 0x0d. The high byte is 0x0d on all
                                    // 41 passes for this slot.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xd30 + i) % 0x100), 0, (byte) ((0xd30 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro2[i + 5] = featureRes[2];
                                    // On this path only indices 5 to 45 of ProfileMacro2 are
                                    // written, and indices 0 to 4 keep the values they held before
                                    // the call. The copy-only path below overwrites those five
                                    // indices from the cache.
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro2[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro2[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro2[0].ToString();
                                break;
                            }
                            // When either index 2 or index 6 of Profile1Macro2 is non-zero, no
                            // device calls are made and the whole cache is copied. ProfileMacro2
                            // therefore needs at least as many elements as Profile1Macro2.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro2.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro2[k] = EEPROM.EEPROMAddress.Profile1Macro2[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro2[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro2[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro2[0].ToString();
                            break;
                        }
                        // Button 2 of profile 0 reads addresses 0xd60 to 0xd88 and copies the
                        // result into ProfileMacro3.
                        case 2:
                        {
                            if ((EEPROM.EEPROMAddress.Profile1Macro3[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro3[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 25 (0x19) the address is 0xd60 + 0x19 = 0xd79, so
                                    // the request carries 0x79 at index 2 and 0x0d at index 4.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xd60 + i) % 0x100), 0, (byte) ((0xd60 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro3[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro3[6 + j];
                                }
                                try
                                {
                                    // With cache[5] = 7 the cut falls at 7 / 2 = 3 characters,
                                    // that is 6 bytes, so the seventh byte is not kept.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro3[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro3[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro3.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro3[k] = EEPROM.EEPROMAddress.Profile1Macro3[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro3[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro3[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro3[0].ToString();
                            break;
                        }
                        // Button 3 of profile 0 reads addresses 0xd90 to 0xdb8 and copies the
                        // result into ProfileMacro4.
                        case 3:
                        {
                            if ((EEPROM.EEPROMAddress.Profile1Macro4[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro4[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // Pass i = 0 sends 0x90 and 0x0d. Pass i = 40 sends 0xb8 and
                                    // 0x0d, since 0xd90 + 40 = 0xdb8.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xd90 + i) % 0x100), 0, (byte) ((0xd90 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro4[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro4[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro4[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                // result[1] is set whether or not the name decode above worked, so
                                // a caller can get an empty name together with a non-empty number.
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro4[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro4.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro4[k] = EEPROM.EEPROMAddress.Profile1Macro4[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro4[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro4[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro4[0].ToString();
                            break;
                        }
                        // Button 4 of profile 0 reads addresses 0xdc0 to 0xde8 and copies the
                        // result into ProfileMacro5.
                        case 4:
                        {
                            if ((EEPROM.EEPROMAddress.Profile1Macro5[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro5[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // 0xdc0 + i stays below 0xe00 for every i up to 40 (the
                                    // largest address is 0xde8), so the high byte is 0x0d on every
                                    // pass.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xdc0 + i) % 0x100), 0, (byte) ((0xdc0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro5[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro5[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro5[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro5[0].ToString();
                                break;
                            }
                            // The copy-only path also fills indices 0 to 4 of ProfileMacro5, which
                            // the device path above does not write.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro5.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro5[k] = EEPROM.EEPROMAddress.Profile1Macro5[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro5[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro5[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro5[0].ToString();
                            break;
                        }
                        // Button 5 of profile 0 reads addresses 0xdf0 to 0xe18 and copies the
                        // result into ProfileMacro6.
                        case 5:
                        {
                            if ((EEPROM.EEPROMAddress.Profile1Macro6[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro6[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // This window crosses a multiple of 256. For i = 15 the
                                    // address is 0xdff, sent as low 0xff and high 0x0d. For i = 16
                                    // it is 0xe00, sent as low 0x00 and high 0x0e. The % and /
                                    // split carries into the high byte, so both bytes change on
                                    // the same pass.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xdf0 + i) % 0x100), 0, (byte) ((0xdf0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro6[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro6[6 + j];
                                }
                                try
                                {
                                    // A length byte of 200 gives 200 / 2 = 100, far more than the
                                    // 17 decoded characters. Remove throws, the catch absorbs the
                                    // exception, and result[0] stays empty.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro6[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro6[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro6.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro6[k] = EEPROM.EEPROMAddress.Profile1Macro6[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro6[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro6[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro6[0].ToString();
                            break;
                        }
                        // Button 6 of profile 0 reads addresses 0xe20 to 0xe48 and copies the
                        // result into ProfileMacro7.
                        case 6:
                        {
                            // Both bytes tested here come from Profile1Macro7 alone; the contents
                            // of ProfileMacro7 play no part in choosing the path.
                            if ((EEPROM.EEPROMAddress.Profile1Macro7[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro7[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // Every pass here has high byte 0x0e; for example i = 12 gives
                                    // 0xe2c, with low byte 0x2c.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xe20 + i) % 0x100), 0, (byte) ((0xe20 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro7[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro7[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro7[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro7[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro7.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro7[k] = EEPROM.EEPROMAddress.Profile1Macro7[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro7[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro7[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro7[0].ToString();
                            break;
                        }
                        // Button 7 of profile 0 reads addresses 0xe50 to 0xe78 and copies the
                        // result into ProfileMacro8.
                        case 7:
                        {
                            if ((EEPROM.EEPROMAddress.Profile1Macro8[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro8[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 30 (0x1e) the address is 0xe50 + 0x1e = 0xe6e: low
                                    // byte 0x6e, high byte 0x0e.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xe50 + i) % 0x100), 0, (byte) ((0xe50 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro8[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro8[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro8[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro8[0].ToString();
                                break;
                            }
                            // The cache is the source for both this copy and the decode below. The
                            // name therefore comes from the same bytes that ProfileMacro8 now
                            // holds at index 5 and indices 6 to 39.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro8.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro8[k] = EEPROM.EEPROMAddress.Profile1Macro8[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro8[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro8[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro8[0].ToString();
                            break;
                        }
                        // Button 8 of profile 0, the last slot, reads addresses 0xe80 to 0xea8 and
                        // copies the result into ProfileMacro9.
                        case 8:
                        {
                            if ((EEPROM.EEPROMAddress.Profile1Macro9[2] == 0) && (EEPROM.EEPROMAddress.Profile1Macro9[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The last pass, i = 40, sends 0xa8 and 0x0e for address
                                    // 0xea8, the highest address this profile uses.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0xe80 + i) % 0x100), 0, (byte) ((0xe80 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro9[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile1Macro9[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro9[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                // ToString on a byte gives digits only, from "0" to "255".
                                result[1] = EEPROM.EEPROMAddress.Profile1Macro9[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile1Macro9.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro9[k] = EEPROM.EEPROMAddress.Profile1Macro9[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile1Macro9[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile1Macro9[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile1Macro9[0].ToString();
                            break;
                        }
                    }
                    // Ends profile 0. A ButtonNum outside 0 to 8 matches no inner case and arrives
                    // here with both result strings still empty and no array touched.
                    break;

                // Profile index 1 uses the Profile2MacroN arrays, with addresses starting at
                // 0x1800, which is 0xd00 + 0xb00.
                case 1:
                    // Uses the same button rule as profile 0: the base 0x1800 plus ButtonNum ×
                    // 0x30.
                    switch (ButtonNum)
                    {
                        // Button 0 of profile 1 reads addresses 0x1800 to 0x1828 and copies the
                        // result into ProfileMacro1. Profile 0's button 0 fills the same array, so
                        // its contents come from whichever profile was handled last.
                        case 0:
                        {
                            // Only Profile2Macro1 is tested. A filled Profile1Macro1 from profile
                            // 0 has no effect on whether this slot is read from the device.
                            if ((EEPROM.EEPROMAddress.Profile2Macro1[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro1[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The high byte is 0x18 (24) on every pass; for example i = 9
                                    // gives 0x1809, with low byte 0x09.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x1800 + i) % 0x100), 0, (byte) ((0x1800 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    // Cache indices 5 to 45 come from the device, while indices 0
                                    // to 4 of Profile2Macro1 are not re-read here.
                                    EEPROM.EEPROMAddress.Profile2Macro1[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = featureRes[2];
                                }
                                // Copies indices 0 to 4 from Profile2Macro1 into ProfileMacro1
                                // after the loop, replacing any values another profile's button 0
                                // left there.
                                for (int m = 0; m < 5; m++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile2Macro1[m];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro1[6 + j];
                                }
                                try
                                {
                                    // The same name rule applies: cache[5] = 16 keeps 8
                                    // characters, which are buffer bytes 0 to 15, that is cache
                                    // bytes 6 to 21.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro1[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                // result[1] reports Profile2Macro1[0]. This method only reads that
                                // index and never writes it.
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro1[0].ToString();
                                break;
                            }
                            // Copies all of Profile2Macro1 into ProfileMacro1, indices 0..4
                            // included, as the read path does.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro1.Length; k++)
                            {
                                // After this copy, ProfileMacro1 holds the same values as
                                // Profile2Macro1 over the whole length of Profile2Macro1.
                                EEPROM.EEPROMAddress.ProfileMacro1[k] = EEPROM.EEPROMAddress.Profile2Macro1[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro1[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro1[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro1[0].ToString();
                            break;
                        }
                        // Button 1 of profile 1 reads addresses 0x1830 to 0x1858 and copies the
                        // result into ProfileMacro2.
                        case 1:
                        {
                            if ((EEPROM.EEPROMAddress.Profile2Macro2[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro2[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 20 (0x14) the address is 0x1844: low byte 0x44, high
                                    // byte 0x18.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x1830 + i) % 0x100), 0, (byte) ((0x1830 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro2[i + 5] = featureRes[2];
                                    // As on profile 0, only indices 5 to 45 of ProfileMacro2 are
                                    // written here. After a read, its first five bytes may
                                    // therefore still hold values from an earlier call for another
                                    // profile.
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro2[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro2[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro2[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro2.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro2[k] = EEPROM.EEPROMAddress.Profile2Macro2[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro2[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro2[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro2[0].ToString();
                            break;
                        }
                        // Button 2 of profile 1 reads addresses 0x1860 to 0x1888 and copies the
                        // result into ProfileMacro3.
                        case 2:
                        {
                            if ((EEPROM.EEPROMAddress.Profile2Macro3[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro3[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // Over the 41 passes the low byte runs from 0x60 up to 0x88,
                                    // while the high byte stays 0x18.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x1860 + i) % 0x100), 0, (byte) ((0x1860 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro3[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro3[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro3[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro3[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro3.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro3[k] = EEPROM.EEPROMAddress.Profile2Macro3[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro3[6 + n];
                            }
                            try
                            {
                                // The copy-only path uses the same 17-character decode; for
                                // example cache[5] = 2 keeps one character.
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro3[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro3[0].ToString();
                            break;
                        }
                        // Button 3 of profile 1 reads addresses 0x1890 to 0x18b8 and copies the
                        // result into ProfileMacro4.
                        case 3:
                        {
                            // Index 6 is also the first byte of the name text. A slot whose text
                            // starts with a zero byte, and whose index 2 is zero, is therefore
                            // read from the device on every call.
                            if ((EEPROM.EEPROMAddress.Profile2Macro4[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro4[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 20 the address is 0x1890 + 0x14 = 0x18a4: low byte
                                    // 0xa4, high byte 0x18.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x1890 + i) % 0x100), 0, (byte) ((0x1890 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro4[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro4[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro4[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro4[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro4.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro4[k] = EEPROM.EEPROMAddress.Profile2Macro4[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro4[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro4[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro4[0].ToString();
                            break;
                        }
                        // Button 4 of profile 1 reads addresses 0x18c0 to 0x18e8 and copies the
                        // result into ProfileMacro5.
                        case 4:
                        {
                            if ((EEPROM.EEPROMAddress.Profile2Macro5[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro5[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The largest address is 0x18c0 + 40 = 0x18e8, still below
                                    // 0x1900, so nothing carries into the high byte.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x18c0 + i) % 0x100), 0, (byte) ((0x18c0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro5[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro5[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro5[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro5[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro5.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro5[k] = EEPROM.EEPROMAddress.Profile2Macro5[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro5[6 + n];
                            }
                            try
                            {
                                // If Remove throws here, result[0] keeps the empty string set at
                                // the top of the method rather than any part of the decoded text.
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro5[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro5[0].ToString();
                            break;
                        }
                        // Button 5 of profile 1 reads addresses 0x18f0 to 0x1918 and copies the
                        // result into ProfileMacro6.
                        case 5:
                        {
                            if ((EEPROM.EEPROMAddress.Profile2Macro6[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro6[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // This window carries into the high byte. i = 15 sends low
                                    // 0xff and high 0x18 for 0x18ff, then i = 16 sends low 0x00
                                    // and high 0x19 for 0x1900.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x18f0 + i) % 0x100), 0, (byte) ((0x18f0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro6[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro6[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro6[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                // result[1] is read after the device loop, but the loop starts at
                                // index 5. Index 0 therefore comes from whatever the cache already
                                // held.
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro6[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro6.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro6[k] = EEPROM.EEPROMAddress.Profile2Macro6[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro6[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro6[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro6[0].ToString();
                            break;
                        }
                        // Button 6 of profile 1 reads addresses 0x1920 to 0x1948 and copies the
                        // result into ProfileMacro7; the high byte is 0x19 on every pass.
                        case 6:
                        {
                            if ((EEPROM.EEPROMAddress.Profile2Macro7[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro7[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 33 (0x21) the address is 0x1941: low byte 0x41, high
                                    // byte 0x19.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x1920 + i) % 0x100), 0, (byte) ((0x1920 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro7[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro7[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro7[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro7[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro7.Length; k++)
                            {
                                // Copies all of Profile2Macro7 into ProfileMacro7, including index
                                // 0, the value returned in result[1].
                                EEPROM.EEPROMAddress.ProfileMacro7[k] = EEPROM.EEPROMAddress.Profile2Macro7[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro7[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro7[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro7[0].ToString();
                            break;
                        }
                        // Button 7 of profile 1 reads addresses 0x1950 to 0x1978 and copies the
                        // result into ProfileMacro8.
                        case 7:
                        {
                            if ((EEPROM.EEPROMAddress.Profile2Macro8[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro8[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 5 the address is 0x1955, which is 6485 in decimal,
                                    // so 6485 % 256 = 85 (0x55) and 6485 / 256 = 25 (0x19).
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x1950 + i) % 0x100), 0, (byte) ((0x1950 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro8[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro8[6 + j];
                                }
                                try
                                {
                                    // cache[5] = 1 gives 1 / 2 = 0, so a length byte of 1 yields
                                    // an empty name, just as 0 does.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro8[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro8[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro8.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro8[k] = EEPROM.EEPROMAddress.Profile2Macro8[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro8[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro8[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro8[0].ToString();
                            break;
                        }
                        // Button 8 of profile 1 reads addresses 0x1980 to 0x19a8 and copies the
                        // result into ProfileMacro9.
                        case 8:
                        {
                            if ((EEPROM.EEPROMAddress.Profile2Macro9[2] == 0) && (EEPROM.EEPROMAddress.Profile2Macro9[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The last pass, i = 40, sends low 0xa8 and high 0x19 for
                                    // address 0x19a8, the top of profile 1's range.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x1980 + i) % 0x100), 0, (byte) ((0x1980 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro9[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile2Macro9[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro9[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile2Macro9[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile2Macro9.Length; k++)
                            {
                                // The copy-only path for this slot makes no device calls; it
                                // copies all of Profile2Macro9 into ProfileMacro9.
                                EEPROM.EEPROMAddress.ProfileMacro9[k] = EEPROM.EEPROMAddress.Profile2Macro9[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile2Macro9[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile2Macro9[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile2Macro9[0].ToString();
                            break;
                        }
                    }
                    // Ends profile 1. Here too, an unmatched ButtonNum leaves both result strings
                    // empty.
                    break;

                // Profile index 2 uses the Profile3MacroN arrays, with base 0x2300 (0x1800 +
                // 0xb00).
                case 2:
                    // Button addresses again step by 0x30: 0x2300, 0x2330, 0x2360 and so on, up to
                    // 0x2480 for button 8.
                    switch (ButtonNum)
                    {
                        // Button 0 of profile 2 reads addresses 0x2300 to 0x2328 and copies the
                        // result into the shared ProfileMacro1.
                        case 0:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro1[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro1[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 40 the address is 0x2328: low byte 0x28, high byte
                                    // 0x23.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2300 + i) % 0x100), 0, (byte) ((0x2300 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro1[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = featureRes[2];
                                }
                                // Copies indices 0 to 4 of Profile3Macro1; indices 5 to 45 were
                                // already written inside the loop.
                                for (int m = 0; m < 5; m++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile3Macro1[m];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro1[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro1[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro1[0].ToString();
                                break;
                            }
                            // Indices 0..4 of ProfileMacro1 are brought in line with the cache
                            // here too, as on the read path.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro1.Length; k++)
                            {
                                // Covers every index of Profile3Macro1. If the cache has more than
                                // 46 elements, ProfileMacro1's elements past index 45 are
                                // overwritten here too.
                                EEPROM.EEPROMAddress.ProfileMacro1[k] = EEPROM.EEPROMAddress.Profile3Macro1[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro1[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro1[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            // On the copy path, result[1] equals the ProfileMacro1[0] value just
                            // copied.
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro1[0].ToString();
                            break;
                        }
                        // Button 1 of profile 2 reads addresses 0x2330 to 0x2358 and copies the
                        // result into ProfileMacro2.
                        case 1:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro2[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro2[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 10 (0x0a) the address is 0x233a: low byte 0x3a, high
                                    // byte 0x23.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2330 + i) % 0x100), 0, (byte) ((0x2330 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro2[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro2[6 + j];
                                }
                                try
                                {
                                    // A length byte of 17 gives 8 characters, keeping buffer bytes
                                    // 0 to 15 and dropping the rest.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro2[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro2[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro2.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro2[k] = EEPROM.EEPROMAddress.Profile3Macro2[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro2[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro2[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro2[0].ToString();
                            break;
                        }
                        // Button 2 of profile 2 reads addresses 0x2360 to 0x2388 and copies the
                        // result into ProfileMacro3.
                        case 2:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro3[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro3[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 32 (0x20) the address is 0x2380: low byte 0x80, high
                                    // byte 0x23. The cast to byte keeps 0x80 as 128.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2360 + i) % 0x100), 0, (byte) ((0x2360 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro3[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro3[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro3[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro3[0].ToString();
                                break;
                            }
                            // A non-zero byte at index 2 or index 6 of Profile3Macro3 sends
                            // control here.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro3.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro3[k] = EEPROM.EEPROMAddress.Profile3Macro3[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro3[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro3[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro3[0].ToString();
                            break;
                        }
                        // Button 3 of profile 2 reads addresses 0x2390 to 0x23b8 and copies the
                        // result into ProfileMacro4.
                        case 3:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro4[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro4[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // i = 0 sends 0x90 and 0x23. Both bytes are worked out again
                                    // from 0x2390 + i on every pass.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2390 + i) % 0x100), 0, (byte) ((0x2390 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro4[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro4[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro4[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                // result[1] comes from the cache array Profile3Macro4, not from
                                // the shared ProfileMacro4.
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro4[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro4.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro4[k] = EEPROM.EEPROMAddress.Profile3Macro4[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro4[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro4[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro4[0].ToString();
                            break;
                        }
                        // Button 4 of profile 2 reads addresses 0x23c0 to 0x23e8 and copies the
                        // result into ProfileMacro5.
                        case 4:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro5[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro5[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The highest address, 0x23e8, still has high byte 0x23; at i
                                    // = 40 the low byte sent is 0xe8 (232).
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x23c0 + i) % 0x100), 0, (byte) ((0x23c0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro5[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro5[6 + j];
                                }
                                try
                                {
                                    // For example, cache[5] = 24 keeps 12 of the 17 characters,
                                    // which are buffer bytes 0 to 23 (cache bytes 6 to 29).
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro5[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro5[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro5.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro5[k] = EEPROM.EEPROMAddress.Profile3Macro5[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro5[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro5[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro5[0].ToString();
                            break;
                        }
                        // Button 5 of profile 2 reads addresses 0x23f0 to 0x2418 and copies the
                        // result into ProfileMacro6.
                        case 5:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro6[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro6[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The carry comes at i = 16. 0x23ff is sent as (0xff, 0x23),
                                    // then 0x2400 as (0x00, 0x24), and the passes after it, up to
                                    // 0x2418, keep high byte 0x24.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x23f0 + i) % 0x100), 0, (byte) ((0x23f0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro6[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro6[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro6[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                // This line comes after the try, so a failed name decode never
                                // stops the number from being set.
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro6[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro6.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro6[k] = EEPROM.EEPROMAddress.Profile3Macro6[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro6[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro6[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro6[0].ToString();
                            break;
                        }
                        // Button 6 of profile 2 reads addresses 0x2420 to 0x2448 and copies the
                        // result into ProfileMacro7.
                        case 6:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro7[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro7[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 18 (0x12) the address is 0x2432: low byte 0x32, high
                                    // byte 0x24.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2420 + i) % 0x100), 0, (byte) ((0x2420 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro7[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro7[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro7[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro7[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro7.Length; k++)
                            {
                                // Copies all of Profile3Macro7, replacing whatever another
                                // profile's button 6 left in ProfileMacro7.
                                EEPROM.EEPROMAddress.ProfileMacro7[k] = EEPROM.EEPROMAddress.Profile3Macro7[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro7[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro7[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro7[0].ToString();
                            break;
                        }
                        // Button 7 of profile 2 reads addresses 0x2450 to 0x2478 and copies the
                        // result into ProfileMacro8.
                        case 7:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro8[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro8[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 33 (0x21) the address is 0x2471: low byte 0x71, high
                                    // byte 0x24.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2450 + i) % 0x100), 0, (byte) ((0x2450 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro8[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro8[6 + j];
                                }
                                try
                                {
                                    // cache[5] = 30 gives 15 characters, which are buffer bytes 0
                                    // to 29 (cache bytes 6 to 35).
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro8[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro8[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro8.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro8[k] = EEPROM.EEPROMAddress.Profile3Macro8[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro8[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro8[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro8[0].ToString();
                            break;
                        }
                        // Button 8 of profile 2 reads addresses 0x2480 to 0x24a8 and copies the
                        // result into ProfileMacro9.
                        case 8:
                        {
                            if ((EEPROM.EEPROMAddress.Profile3Macro9[2] == 0) && (EEPROM.EEPROMAddress.Profile3Macro9[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The last pass sends 0xa8 and 0x24 for address 0x24a8, the
                                    // top of profile 2's range.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2480 + i) % 0x100), 0, (byte) ((0x2480 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro9[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile3Macro9[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro9[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                // Index 0 of Profile3Macro9 becomes result[1] whether or not this
                                // call read from the device.
                                result[1] = EEPROM.EEPROMAddress.Profile3Macro9[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile3Macro9.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro9[k] = EEPROM.EEPROMAddress.Profile3Macro9[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile3Macro9[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile3Macro9[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile3Macro9[0].ToString();
                            break;
                        }
                    }
                    // Ends profile 2. Control goes straight to the return, and no other profile's
                    // arrays are touched in the same call.
                    break;

                // Profile index 3 uses the Profile4MacroN arrays, with base 0x2e00 (0x2300 +
                // 0xb00).
                case 3:
                    // This profile's button slots start at 0x2e00, 0x2e30, and so on up to 0x2f80.
                    switch (ButtonNum)
                    {
                        // Button 0 of profile 3 reads addresses 0x2e00 to 0x2e28 and copies the
                        // result into the shared ProfileMacro1.
                        case 0:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro1[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro1[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 14 (0x0e) the address is 0x2e0e: low byte 0x0e, high
                                    // byte 0x2e.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2e00 + i) % 0x100), 0, (byte) ((0x2e00 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro1[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = featureRes[2];
                                }
                                for (int m = 0; m < 5; m++)
                                {
                                    // After this loop, the shared ProfileMacro1 holds the same
                                    // values as Profile4Macro1 on indices 0 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile4Macro1[m];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    // Fills the buffer from Profile4Macro1, so the name reflects
                                    // the bytes just read for this profile, not another profile's
                                    // button 0.
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro1[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro1[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro1[0].ToString();
                                break;
                            }
                            // Copies indices 0..4 as well, as the read path above does.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro1.Length; k++)
                            {
                                // On the copy-only path, ProfileMacro1 takes every element of
                                // Profile4Macro1, and no SetFeature or GetFeature call is made.
                                EEPROM.EEPROMAddress.ProfileMacro1[k] = EEPROM.EEPROMAddress.Profile4Macro1[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro1[6 + n];
                            }
                            try
                            {
                                // A length byte of 36 asks for 18 characters, one more than are
                                // decoded, so Remove throws and result[0] stays empty.
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro1[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro1[0].ToString();
                            break;
                        }
                        // Button 1 of profile 3 reads addresses 0x2e30 to 0x2e58 and copies the
                        // result into ProfileMacro2.
                        case 1:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro2[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro2[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 27 (0x1b) the address is 0x2e4b: low byte 0x4b, high
                                    // byte 0x2e.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2e30 + i) % 0x100), 0, (byte) ((0x2e30 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro2[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro2[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro2[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro2[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro2.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro2[k] = EEPROM.EEPROMAddress.Profile4Macro2[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro2[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro2[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro2[0].ToString();
                            break;
                        }
                        // Button 2 of profile 3 reads addresses 0x2e60 to 0x2e88 and copies the
                        // result into ProfileMacro3.
                        case 2:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro3[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro3[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // i = 31 gives 0x2e7f (low byte 0x7f) and i = 32 gives 0x2e80
                                    // (low byte 0x80); the high byte stays 0x2e.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2e60 + i) % 0x100), 0, (byte) ((0x2e60 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro3[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro3[6 + j];
                                }
                                try
                                {
                                    // cache[5] = 4 keeps 2 characters, which are the first four
                                    // buffer bytes.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro3[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro3[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro3.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro3[k] = EEPROM.EEPROMAddress.Profile4Macro3[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro3[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro3[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro3[0].ToString();
                            break;
                        }
                        // Button 3 of profile 3 reads addresses 0x2e90 to 0x2eb8 and copies the
                        // result into ProfileMacro4.
                        case 3:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro4[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro4[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 6 the address is 0x2e96: low byte 0x96, high byte
                                    // 0x2e.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2e90 + i) % 0x100), 0, (byte) ((0x2e90 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro4[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro4[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro4[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro4[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro4.Length; k++)
                            {
                                // The copy-only path makes no device calls; ProfileMacro4 receives
                                // all of Profile4Macro4.
                                EEPROM.EEPROMAddress.ProfileMacro4[k] = EEPROM.EEPROMAddress.Profile4Macro4[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro4[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro4[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro4[0].ToString();
                            break;
                        }
                        // Button 4 of profile 3 reads addresses 0x2ec0 to 0x2ee8 and copies the
                        // result into ProfileMacro5.
                        case 4:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro5[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro5[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 40 the address is 0x2ee8, which is 12008 in decimal:
                                    // 12008 % 256 = 232 (0xe8) and 12008 / 256 = 46 (0x2e).
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2ec0 + i) % 0x100), 0, (byte) ((0x2ec0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro5[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro5[6 + j];
                                }
                                try
                                {
                                    // cache[5] = 12 keeps 6 characters, taken from cache bytes 6
                                    // to 17.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro5[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro5[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro5.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro5[k] = EEPROM.EEPROMAddress.Profile4Macro5[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro5[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro5[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro5[0].ToString();
                            break;
                        }
                        // Button 5 of profile 3 reads addresses 0x2ef0 to 0x2f18 and copies the
                        // result into ProfileMacro6.
                        case 5:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro6[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro6[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The carry comes at i = 16: 0x2eff is sent with high byte
                                    // 0x2e, then 0x2f00 with high byte 0x2f and low byte 0x00.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2ef0 + i) % 0x100), 0, (byte) ((0x2ef0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro6[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro6[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro6[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro6[0].ToString();
                                // The read path stops here, so the copy-only block below never
                                // runs after a device read.
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro6.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro6[k] = EEPROM.EEPROMAddress.Profile4Macro6[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro6[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro6[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro6[0].ToString();
                            break;
                        }
                        // Button 6 of profile 3 reads addresses 0x2f20 to 0x2f48 and copies the
                        // result into ProfileMacro7.
                        case 6:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro7[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro7[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 21 (0x15) the address is 0x2f35: low byte 0x35, high
                                    // byte 0x2f.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2f20 + i) % 0x100), 0, (byte) ((0x2f20 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro7[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro7[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro7[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro7[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro7.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro7[k] = EEPROM.EEPROMAddress.Profile4Macro7[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro7[6 + n];
                            }
                            try
                            {
                                // Remove deletes everything from the cut to the end, so the bytes
                                // past the cut, whatever they hold, never reach the caller.
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro7[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro7[0].ToString();
                            break;
                        }
                        // Button 7 of profile 3 reads addresses 0x2f50 to 0x2f78 and copies the
                        // result into ProfileMacro8.
                        case 7:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro8[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro8[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 3 the address is 0x2f53: low byte 0x53, high byte
                                    // 0x2f.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2f50 + i) % 0x100), 0, (byte) ((0x2f50 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro8[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro8[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro8[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro8[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro8.Length; k++)
                            {
                                // Copies every element of Profile4Macro8, from index 0 to its
                                // last.
                                EEPROM.EEPROMAddress.ProfileMacro8[k] = EEPROM.EEPROMAddress.Profile4Macro8[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro8[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro8[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro8[0].ToString();
                            break;
                        }
                        // Button 8 of profile 3 reads addresses 0x2f80 to 0x2fa8 and copies the
                        // result into ProfileMacro9.
                        case 8:
                        {
                            if ((EEPROM.EEPROMAddress.Profile4Macro9[2] == 0) && (EEPROM.EEPROMAddress.Profile4Macro9[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The last pass addresses 0x2fa8 (low byte 0xa8, high byte
                                    // 0x2f).
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x2f80 + i) % 0x100), 0, (byte) ((0x2f80 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro9[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile4Macro9[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro9[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile4Macro9[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile4Macro9.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro9[k] = EEPROM.EEPROMAddress.Profile4Macro9[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile4Macro9[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile4Macro9[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile4Macro9[0].ToString();
                            break;
                        }
                    }
                    // Ends profile 3. Control goes on to the return.
                    break;

                // Profile index 4, the last value handled, uses the Profile5MacroN arrays with
                // base 0x3900 (0x2e00 + 0xb00).
                case 4:
                    // Slots run from 0x3900 for button 0 to 0x3a80 for button 8, whose window ends
                    // at 0x3aa8.
                    switch (ButtonNum)
                    {
                        // Button 0 of profile 4 reads addresses 0x3900 to 0x3928 and copies the
                        // result into the shared ProfileMacro1.
                        case 0:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro1[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro1[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 0 the address is 0x3900, which is 14592 in decimal:
                                    // low byte 0, high byte 57 (0x39).
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x3900 + i) % 0x100), 0, (byte) ((0x3900 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro1[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = featureRes[2];
                                }
                                for (int m = 0; m < 5; m++)
                                {
                                    // Indices 0 to 4 of ProfileMacro1 now come from
                                    // Profile5Macro1, overwriting whatever an earlier call for
                                    // another profile put there.
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile5Macro1[m];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro1[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro1[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro1[0].ToString();
                                break;
                            }
                            // Fills indices 0..4 of ProfileMacro1 too, as the read path does.
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro1.Length; k++)
                            {
                                // On the copy-only path the whole array is copied, so afterwards
                                // the shared ProfileMacro1 holds profile 4's button 0.
                                EEPROM.EEPROMAddress.ProfileMacro1[k] = EEPROM.EEPROMAddress.Profile5Macro1[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro1[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro1[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro1[0].ToString();
                            break;
                        }
                        // Button 1 of profile 4 reads addresses 0x3930 to 0x3958 and copies the
                        // result into ProfileMacro2.
                        case 1:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro2[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro2[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 15 (0x0f) the address is 0x393f: low byte 0x3f, high
                                    // byte 0x39.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x3930 + i) % 0x100), 0, (byte) ((0x3930 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro2[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro2[6 + j];
                                }
                                try
                                {
                                    // cache[5] = 22 keeps 11 characters.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro2[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro2[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro2.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro2[k] = EEPROM.EEPROMAddress.Profile5Macro2[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro2[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro2[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro2[0].ToString();
                            break;
                        }
                        // Button 2 of profile 4 reads addresses 0x3960 to 0x3988 and copies the
                        // result into ProfileMacro3.
                        case 2:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro3[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro3[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 40 the address is 0x3988: low byte 0x88, high byte
                                    // 0x39.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x3960 + i) % 0x100), 0, (byte) ((0x3960 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro3[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro3[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro3[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro3[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro3.Length; k++)
                            {
                                // A non-zero value at index 2 or index 6 of Profile5Macro3 leads
                                // here, and no device calls are made.
                                EEPROM.EEPROMAddress.ProfileMacro3[k] = EEPROM.EEPROMAddress.Profile5Macro3[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro3[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro3[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro3[0].ToString();
                            break;
                        }
                        // Button 3 of profile 4 reads addresses 0x3990 to 0x39b8 and copies the
                        // result into ProfileMacro4.
                        case 3:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro4[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro4[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 24 (0x18) the address is 0x39a8: low byte 0xa8, high
                                    // byte 0x39.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x3990 + i) % 0x100), 0, (byte) ((0x3990 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro4[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro4[6 + j];
                                }
                                try
                                {
                                    // A length byte of 33 gives 16 characters, one short of the 17
                                    // decoded.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro4[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro4[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro4.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro4[k] = EEPROM.EEPROMAddress.Profile5Macro4[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro4[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro4[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro4[0].ToString();
                            break;
                        }
                        // Button 4 of profile 4 reads addresses 0x39c0 to 0x39e8 and copies the
                        // result into ProfileMacro5.
                        case 4:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro5[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro5[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // Nothing carries in this window; the top address, 0x39e8,
                                    // still has high byte 0x39.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x39c0 + i) % 0x100), 0, (byte) ((0x39c0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro5[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro5[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro5[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro5[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro5.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro5[k] = EEPROM.EEPROMAddress.Profile5Macro5[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro5[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro5[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro5[0].ToString();
                            break;
                        }
                        // Button 5 of profile 4 reads addresses 0x39f0 to 0x3a18 and copies the
                        // result into ProfileMacro6.
                        case 5:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro6[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro6[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The carry comes at i = 16: 0x39ff is sent as (0xff, 0x39),
                                    // then 0x3a00 as (0x00, 0x3a).
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x39f0 + i) % 0x100), 0, (byte) ((0x39f0 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro6[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro6[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro6[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro6[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro6.Length; k++)
                            {
                                // Copies all of Profile5Macro6 into ProfileMacro6.
                                EEPROM.EEPROMAddress.ProfileMacro6[k] = EEPROM.EEPROMAddress.Profile5Macro6[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro6[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro6[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro6[0].ToString();
                            break;
                        }
                        // Button 6 of profile 4 reads addresses 0x3a20 to 0x3a48 and copies the
                        // result into ProfileMacro7.
                        case 6:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro7[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro7[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 8 the address is 0x3a28: low byte 0x28, high byte
                                    // 0x3a.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x3a20 + i) % 0x100), 0, (byte) ((0x3a20 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro7[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro7[6 + j];
                                }
                                try
                                {
                                    // cache[5] = 6 keeps 3 characters.
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro7[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro7[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro7.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro7[k] = EEPROM.EEPROMAddress.Profile5Macro7[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro7[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro7[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro7[0].ToString();
                            break;
                        }
                        // Button 7 of profile 4 reads addresses 0x3a50 to 0x3a78 and copies the
                        // result into ProfileMacro8.
                        case 7:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro8[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro8[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // For i = 11 (0x0b) the address is 0x3a5b: low byte 0x5b, high
                                    // byte 0x3a.
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x3a50 + i) % 0x100), 0, (byte) ((0x3a50 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro8[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro8[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro8[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro8[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro8.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro8[k] = EEPROM.EEPROMAddress.Profile5Macro8[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro8[6 + n];
                            }
                            try
                            {
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro8[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro8[0].ToString();
                            break;
                        }
                        // Button 8 of profile 4, the last slot handled, reads addresses 0x3a80 to
                        // 0x3aa8 and copies the result into ProfileMacro9.
                        case 8:
                        {
                            if ((EEPROM.EEPROMAddress.Profile5Macro9[2] == 0) && (EEPROM.EEPROMAddress.Profile5Macro9[6] == 0))
                            {
                                for (int i = 0; i < 0x29; i++)
                                {
                                    // The last pass addresses 0x3aa8, the highest address any case
                                    // in this method sends. It is 15016 in decimal, so the low
                                    // byte is 168 (0xa8) and the high byte 58 (0x3a).
                                    SetFeature(new byte[] { 0, 0xdf, (byte) ((0x3a80 + i) % 0x100), 0, (byte) ((0x3a80 + i) / 0x100) }, Define.MouseDevice, 9);
                                    byte[] featureRes = GetFeature(0, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro9[i + 5] = featureRes[2];
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = featureRes[2];
                                }
                                for (int j = 0; j < buffer.Length; j++)
                                {
                                    buffer[j] = EEPROM.EEPROMAddress.Profile5Macro9[6 + j];
                                }
                                try
                                {
                                    result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro9[5] / 2);
                                }
                                catch (SystemException)
                                {
                                }
                                result[1] = EEPROM.EEPROMAddress.Profile5Macro9[0].ToString();
                                break;
                            }
                            for (int k = 0; k < EEPROM.EEPROMAddress.Profile5Macro9.Length; k++)
                            {
                                EEPROM.EEPROMAddress.ProfileMacro9[k] = EEPROM.EEPROMAddress.Profile5Macro9[k];
                            }
                            for (int n = 0; n < buffer.Length; n++)
                            {
                                buffer[n] = EEPROM.EEPROMAddress.Profile5Macro9[6 + n];
                            }
                            try
                            {
                                // The copy path decodes the same way; for example cache[5] = 14
                                // keeps 7 characters.
                                result[0] = Encoding.Unicode.GetString(buffer).Remove(EEPROM.EEPROMAddress.Profile5Macro9[5] / 2);
                            }
                            catch (SystemException)
                            {
                            }
                            result[1] = EEPROM.EEPROMAddress.Profile5Macro9[0].ToString();
                            break;
                        }
                    }
                    // Ends profile 4. A NowProfile outside 0 to 4 never enters any case and
                    // reaches the return directly.
                    break;
            }
            // Returns the two strings. The cache and the chosen ProfileMacroN have already been
            // updated, so a caller that reads ProfileMacroN afterwards finds the bytes the name
            // was decoded from.
            return result;
        }
    }
}
