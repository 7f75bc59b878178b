/*
 * Reads the stored macro record for one button of one profile and returns its name text plus its
 * first byte as a string pair. A nested switch picks one of forty per-profile caches in
 * EEPROM.EEPROMAddress: five profiles by eight buttons. When byte 2 of that cache is zero, the
 * record is fetched from the device through Functions.HIDSetFeature and written into the cache;
 * otherwise the cache is used as it is. In every case the record is also copied into the shared
 * ProfileMacro1..8 array for that button number, so that array ends up mirroring the most recently
 * read profile. The name is record bytes 6 to 39, decoded as UTF-16 little-endian and cut to byte
 * 5 divided by two characters.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Text;

namespace MainPage
{
    internal partial class Functions
    {
        #region Macro

        /// <summary>
        /// NowProfile selects the outer case (0 to 4) and ButtonNum the inner case (0 to 7). Any
        /// other value of either matches no case, and the array comes back with its initial
        /// contents. Index 0 of the result is the decoded name. Index 1 is byte 0 of the record
        /// printed in decimal, so byte 0 = 12 gives "12". Besides returning the pair, the call
        /// writes shared static arrays and may send a device request, so calling it has effects
        /// beyond its result.
        /// </summary>
        internal static string[] GetMacro(int NowProfile, int ButtonNum)
        {
            // The name field is 34 bytes long, which is 17 UTF-16 code units taken from record
            // offsets 6 to 39. A fresh buffer is made on each call, and every branch fills all 34
            // bytes before decoding, so no stale bytes reach the decoder.
            byte[] bufferMacro = new byte[34];
            // Holds the device reply. It is assigned only in the branches that query the device,
            // and the record bytes begin at index 4 of it.
            byte[] reportBuffer;
            // The result returned when neither switch matches, because no case then writes either
            // slot.
            string[] Macro = new string[] { "", "" };

            // The outer switch uses the NowProfile argument to choose the cache family. The
            // numbers in the array names run one higher than the case labels, so case 0 reads the
            // Profile1 arrays and case 4 reads the Profile5 arrays.
            switch (NowProfile)
            {
                // Profile 1 block. With Define.NowProfile at 0, its eight buttons request slot
                // bytes 0 through 7.
                case 0:
                    // ButtonNum picks one of eight caches. The same number also picks the shared
                    // array that receives the copy: button 0 goes to ProfileMacro1 and button 7 to
                    // ProfileMacro8.
                    switch (ButtonNum)
                    {
                        /* Profile 1 */
                        case 0:
                            // Byte 2 of the cached record decides where the data comes from. Zero
                            // sends a request to the device; any other value means the cached
                            // bytes are used with no device traffic. If the device answers with
                            // byte 2 still zero, the next call for this button queries again,
                            // because the cache is rewritten with that zero.
                            if (EEPROM.EEPROMAddress.Profile1Macro1[2] == 0x00)
                            {
                                // Builds a five-byte request whose fourth byte is the slot number
                                // ButtonNum + Define.NowProfile * 8. The profile term comes from
                                // the shared Define.NowProfile field, not from the NowProfile
                                // argument, so with Define.NowProfile 0 button 0 requests slot 0 +
                                // 0 * 8 = 0. The remaining arguments are passed unchanged to
                                // HIDSetFeature.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                // The loop length comes from the cache, so reportBuffer must hold
                                // at least Profile1Macro1.Length + 4 bytes. A shorter reply makes
                                // the indexing throw IndexOutOfRangeException partway through,
                                // leaving both arrays partly updated.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro1.Length; i++)
                                {
                                    // This is a chained assignment. The reply byte at i + 4 is
                                    // stored first into the shared ProfileMacro1 and then, with
                                    // the same value, into Profile1Macro1, so afterwards both
                                    // match the reply from offset 4 on. ProfileMacro1 must be at
                                    // least as long as Profile1Macro1.
                                    EEPROM.EEPROMAddress.Profile1Macro1[i] = EEPROM.EEPROMAddress.ProfileMacro1[i] = reportBuffer[i + 4];
                                }

                                // This loop must run after the one above. It reads the name from
                                // the cache that was just refreshed, not from reportBuffer, so
                                // swapping the two loops would decode the old name.
                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    // Offset 6 + i maps buffer index 0 to record byte 6 and index
                                    // 33 to record byte 39, so the record must be at least 40
                                    // bytes long.
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro1[6 + i];
                                }
                                // Decodes the 34 bytes as UTF-16 little-endian into 17 characters,
                                // then Remove keeps only the first byte5 / 2 of them. With byte 5
                                // = 10, 10 / 2 = 5 characters survive. An odd value such as 11
                                // also gives 5, because integer division drops the remainder. A
                                // byte 5 of 36 or more points past the 17 characters, and Remove
                                // throws ArgumentOutOfRangeException.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro1[5] / 2);
                                // Byte 0 of the refreshed record is returned as decimal text with
                                // no further mapping; 0x0F becomes "15".
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro1[0].ToString();
                            }
                            else
                            {
                                // The cache is already filled, so no device call is made. The
                                // cache is copied into the shared ProfileMacro1 so that array
                                // reflects profile 1, button 0 in the same way the read path
                                // leaves it.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro1.Length; i++)
                                {
                                    // Copies every byte of the cache, so ProfileMacro1 must be at
                                    // least Profile1Macro1.Length long. Only the shared array is
                                    // written here; the cache itself is left untouched.
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile1Macro1[i];
                                }

                                // The name is taken from the cache in both branches, so both paths
                                // decode the same bytes for the same stored record.
                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro1[6 + i];
                                }
                                // Same truncation as the read path. With byte 5 = 20 the name is
                                // the first 10 of the 17 decoded characters; byte 5 of 0 or 1
                                // gives Remove(0) and a zero-length name.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro1[5] / 2);
                                // Byte 0 comes from the cache as already stored, so 3 becomes "3".
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro1[0].ToString();
                            }
                            // Leaves the inner switch only. The outer case still needs its own
                            // break after the last button.
                            break;
                        // Profile 1, button 1 reads Profile1Macro2 and mirrors it into the shared
                        // ProfileMacro2.
                        case 1:
                            // A zero in byte 2 of Profile1Macro2 sends this button to the device;
                            // any other value skips the request.
                            if (EEPROM.EEPROMAddress.Profile1Macro2[2] == 0x00)
                            {
                                // With Define.NowProfile 0, the slot byte is 1 + 0 * 8 = 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro2.Length; i++)
                                {
                                    // Fills Profile1Macro2 and ProfileMacro2 together from the
                                    // reply, skipping its first four bytes.
                                    EEPROM.EEPROMAddress.Profile1Macro2[i] = EEPROM.EEPROMAddress.ProfileMacro2[i] = reportBuffer[i + 4];
                                }

                                // Reads the name bytes only after the copy above has finished, so
                                // they come from the fresh reply.
                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro2[6 + i];
                                }
                                // Byte 5 is read from the refreshed cache, so the kept length is
                                // whatever the device sent. A value of 6 keeps three characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro2[0].ToString();
                            }
                            else
                            {
                                // Cached path: only ProfileMacro2 is updated from Profile1Macro2
                                // before decoding.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro2.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile1Macro2[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro2[6 + i];
                                }
                                // Bytes that form an unpaired surrogate decode to U+FFFD under the
                                // default replacement fallback rather than throwing, so the
                                // decoded length stays at 17 before truncation.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro2[0].ToString();
                            }
                            break;
                        // Profile 1, button 2 uses Profile1Macro3, with ProfileMacro3 as the
                        // shared copy.
                        case 2:
                            // Load check on byte 2 of Profile1Macro3.
                            if (EEPROM.EEPROMAddress.Profile1Macro3[2] == 0x00)
                            {
                                // Slot byte 2 + 0 * 8 = 2 when Define.NowProfile is 0. If
                                // Define.NowProfile held 1, the same button would request slot 10,
                                // since the profile term comes from that shared field.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro3.Length; i++)
                                {
                                    // Reply bytes from offset 4 onward land in both arrays; the
                                    // copy length is Profile1Macro3.Length.
                                    EEPROM.EEPROMAddress.Profile1Macro3[i] = EEPROM.EEPROMAddress.ProfileMacro3[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro3[6 + i];
                                }
                                // All 17 characters are decoded whatever length is stored; Remove
                                // then cuts to byte 5 / 2, so 16 gives 8.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro3[0].ToString();
                            }
                            else
                            {
                                // No device call: ProfileMacro3 is refreshed from the cached
                                // Profile1Macro3.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro3.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile1Macro3[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro3[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro3[0].ToString();
                            }
                            break;
                        // Profile 1, button 3 uses Profile1Macro4 and the shared ProfileMacro4.
                        case 3:
                            // Byte 2 of Profile1Macro4 decides between a device read and reuse of
                            // the cache.
                            if (EEPROM.EEPROMAddress.Profile1Macro4[2] == 0x00)
                            {
                                // Requests slot 3 + 0 * 8 = 3 when Define.NowProfile is 0.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro4.Length; i++)
                                {
                                    // Profile1Macro4 and ProfileMacro4 both receive reply bytes 4
                                    // through Length + 3.
                                    EEPROM.EEPROMAddress.Profile1Macro4[i] = EEPROM.EEPROMAddress.ProfileMacro4[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro4[6 + i];
                                }
                                // The name and the count come from the freshly written
                                // Profile1Macro4. Byte 5 = 12 yields six characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro4[0].ToString();
                            }
                            else
                            {
                                // Cache hit: ProfileMacro4 is overwritten with the stored
                                // Profile1Macro4 bytes.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro4.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile1Macro4[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro4[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro4[5] / 2);
                                // Byte 0 of Profile1Macro4, for example 200, is returned as "200".
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro4[0].ToString();
                            }
                            break;
                        // Profile 1, button 4 uses Profile1Macro5 and the shared ProfileMacro5.
                        case 4:
                            // Load check on byte 2 of Profile1Macro5.
                            if (EEPROM.EEPROMAddress.Profile1Macro5[2] == 0x00)
                            {
                                // Slot byte 4 + 0 * 8 = 4 when Define.NowProfile is 0.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro5.Length; i++)
                                {
                                    // One pass stores each reply byte into both ProfileMacro5 and
                                    // Profile1Macro5.
                                    EEPROM.EEPROMAddress.Profile1Macro5[i] = EEPROM.EEPROMAddress.ProfileMacro5[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro5[6 + i];
                                }
                                // Byte 5 = 14 keeps the first seven decoded characters of the
                                // Profile1Macro5 name.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro5[0].ToString();
                            }
                            else
                            {
                                // Already loaded: ProfileMacro5 gets a byte copy of Profile1Macro5
                                // and the device is not contacted.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro5.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile1Macro5[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro5[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro5[5] / 2);
                                // Byte 0 is printed as is, with no lookup, so 1 gives "1".
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro5[0].ToString();
                            }
                            break;
                        // Profile 1, button 5 uses Profile1Macro6 and the shared ProfileMacro6.
                        case 5:
                            // Zero in byte 2 of Profile1Macro6 triggers the device request.
                            if (EEPROM.EEPROMAddress.Profile1Macro6[2] == 0x00)
                            {
                                // Requests slot 5 + 0 * 8 = 5 when Define.NowProfile is 0.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro6.Length; i++)
                                {
                                    // Both the per-profile and the shared array for button 5 are
                                    // rewritten from the reply.
                                    EEPROM.EEPROMAddress.Profile1Macro6[i] = EEPROM.EEPROMAddress.ProfileMacro6[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro6[6 + i];
                                }
                                // With byte 5 = 18, Remove keeps nine characters of the decoded
                                // name.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro6[0].ToString();
                            }
                            else
                            {
                                // Cache path for Profile1Macro6: the shared ProfileMacro6 is
                                // overwritten, the cache is not.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro6.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile1Macro6[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro6[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro6[5] / 2);
                                // Byte 0 of the cached Profile1Macro6 becomes the second result
                                // string.
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro6[0].ToString();
                            }
                            break;
                        // Profile 1, button 6 uses Profile1Macro7 and the shared ProfileMacro7.
                        case 6:
                            // Byte 2 of Profile1Macro7 is the only test deciding whether to query
                            // the device.
                            if (EEPROM.EEPROMAddress.Profile1Macro7[2] == 0x00)
                            {
                                // Slot byte 6 + 0 * 8 = 6 when Define.NowProfile is 0.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro7.Length; i++)
                                {
                                    // Copies reply offset 4 onward into Profile1Macro7 and
                                    // ProfileMacro7.
                                    EEPROM.EEPROMAddress.Profile1Macro7[i] = EEPROM.EEPROMAddress.ProfileMacro7[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro7[6 + i];
                                }
                                // Byte 5 = 22 keeps 11 characters; the remaining six decoded
                                // characters are dropped.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro7[0].ToString();
                            }
                            else
                            {
                                // No request: the shared ProfileMacro7 is synced from
                                // Profile1Macro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro7.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile1Macro7[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro7[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro7[5] / 2);
                                // Returns byte 0 of Profile1Macro7 as decimal text.
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro7[0].ToString();
                            }
                            break;
                        // Profile 1, button 7 is the last inner case. A ButtonNum of 8 or more
                        // matches nothing and leaves the result at its defaults.
                        case 7:
                            // Load check on byte 2 of Profile1Macro8.
                            if (EEPROM.EEPROMAddress.Profile1Macro8[2] == 0x00)
                            {
                                // Slot byte 7 + 0 * 8 = 7, the highest slot for Define.NowProfile
                                // 0.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro8.Length; i++)
                                {
                                    // Fills Profile1Macro8 and ProfileMacro8 from the reply in a
                                    // single loop.
                                    EEPROM.EEPROMAddress.Profile1Macro8[i] = EEPROM.EEPROMAddress.ProfileMacro8[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro8[6 + i];
                                }
                                // Byte 5 = 24 keeps 12 characters of the Profile1Macro8 name.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro8[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro8[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro8 takes a copy of Profile1Macro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro8.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile1Macro8[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile1Macro8[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile1Macro8[5] / 2);
                                // Byte 0 of Profile1Macro8 is returned as decimal text.
                                Macro[1] = EEPROM.EEPROMAddress.Profile1Macro8[0].ToString();
                            }
                            break;
                    }
                    // Ends the profile 1 block. C# does not allow control to fall through into the
                    // next case label, so this break is required.
                    break;
                // Profile 2 block, reading the Profile2 caches. With Define.NowProfile at 1, its
                // buttons request slots 8 through 15.
                case 1:
                    // Profile 2 writes into the same shared ProfileMacro1..8 arrays as every other
                    // profile, so reading a profile 2 button replaces what an earlier profile left
                    // there.
                    switch (ButtonNum)
                    {
                        /* Profile 2 */
                        case 0:
                            // Profile2Macro1 has its own byte-2 flag, separate from
                            // Profile1Macro1, so filling one profile's cache never marks another
                            // as loaded.
                            if (EEPROM.EEPROMAddress.Profile2Macro1[2] == 0x00)
                            {
                                // Slot byte 0 + 1 * 8 = 8 when Define.NowProfile is 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro1.Length; i++)
                                {
                                    // Reply bytes go into both Profile2Macro1 and the shared
                                    // ProfileMacro1.
                                    EEPROM.EEPROMAddress.Profile2Macro1[i] = EEPROM.EEPROMAddress.ProfileMacro1[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro1[6 + i];
                                }
                                // Byte 5 = 26 keeps 13 characters of the Profile2Macro1 name.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro1[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro1[0].ToString();
                            }
                            else
                            {
                                // No device read: the shared ProfileMacro1 now holds profile 2's
                                // button 0 record.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro1.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile2Macro1[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro1[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro1[5] / 2);
                                // Byte 0 of Profile2Macro1 is returned as decimal text.
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro1[0].ToString();
                            }
                            break;
                        // Profile 2, button 1 uses Profile2Macro2 and the shared ProfileMacro2.
                        case 1:
                            // Load check on byte 2 of Profile2Macro2.
                            if (EEPROM.EEPROMAddress.Profile2Macro2[2] == 0x00)
                            {
                                // Slot byte 1 + 1 * 8 = 9 when Define.NowProfile is 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro2.Length; i++)
                                {
                                    // Reply offset 4 onward goes into Profile2Macro2 and
                                    // ProfileMacro2.
                                    EEPROM.EEPROMAddress.Profile2Macro2[i] = EEPROM.EEPROMAddress.ProfileMacro2[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro2[6 + i];
                                }
                                // Byte 5 = 28 keeps 14 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro2[0].ToString();
                            }
                            else
                            {
                                // Cached path: ProfileMacro2 is overwritten with Profile2Macro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro2.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile2Macro2[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro2[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro2[0].ToString();
                            }
                            break;
                        // Profile 2, button 2 uses Profile2Macro3 and the shared ProfileMacro3.
                        case 2:
                            // Zero in byte 2 of Profile2Macro3 triggers the read.
                            if (EEPROM.EEPROMAddress.Profile2Macro3[2] == 0x00)
                            {
                                // Slot byte 2 + 1 * 8 = 10 when Define.NowProfile is 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro3.Length; i++)
                                {
                                    // Profile2Macro3 and ProfileMacro3 both receive the reply
                                    // bytes.
                                    EEPROM.EEPROMAddress.Profile2Macro3[i] = EEPROM.EEPROMAddress.ProfileMacro3[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro3[6 + i];
                                }
                                // Byte 5 = 30 keeps 15 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro3[0].ToString();
                            }
                            else
                            {
                                // Cache hit: ProfileMacro3 mirrors Profile2Macro3 and no request
                                // is sent.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro3.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile2Macro3[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro3[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro3[0].ToString();
                            }
                            break;
                        // Profile 2, button 3 uses Profile2Macro4 and the shared ProfileMacro4.
                        case 3:
                            // Load check on byte 2 of Profile2Macro4.
                            if (EEPROM.EEPROMAddress.Profile2Macro4[2] == 0x00)
                            {
                                // Slot byte 3 + 1 * 8 = 11 when Define.NowProfile is 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro4.Length; i++)
                                {
                                    // Both arrays for button 3 are filled from the reply.
                                    EEPROM.EEPROMAddress.Profile2Macro4[i] = EEPROM.EEPROMAddress.ProfileMacro4[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro4[6 + i];
                                }
                                // Byte 5 = 32 keeps 16 of the 17 decoded characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro4[0].ToString();
                            }
                            else
                            {
                                // ProfileMacro4 is refreshed from the cached Profile2Macro4.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro4.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile2Macro4[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro4[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro4[0].ToString();
                            }
                            break;
                        // Profile 2, button 4 uses Profile2Macro5 and the shared ProfileMacro5.
                        case 4:
                            // Load check on byte 2 of Profile2Macro5.
                            if (EEPROM.EEPROMAddress.Profile2Macro5[2] == 0x00)
                            {
                                // Slot byte 4 + 1 * 8 = 12 when Define.NowProfile is 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro5.Length; i++)
                                {
                                    // Reply bytes from offset 4 go into Profile2Macro5 and
                                    // ProfileMacro5.
                                    EEPROM.EEPROMAddress.Profile2Macro5[i] = EEPROM.EEPROMAddress.ProfileMacro5[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro5[6 + i];
                                }
                                // Byte 5 = 9 gives 9 / 2 = 4 characters; the odd byte is
                                // discarded.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro5[0].ToString();
                            }
                            else
                            {
                                // Cache path: the shared ProfileMacro5 takes Profile2Macro5's
                                // bytes.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro5.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile2Macro5[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro5[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro5[0].ToString();
                            }
                            break;
                        // Profile 2, button 5 uses Profile2Macro6 and the shared ProfileMacro6.
                        case 5:
                            // Load check on byte 2 of Profile2Macro6.
                            if (EEPROM.EEPROMAddress.Profile2Macro6[2] == 0x00)
                            {
                                // Slot byte 5 + 1 * 8 = 13 when Define.NowProfile is 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro6.Length; i++)
                                {
                                    // Fills Profile2Macro6 and ProfileMacro6 from the reply.
                                    EEPROM.EEPROMAddress.Profile2Macro6[i] = EEPROM.EEPROMAddress.ProfileMacro6[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro6[6 + i];
                                }
                                // Byte 5 = 2 keeps a single character.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro6[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro6 mirrors Profile2Macro6.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro6.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile2Macro6[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro6[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro6[0].ToString();
                            }
                            break;
                        // Profile 2, button 6 uses Profile2Macro7 and the shared ProfileMacro7.
                        case 6:
                            // Load check on byte 2 of Profile2Macro7.
                            if (EEPROM.EEPROMAddress.Profile2Macro7[2] == 0x00)
                            {
                                // Slot byte 6 + 1 * 8 = 14 when Define.NowProfile is 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro7.Length; i++)
                                {
                                    // Reply bytes go into both Profile2Macro7 and ProfileMacro7.
                                    EEPROM.EEPROMAddress.Profile2Macro7[i] = EEPROM.EEPROMAddress.ProfileMacro7[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro7[6 + i];
                                }
                                // Byte 5 = 4 keeps two characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro7[0].ToString();
                            }
                            else
                            {
                                // Cache hit: ProfileMacro7 is overwritten from Profile2Macro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro7.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile2Macro7[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro7[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro7[0].ToString();
                            }
                            break;
                        // Profile 2, button 7 uses Profile2Macro8 and the shared ProfileMacro8.
                        case 7:
                            // Load check on byte 2 of Profile2Macro8.
                            if (EEPROM.EEPROMAddress.Profile2Macro8[2] == 0x00)
                            {
                                // Slot byte 7 + 1 * 8 = 15, the top slot for Define.NowProfile 1.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro8.Length; i++)
                                {
                                    // Profile2Macro8 and ProfileMacro8 receive the same reply
                                    // bytes.
                                    EEPROM.EEPROMAddress.Profile2Macro8[i] = EEPROM.EEPROMAddress.ProfileMacro8[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro8[6 + i];
                                }
                                // Byte 5 = 8 keeps four characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro8[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro8[0].ToString();
                            }
                            else
                            {
                                // Cached path: ProfileMacro8 mirrors Profile2Macro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro8.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile2Macro8[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile2Macro8[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile2Macro8[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile2Macro8[0].ToString();
                            }
                            break;
                    }
                    // Ends the profile 2 block.
                    break;
                // Profile 3 block, reading the Profile3 caches. With Define.NowProfile at 2, its
                // buttons request slots 16 through 23.
                case 2:
                    // Same eight-way split, mapping buttons to Profile3Macro1..8 and to the shared
                    // ProfileMacro1..8.
                    switch (ButtonNum)
                    {
                        /* Profile 3 */
                        case 0:
                            // Load check on byte 2 of Profile3Macro1.
                            if (EEPROM.EEPROMAddress.Profile3Macro1[2] == 0x00)
                            {
                                // Slot byte 0 + 2 * 8 = 16 when Define.NowProfile is 2.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro1.Length; i++)
                                {
                                    // Fills Profile3Macro1 and ProfileMacro1 from the reply.
                                    EEPROM.EEPROMAddress.Profile3Macro1[i] = EEPROM.EEPROMAddress.ProfileMacro1[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro1[6 + i];
                                }

                                // The name is decoded from the refreshed Profile3Macro1. Byte 5 =
                                // 12 keeps six characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro1[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro1[0].ToString();
                            }
                            else
                            {
                                // No device read: ProfileMacro1 now holds profile 3's button 0
                                // record.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro1.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile3Macro1[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro1[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro1[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro1[0].ToString();
                            }
                            break;
                        // Profile 3, button 1 uses Profile3Macro2 and the shared ProfileMacro2.
                        case 1:
                            // Load check on byte 2 of Profile3Macro2.
                            if (EEPROM.EEPROMAddress.Profile3Macro2[2] == 0x00)
                            {
                                // Slot byte 1 + 2 * 8 = 17 when Define.NowProfile is 2.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro2.Length; i++)
                                {
                                    // Reply offset 4 onward goes into Profile3Macro2 and
                                    // ProfileMacro2.
                                    EEPROM.EEPROMAddress.Profile3Macro2[i] = EEPROM.EEPROMAddress.ProfileMacro2[i] = reportBuffer[i + 4];
                                }
                                // Reads the name bytes only after the copy loop, so they reflect
                                // the new reply.
                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro2[6 + i];
                                }
                                // Byte 5 = 16 keeps eight characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro2[0].ToString();
                            }
                            else
                            {
                                // Cache path: ProfileMacro2 is overwritten with Profile3Macro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro2.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile3Macro2[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro2[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro2[0].ToString();
                            }
                            break;
                        // Profile 3, button 2 uses Profile3Macro3 and the shared ProfileMacro3.
                        case 2:
                            // Load check on byte 2 of Profile3Macro3.
                            if (EEPROM.EEPROMAddress.Profile3Macro3[2] == 0x00)
                            {
                                // Slot byte 2 + 2 * 8 = 18 when Define.NowProfile is 2.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro3.Length; i++)
                                {
                                    // Profile3Macro3 and ProfileMacro3 both receive the reply
                                    // bytes.
                                    EEPROM.EEPROMAddress.Profile3Macro3[i] = EEPROM.EEPROMAddress.ProfileMacro3[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro3[6 + i];
                                }
                                // Byte 5 = 20 keeps ten characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro3[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro3 mirrors Profile3Macro3.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro3.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile3Macro3[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro3[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro3[0].ToString();
                            }
                            break;
                        // Profile 3, button 3 uses Profile3Macro4 and the shared ProfileMacro4.
                        case 3:
                            // Load check on byte 2 of Profile3Macro4.
                            if (EEPROM.EEPROMAddress.Profile3Macro4[2] == 0x00)
                            {
                                // Slot byte 3 + 2 * 8 = 19 when Define.NowProfile is 2.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro4.Length; i++)
                                {
                                    // Fills both arrays for button 3 from the reply.
                                    EEPROM.EEPROMAddress.Profile3Macro4[i] = EEPROM.EEPROMAddress.ProfileMacro4[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro4[6 + i];
                                }
                                // Byte 5 = 6 keeps three characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro4[0].ToString();
                            }
                            else
                            {
                                // ProfileMacro4 is refreshed from the cached Profile3Macro4.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro4.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile3Macro4[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro4[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro4[0].ToString();
                            }
                            break;
                        // Profile 3, button 4 uses Profile3Macro5 and the shared ProfileMacro5.
                        case 4:
                            // Load check on byte 2 of Profile3Macro5.
                            if (EEPROM.EEPROMAddress.Profile3Macro5[2] == 0x00)
                            {
                                // Slot byte 4 + 2 * 8 = 20 when Define.NowProfile is 2.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro5.Length; i++)
                                {
                                    // Reply bytes go into Profile3Macro5 and ProfileMacro5.
                                    EEPROM.EEPROMAddress.Profile3Macro5[i] = EEPROM.EEPROMAddress.ProfileMacro5[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro5[6 + i];
                                }
                                // Byte 5 = 14 keeps seven characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro5[0].ToString();
                            }
                            else
                            {
                                // Cache hit: ProfileMacro5 takes Profile3Macro5's bytes.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro5.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile3Macro5[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro5[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro5[0].ToString();
                            }
                            break;
                        // Profile 3, button 5 uses Profile3Macro6 and the shared ProfileMacro6.
                        case 5:
                            // Load check on byte 2 of Profile3Macro6.
                            if (EEPROM.EEPROMAddress.Profile3Macro6[2] == 0x00)
                            {
                                // Slot byte 5 + 2 * 8 = 21 when Define.NowProfile is 2.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro6.Length; i++)
                                {
                                    // Fills Profile3Macro6 and ProfileMacro6 from the reply.
                                    EEPROM.EEPROMAddress.Profile3Macro6[i] = EEPROM.EEPROMAddress.ProfileMacro6[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro6[6 + i];
                                }
                                // Byte 5 = 18 keeps nine characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro6[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro6 mirrors Profile3Macro6.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro6.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile3Macro6[i];
                                }
                                // The name still comes from the per-profile cache, not from the
                                // shared copy made just above.
                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro6[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro6[0].ToString();
                            }
                            break;
                        // Profile 3, button 6 uses Profile3Macro7 and the shared ProfileMacro7.
                        case 6:
                            // Load check on byte 2 of Profile3Macro7.
                            if (EEPROM.EEPROMAddress.Profile3Macro7[2] == 0x00)
                            {
                                // Slot byte 6 + 2 * 8 = 22 when Define.NowProfile is 2.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro7.Length; i++)
                                {
                                    // Profile3Macro7 and ProfileMacro7 receive the same reply
                                    // bytes.
                                    EEPROM.EEPROMAddress.Profile3Macro7[i] = EEPROM.EEPROMAddress.ProfileMacro7[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro7[6 + i];
                                }
                                // Byte 5 = 22 keeps 11 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro7[0].ToString();
                            }
                            else
                            {
                                // Cache path: ProfileMacro7 is overwritten from Profile3Macro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro7.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile3Macro7[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro7[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro7[0].ToString();
                            }
                            break;
                        // Profile 3, button 7 uses Profile3Macro8 and the shared ProfileMacro8.
                        case 7:
                            // Load check on byte 2 of Profile3Macro8.
                            if (EEPROM.EEPROMAddress.Profile3Macro8[2] == 0x00)
                            {
                                // Slot byte 7 + 2 * 8 = 23, the top slot for Define.NowProfile 2.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro8.Length; i++)
                                {
                                    // Fills Profile3Macro8 and ProfileMacro8 from the reply.
                                    EEPROM.EEPROMAddress.Profile3Macro8[i] = EEPROM.EEPROMAddress.ProfileMacro8[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro8[6 + i];
                                }
                                // Byte 5 = 24 keeps 12 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro8[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro8[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro8 mirrors Profile3Macro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro8.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile3Macro8[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile3Macro8[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile3Macro8[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile3Macro8[0].ToString();
                            }
                            break;
                    }
                    // Ends the profile 3 block.
                    break;
                // Profile 4 block, reading the Profile4 caches. With Define.NowProfile at 3, its
                // buttons request slots 24 through 31.
                case 3:
                    // Maps buttons to Profile4Macro1..8 and to the shared ProfileMacro1..8.
                    switch (ButtonNum)
                    {
                        /* Profile 4 */
                        case 0:
                            // Load check on byte 2 of Profile4Macro1.
                            if (EEPROM.EEPROMAddress.Profile4Macro1[2] == 0x00)
                            {
                                // Slot byte 0 + 3 * 8 = 24 when Define.NowProfile is 3.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro1.Length; i++)
                                {
                                    // Reply bytes go into both Profile4Macro1 and ProfileMacro1.
                                    EEPROM.EEPROMAddress.Profile4Macro1[i] = EEPROM.EEPROMAddress.ProfileMacro1[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro1[6 + i];
                                }
                                // Byte 5 = 26 keeps 13 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro1[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro1[0].ToString();
                            }
                            else
                            {
                                // No device read: ProfileMacro1 now holds profile 4's button 0
                                // record.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro1.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile4Macro1[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro1[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro1[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro1[0].ToString();
                            }
                            break;
                        // Profile 4, button 1 uses Profile4Macro2 and the shared ProfileMacro2.
                        case 1:
                            // Load check on byte 2 of Profile4Macro2.
                            if (EEPROM.EEPROMAddress.Profile4Macro2[2] == 0x00)
                            {
                                // Slot byte 1 + 3 * 8 = 25 when Define.NowProfile is 3.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro2.Length; i++)
                                {
                                    // Fills Profile4Macro2 and ProfileMacro2 from the reply.
                                    EEPROM.EEPROMAddress.Profile4Macro2[i] = EEPROM.EEPROMAddress.ProfileMacro2[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro2[6 + i];
                                }
                                // Byte 5 = 28 keeps 14 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro2[0].ToString();
                            }
                            else
                            {
                                // Cache path: ProfileMacro2 is overwritten with Profile4Macro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro2.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile4Macro2[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro2[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro2[0].ToString();
                            }
                            break;
                        // Profile 4, button 2 uses Profile4Macro3 and the shared ProfileMacro3.
                        case 2:
                            // Load check on byte 2 of Profile4Macro3.
                            if (EEPROM.EEPROMAddress.Profile4Macro3[2] == 0x00)
                            {
                                // Slot byte 2 + 3 * 8 = 26 when Define.NowProfile is 3.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro3.Length; i++)
                                {
                                    // Profile4Macro3 and ProfileMacro3 both receive the reply
                                    // bytes.
                                    EEPROM.EEPROMAddress.Profile4Macro3[i] = EEPROM.EEPROMAddress.ProfileMacro3[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro3[6 + i];
                                }
                                // Byte 5 = 30 keeps 15 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro3[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro3 mirrors Profile4Macro3.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro3.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile4Macro3[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro3[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro3[0].ToString();
                            }
                            break;
                        // Profile 4, button 3 uses Profile4Macro4 and the shared ProfileMacro4.
                        case 3:
                            // Load check on byte 2 of Profile4Macro4.
                            if (EEPROM.EEPROMAddress.Profile4Macro4[2] == 0x00)
                            {
                                // Slot byte 3 + 3 * 8 = 27 when Define.NowProfile is 3.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro4.Length; i++)
                                {
                                    // Fills both arrays for button 3 from the reply.
                                    EEPROM.EEPROMAddress.Profile4Macro4[i] = EEPROM.EEPROMAddress.ProfileMacro4[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro4[6 + i];
                                }
                                // Byte 5 = 32 keeps 16 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro4[0].ToString();
                            }
                            else
                            {
                                // ProfileMacro4 is refreshed from the cached Profile4Macro4.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro4.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile4Macro4[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro4[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro4[0].ToString();
                            }
                            break;
                        // Profile 4, button 4 uses Profile4Macro5 and the shared ProfileMacro5.
                        case 4:
                            // Load check on byte 2 of Profile4Macro5.
                            if (EEPROM.EEPROMAddress.Profile4Macro5[2] == 0x00)
                            {
                                // Slot byte 4 + 3 * 8 = 28 when Define.NowProfile is 3.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro5.Length; i++)
                                {
                                    // Reply bytes go into Profile4Macro5 and ProfileMacro5.
                                    EEPROM.EEPROMAddress.Profile4Macro5[i] = EEPROM.EEPROMAddress.ProfileMacro5[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro5[6 + i];
                                }
                                // Byte 5 = 1 gives 1 / 2 = 0, so Remove(0) leaves no characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro5[0].ToString();
                            }
                            else
                            {
                                // Cache hit: ProfileMacro5 takes Profile4Macro5's bytes.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro5.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile4Macro5[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro5[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro5[0].ToString();
                            }
                            break;
                        // Profile 4, button 5 uses Profile4Macro6 and the shared ProfileMacro6.
                        case 5:
                            // Load check on byte 2 of Profile4Macro6.
                            if (EEPROM.EEPROMAddress.Profile4Macro6[2] == 0x00)
                            {
                                // Slot byte 5 + 3 * 8 = 29 when Define.NowProfile is 3.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro6.Length; i++)
                                {
                                    // Fills Profile4Macro6 and ProfileMacro6 from the reply.
                                    EEPROM.EEPROMAddress.Profile4Macro6[i] = EEPROM.EEPROMAddress.ProfileMacro6[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro6[6 + i];
                                }
                                // Byte 5 = 2 keeps one character.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro6[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro6 mirrors Profile4Macro6.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro6.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile4Macro6[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro6[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro6[0].ToString();
                            }
                            break;
                        // Profile 4, button 6 uses Profile4Macro7 and the shared ProfileMacro7.
                        case 6:
                            // Load check on byte 2 of Profile4Macro7.
                            if (EEPROM.EEPROMAddress.Profile4Macro7[2] == 0x00)
                            {
                                // Slot byte 6 + 3 * 8 = 30 when Define.NowProfile is 3.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro7.Length; i++)
                                {
                                    // Profile4Macro7 and ProfileMacro7 receive the same reply
                                    // bytes.
                                    EEPROM.EEPROMAddress.Profile4Macro7[i] = EEPROM.EEPROMAddress.ProfileMacro7[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro7[6 + i];
                                }
                                // Byte 5 = 10 keeps five characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro7[0].ToString();
                            }
                            else
                            {
                                // Cache path: ProfileMacro7 is overwritten from Profile4Macro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro7.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile4Macro7[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro7[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro7[0].ToString();
                            }
                            break;
                        // Profile 4, button 7 uses Profile4Macro8 and the shared ProfileMacro8.
                        case 7:
                            // Load check on byte 2 of Profile4Macro8.
                            if (EEPROM.EEPROMAddress.Profile4Macro8[2] == 0x00)
                            {
                                // Slot byte 7 + 3 * 8 = 31, the top slot for Define.NowProfile 3.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro8.Length; i++)
                                {
                                    // Fills Profile4Macro8 and ProfileMacro8 from the reply.
                                    EEPROM.EEPROMAddress.Profile4Macro8[i] = EEPROM.EEPROMAddress.ProfileMacro8[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro8[6 + i];
                                }
                                // Byte 5 = 8 keeps four characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro8[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro8[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro8 mirrors Profile4Macro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro8.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile4Macro8[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile4Macro8[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile4Macro8[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile4Macro8[0].ToString();
                            }
                            break;
                    }
                    // Ends the profile 4 block.
                    break;
                // Profile 5 block, the last outer case. A NowProfile of 5 or more matches nothing.
                // With Define.NowProfile at 4, its buttons request slots 32 through 39.
                case 4:
                    // Maps buttons to Profile5Macro1..8 and to the shared ProfileMacro1..8.
                    switch (ButtonNum)
                    {
                        /* Profile 5 */
                        case 0:
                            // Load check on byte 2 of Profile5Macro1.
                            if (EEPROM.EEPROMAddress.Profile5Macro1[2] == 0x00)
                            {
                                // Slot byte 0 + 4 * 8 = 32 when Define.NowProfile is 4.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro1.Length; i++)
                                {
                                    // Reply bytes go into both Profile5Macro1 and ProfileMacro1.
                                    EEPROM.EEPROMAddress.Profile5Macro1[i] = EEPROM.EEPROMAddress.ProfileMacro1[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro1[6 + i];
                                }
                                // Byte 5 = 12 keeps six characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro1[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro1[0].ToString();
                            }
                            else
                            {
                                // No device read: ProfileMacro1 now holds profile 5's button 0
                                // record.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro1.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile5Macro1[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro1[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro1[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro1[0].ToString();
                            }
                            break;
                        // Profile 5, button 1 uses Profile5Macro2 and the shared ProfileMacro2.
                        case 1:
                            // Load check on byte 2 of Profile5Macro2.
                            if (EEPROM.EEPROMAddress.Profile5Macro2[2] == 0x00)
                            {
                                // Slot byte 1 + 4 * 8 = 33 when Define.NowProfile is 4.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro2.Length; i++)
                                {
                                    // Fills Profile5Macro2 and ProfileMacro2 from the reply.
                                    EEPROM.EEPROMAddress.Profile5Macro2[i] = EEPROM.EEPROMAddress.ProfileMacro2[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro2[6 + i];
                                }
                                // Byte 5 = 16 keeps eight characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro2[0].ToString();
                            }
                            else
                            {
                                // Cache path: ProfileMacro2 is overwritten with Profile5Macro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro2.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile5Macro2[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro2[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro2[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro2[0].ToString();
                            }
                            break;
                        // Profile 5, button 2 uses Profile5Macro3 and the shared ProfileMacro3.
                        case 2:
                            // Load check on byte 2 of Profile5Macro3.
                            if (EEPROM.EEPROMAddress.Profile5Macro3[2] == 0x00)
                            {
                                // Slot byte 2 + 4 * 8 = 34 when Define.NowProfile is 4.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro3.Length; i++)
                                {
                                    // Profile5Macro3 and ProfileMacro3 both receive the reply
                                    // bytes.
                                    EEPROM.EEPROMAddress.Profile5Macro3[i] = EEPROM.EEPROMAddress.ProfileMacro3[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro3[6 + i];
                                }
                                // Byte 5 = 20 keeps ten characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro3[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro3 mirrors Profile5Macro3.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro3.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile5Macro3[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro3[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro3[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro3[0].ToString();
                            }
                            break;
                        // Profile 5, button 3 uses Profile5Macro4 and the shared ProfileMacro4.
                        case 3:
                            // Load check on byte 2 of Profile5Macro4.
                            if (EEPROM.EEPROMAddress.Profile5Macro4[2] == 0x00)
                            {
                                // Slot byte 3 + 4 * 8 = 35 when Define.NowProfile is 4.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro4.Length; i++)
                                {
                                    // Fills both arrays for button 3 from the reply.
                                    EEPROM.EEPROMAddress.Profile5Macro4[i] = EEPROM.EEPROMAddress.ProfileMacro4[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro4[6 + i];
                                }
                                // Byte 5 = 22 keeps 11 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro4[0].ToString();
                            }
                            else
                            {
                                // ProfileMacro4 is refreshed from the cached Profile5Macro4.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro4.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile5Macro4[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro4[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro4[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro4[0].ToString();
                            }
                            break;
                        // Profile 5, button 4 uses Profile5Macro5 and the shared ProfileMacro5.
                        case 4:
                            // Load check on byte 2 of Profile5Macro5.
                            if (EEPROM.EEPROMAddress.Profile5Macro5[2] == 0x00)
                            {
                                // Slot byte 4 + 4 * 8 = 36 when Define.NowProfile is 4.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro5.Length; i++)
                                {
                                    // Reply bytes go into Profile5Macro5 and ProfileMacro5.
                                    EEPROM.EEPROMAddress.Profile5Macro5[i] = EEPROM.EEPROMAddress.ProfileMacro5[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro5[6 + i];
                                }
                                // Byte 5 = 24 keeps 12 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro5[0].ToString();
                            }
                            else
                            {
                                // Cache hit: ProfileMacro5 takes Profile5Macro5's bytes.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro5.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile5Macro5[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro5[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro5[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro5[0].ToString();
                            }
                            break;
                        // Profile 5, button 5 uses Profile5Macro6 and the shared ProfileMacro6.
                        case 5:
                            // Load check on byte 2 of Profile5Macro6.
                            if (EEPROM.EEPROMAddress.Profile5Macro6[2] == 0x00)
                            {
                                // Slot byte 5 + 4 * 8 = 37 when Define.NowProfile is 4.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro6.Length; i++)
                                {
                                    // Fills Profile5Macro6 and ProfileMacro6 from the reply.
                                    EEPROM.EEPROMAddress.Profile5Macro6[i] = EEPROM.EEPROMAddress.ProfileMacro6[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro6[6 + i];
                                }
                                // Byte 5 = 26 keeps 13 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro6[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro6 mirrors Profile5Macro6.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro6.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile5Macro6[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro6[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro6[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro6[0].ToString();
                            }
                            break;
                        // Profile 5, button 6 uses Profile5Macro7 and the shared ProfileMacro7.
                        case 6:
                            // Load check on byte 2 of Profile5Macro7.
                            if (EEPROM.EEPROMAddress.Profile5Macro7[2] == 0x00)
                            {
                                // Slot byte 6 + 4 * 8 = 38 when Define.NowProfile is 4.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro7.Length; i++)
                                {
                                    // Profile5Macro7 and ProfileMacro7 receive the same reply
                                    // bytes.
                                    EEPROM.EEPROMAddress.Profile5Macro7[i] = EEPROM.EEPROMAddress.ProfileMacro7[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro7[6 + i];
                                }
                                // Byte 5 = 28 keeps 14 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro7[0].ToString();
                            }
                            else
                            {
                                // Cache path: ProfileMacro7 is overwritten from Profile5Macro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro7.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile5Macro7[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro7[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro7[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro7[0].ToString();
                            }
                            break;
                        // Profile 5, button 7 is the last cache of all, Profile5Macro8, mirrored
                        // into the shared ProfileMacro8.
                        case 7:
                            // Load check on byte 2 of Profile5Macro8.
                            if (EEPROM.EEPROMAddress.Profile5Macro8[2] == 0x00)
                            {
                                // Slot byte 7 + 4 * 8 = 39, the largest these cases produce when
                                // Define.NowProfile matches the case. The byte cast would only
                                // wrap for larger sums: 7 + 31 * 8 = 255 still fits, while 0 + 32
                                // * 8 = 256 becomes 0 in the default unchecked context.
                                reportBuffer = Functions.HIDSetFeature(new byte[] { 0x00, 0xC4, 0x0B, (byte)(ButtonNum + (Define.NowProfile * 8)), 0x00 }, Define.MouseDevice, Define.HIDDevice, 0x0805, 4, 0x00, 0x0805);
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro8.Length; i++)
                                {
                                    // Fills Profile5Macro8 and ProfileMacro8 from the reply.
                                    EEPROM.EEPROMAddress.Profile5Macro8[i] = EEPROM.EEPROMAddress.ProfileMacro8[i] = reportBuffer[i + 4];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro8[6 + i];
                                }
                                // Byte 5 = 30 keeps 15 characters.
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro8[5] / 2);
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro8[0].ToString();
                            }
                            else
                            {
                                // Cached: ProfileMacro8 mirrors Profile5Macro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro8.Length; i++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile5Macro8[i];
                                }

                                for (int i = 0; i < bufferMacro.Length; i++)
                                {
                                    bufferMacro[i] = EEPROM.EEPROMAddress.Profile5Macro8[6 + i];
                                }
                                Macro[0] = System.Text.Encoding.Unicode.GetString(bufferMacro).Remove(EEPROM.EEPROMAddress.Profile5Macro8[5] / 2);
                                // Byte 0 of Profile5Macro8, for example 9, is returned as "9".
                                Macro[1] = EEPROM.EEPROMAddress.Profile5Macro8[0].ToString();
                            }
                            // Leaves the inner switch for profile 5.
                            break;
                    }
                    // Ends the profile 5 block; any NowProfile outside 0 to 4 arrives here having
                    // done nothing.
                    break;
            }
            // Returns the name and byte-0 pair. If no case matched, the pair is unchanged and no
            // shared array was touched.
            return Macro;
        }

        #endregion
    }
}
