/*
 * Loads the stored macro for one button of one profile and returns two strings: a decoded name and
 * byte 0 of the stored data in decimal. THERONGetMacro uses two nested switches to pick one of
 * forty-five per-profile arrays (five profiles × nine buttons). When bytes 2 and 6 of that array
 * are both zero, it fills indices 5 to 45 from the device, using one SetFeature and one GetFeature
 * call per byte. Otherwise it uses the array as it stands. Either way the same bytes go into the
 * ProfileMacro array for that button number, which all five profiles share. After a call, that
 * array holds the chosen profile's data. The name comes from bytes 6 to 39 decoded as UTF-16 and
 * cut to byte 5 divided by two characters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.Windows;

namespace MainPage
{
    partial class Functions
    {
        #region 巨集讀取

        /// <summary>
        /// Returns a two-element array. Element 0 is the name text taken from the selected
        /// per-profile array, and element 1 is byte 0 of that array as a decimal string. NowProfile
        /// selects a profile from 0 to 4 and ButtonNum a button from 0 to 8. Together they fix the
        /// 16-bit number sent to the device on each pass: 12288 + 48 × (ButtonNum + 9 × NowProfile)
        /// + i. Values outside those ranges match no case, change no array and return the two empty
        /// strings set up below.
        /// </summary>
        internal static string[] THERONGetMacro(int NowProfile, int ButtonNum)
        {
            // Scratch buffer for the name. Its 34 bytes are copied from indices 6 to 39 of the
            // selected cache array, and Encoding.Unicode decodes them as 17 UTF-16 little-endian
            // characters. One buffer serves whichever of the 45 cases runs, and every case
            // overwrites all 34 bytes before decoding, so nothing carries over from another case.
            byte[] temp = new byte[34];
            // Both result slots start as empty strings. Element 0 stays empty when Remove throws
            // and the catch swallows the exception. Both stay empty when NowProfile or ButtonNum
            // falls outside the handled ranges, because no case then assigns them.
            string[] MName = { "", "" };

            // Outer switch on the profile index. Each of its five cases repeats the same
            // nine-button block and differs only in which ProfileNMacroM arrays it reads. The
            // ProfileMacro1 to ProfileMacro9 targets are the same in every profile and depend on
            // the button alone, so loading profile 2 overwrites what profile 1 put there.
            switch (NowProfile)
            {
                #region 巨集讀取-Profile1

                // Profile index 0 covers slots 0 to 8 in the numbering 9 × NowProfile + ButtonNum.
                // The numbers it sends therefore start at 12288 (0x3000) and rise by 48 for each
                // button, up to 12672 (0x3180) for button 8.
                case 0:
                    // Inner switch on the button index. Only 0 to 8 are handled; any other value
                    // skips every case and leaves MName and all arrays unchanged, and the outer
                    // break then ends the profile case.
                    switch (ButtonNum)
                    {
                        //巨集讀取-P1-B1
                        case 0:
                            // Chooses between a device read and a plain cache copy. The device is
                            // read only when byte 2 and byte 6 of the cache are both zero. For
                            // example, byte 2 = 0 with byte 6 = 0x41 skips the read, and byte 2 =
                            // 3 with byte 6 = 0 also skips it. The loop below writes indices 5 to
                            // 45 and never index 2. So if a fetch leaves byte 6 at zero, the next
                            // call reads the device again.
                            if (EEPROM.EEPROMAddress.Profile1Macro1[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro1[6] == 0)
                            {
                                // Runs 41 times, from i = 0 to 40 inclusive, and handles one byte
                                // per pass. Each byte lands at index i + 5, so both arrays must
                                // hold at least 46 elements (indices up to 45). Otherwise the last
                                // pass throws IndexOutOfRangeException.
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Builds the five-byte request. Byte 0 is 0x00, byte 1 is the
                                    // constant 0xDF and byte 3 is zero. Bytes 2 and 4 carry the
                                    // low and high halves of 12288 + 48 × (ButtonNum + 9 ×
                                    // NowProfile) + i. For profile 0, button 0, that number runs
                                    // from 12288 (0x3000, sent as 0x00 then 0x30) to 12328
                                    // (0x3028, sent as 0x28 then 0x30). The + 0 term adds nothing.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    // Reads the reply right after the request. The code takes
                                    // element 2 of the returned array as the value for the number
                                    // just sent. So on each pass SetFeature must come before
                                    // GetFeature, and the reply needs at least three elements.
                                    // Exceptions from either call are outside any try block and
                                    // leave the method. Bytes stored by earlier passes stay in
                                    // both arrays.
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    // Cache index is i + 5, so the 41 bytes fill indices 5 to 45.
                                    // Index 5 is the byte whose half sets the name length below,
                                    // and 6 to 39 are the name bytes. Indices 40 to 45 are stored
                                    // in both arrays, but this method does not decode them.
                                    EEPROM.EEPROMAddress.Profile1Macro1[i + 5] = GetTemp[2];
                                    // The working array receives the same bytes. Elements 0 to 4
                                    // of the cache are not read from the device; after this loop
                                    // the working array takes them from the cache.
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = GetTemp[2];
                                }
                                for (int m = 0; m < 5; m++)
                                {
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile1Macro1[m];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    // Copies cache indices 6 to 39 into temp. In this branch the
                                    // device loop has just written those indices, so the name
                                    // reflects the fresh read rather than the earlier cache
                                    // contents.
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro1[6 + i];
                                }

                                // Only the Remove call below is expected to throw. String.Remove
                                // raises ArgumentOutOfRangeException, a SystemException, when its
                                // start index lies past the end of the string. The empty catch
                                // then leaves MName[0] as the empty string it started with, and
                                // execution continues to MName[1].
                                try
                                {
                                    // The 34 bytes decode to 17 characters, and Remove keeps the
                                    // first cache[5] / 2 of them. With cache[5] = 10 the name is 5
                                    // characters (10 bytes). With cache[5] = 11 it is also 5,
                                    // because integer division drops the odd byte. With cache[5] =
                                    // 0 it is the empty string.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Byte 0 of the cache formatted in decimal, so a stored 0x10 comes
                                // back as 16. The device loop above never writes index 0, so this
                                // value is whatever the cache held before the call.
                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro1[0].ToString();
                            }
                            else
                            {
                                // Cache branch. It copies every element of the cache into the
                                // working array by index and never contacts the device. The loop
                                // bound is the cache length, so the working array must be at least
                                // that long or the copy throws IndexOutOfRangeException. Indices 0
                                // to 4 travel in the same loop as the rest.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro1.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile1Macro1[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    // Same name extraction as the device branch. Here the bytes
                                    // come from the cache exactly as it stood when the method was
                                    // entered.
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro1[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 36, 36 / 2 = 18 lies past the end of the
                                    // 17-character string. Remove throws, the catch swallows it
                                    // and MName[0] stays empty.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // A stored 3 returns as the text 3. Unlike MName[0], this step
                                // sits outside the try, so it runs on both branches even when the
                                // name decoding fails.
                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro1[0].ToString();
                            }
                            break;
                        //巨集讀取-P1-B2
                        case 1:
                            // For profile 0, button 1, Profile1Macro2 is the cache and
                            // ProfileMacro2 the working array. The same zero test on bytes 2 and 6
                            // picks the branch: a device read when both are zero, a plain copy
                            // otherwise.
                            if (EEPROM.EEPROMAddress.Profile1Macro2[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro2[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // With ButtonNum 1 and NowProfile 0 the number is 12288 + 48 =
                                    // 12336 (0x3030) plus i. The first request carries 0x30, 0x00,
                                    // 0x30 in bytes 2 to 4. The last, at 12376 (0x3058), carries
                                    // 0x58, 0x00, 0x30.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    // Byte 2 of each reply goes into both arrays at index i + 5. A
                                    // reply shorter than three elements would throw here, outside
                                    // the try below.
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro2[i + 5] = GetTemp[2];
                                    // This branch assigns indices 5 to 45 of ProfileMacro2. No
                                    // copy of indices 0 to 4 follows, unlike the loop after button
                                    // 0's device read.
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro2[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 8, Remove(4) keeps the first 4 characters,
                                    // made from the first 8 of the 34 name bytes.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro2[0].ToString();
                            }
                            else
                            {
                                // Copies all of Profile1Macro2 into ProfileMacro2 with no device
                                // traffic. ProfileMacro2 must be at least as long as
                                // Profile1Macro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro2.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile1Macro2[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro2[6 + i];
                                }

                                try
                                {
                                    // An odd length byte such as 7 gives 7 / 2 = 3, so the name
                                    // keeps 3 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro2[0].ToString();
                            }
                            break;
                        //巨集讀取-P1-B3
                        case 2:
                            // Profile 0, button 2 pairs the cache Profile1Macro3 with the working
                            // array ProfileMacro3. The device is read only if bytes 2 and 6 of
                            // Profile1Macro3 are both zero.
                            if (EEPROM.EEPROMAddress.Profile1Macro3[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro3[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 2 gives 12288 + 96 = 12384 (0x3060). The 41 requests
                                    // run from 0x3060 to 0x3088 (12424), so bytes 2 and 4 carry
                                    // 0x60..0x88 and a constant 0x30. Numbers 12425 to 12431 fall
                                    // in the 48-wide gap before the next slot and are never
                                    // requested.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro3[i + 5] = GetTemp[2];
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    // These name bytes came from passes i = 1 to 34 of the loop,
                                    // since cache index 6 + k was filled at pass i = k + 1.
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro3[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 20, Remove(10) keeps 10 characters decoded
                                    // from the first 20 name bytes.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro3[0].ToString();
                            }
                            else
                            {
                                // Cache-only path: every byte of Profile1Macro3, header indices
                                // included, is mirrored into ProfileMacro3.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro3.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile1Macro3[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro3[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile1Macro3[0]; the value 255 returns as 255.
                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro3[0].ToString();
                            }
                            break;
                        //巨集讀取-P1-B4
                        case 3:
                            // Profile 0, button 3 reads Profile1Macro4 and feeds ProfileMacro4.
                            if (EEPROM.EEPROMAddress.Profile1Macro4[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro4[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 3 gives 12288 + 144 = 12432 (0x3090). The passes cover
                                    // 0x3090 through 0x30B8 (12472), and the high byte stays 0x30
                                    // throughout because 0x90 + 40 = 0xB8 does not pass 0xFF.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro4[i + 5] = GetTemp[2];
                                    // Only indices 5 to 45 of ProfileMacro4 are assigned in this
                                    // branch.
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro4[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 2, Remove(1) leaves a single character built
                                    // from name bytes 0 and 1.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Byte 0 of the cache is outside the 5 to 45 range the loop
                                // writes, so the device read does not change this result.
                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro4[0].ToString();
                            }
                            else
                            {
                                // Plain copy of Profile1Macro4 into ProfileMacro4, one element per
                                // index up to the cache length.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro4.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile1Macro4[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro4[6 + i];
                                }

                                try
                                {
                                    // A length byte of 255 gives 127, far past 17 characters.
                                    // Remove throws and the name comes back empty.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro4[0].ToString();
                            }
                            break;
                        //巨集讀取-P1-B5
                        case 4:
                            // Profile 0, button 4 uses Profile1Macro5 as cache and ProfileMacro5
                            // as working array.
                            if (EEPROM.EEPROMAddress.Profile1Macro5[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro5[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 4 gives 12288 + 192 = 12480 (0x30C0). Requests go from
                                    // 0x30C0 to 0x30E8 (12520), with the high byte 0x30 on every
                                    // pass.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    // The stored byte comes from GetTemp[2]. The other elements of
                                    // each reply are not kept.
                                    EEPROM.EEPROMAddress.Profile1Macro5[i + 5] = GetTemp[2];
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro5[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 16, Remove(8) keeps 8 characters from the
                                    // first 16 name bytes.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro5[0].ToString();
                            }
                            else
                            {
                                // Copies Profile1Macro5 element by element into ProfileMacro5.
                                // Nothing is fetched, so a non-zero byte 2 or byte 6 means the
                                // stored bytes are used as they are.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro5.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile1Macro5[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro5[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of Profile1Macro5[0]; a stored 0 returns as 0, not
                                // as an empty string.
                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro5[0].ToString();
                            }
                            break;
                        //巨集讀取-P1-B6
                        case 5:
                            // Profile 0, button 5 uses Profile1Macro6 and ProfileMacro6.
                            if (EEPROM.EEPROMAddress.Profile1Macro6[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro6[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 5 gives 12288 + 240 = 12528 (0x30F0), the first slot
                                    // whose 41 numbers cross a high-byte boundary. At i = 15 the
                                    // number is 0x30FF (low 0xFF, high 0x30). At i = 16 it is
                                    // 0x3100 (low 0x00, high 0x31). The last pass sends 0x3118
                                    // (12568).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro6[i + 5] = GetTemp[2];
                                    // ProfileMacro6 receives indices 5 to 45 here; its indices 0
                                    // to 4 are not assigned in this branch.
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro6[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 6, Remove(3) keeps 3 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro6[0].ToString();
                            }
                            else
                            {
                                // Full-length copy from Profile1Macro6 into ProfileMacro6, with no
                                // device calls.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro6.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile1Macro6[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro6[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile1Macro6[0]; this line sits outside the
                                // try, so it runs whether or not Remove failed.
                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro6[0].ToString();
                            }
                            break;
                        //巨集讀取-P1-B7
                        case 6:
                            // Profile 0, button 6 uses Profile1Macro7 as cache and ProfileMacro7
                            // as working array.
                            if (EEPROM.EEPROMAddress.Profile1Macro7[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro7[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 6 gives 12288 + 288 = 12576 (0x3120). The 41 requests
                                    // span 0x3120 to 0x3148 (12616), with high byte 0x31 on every
                                    // pass.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro7[i + 5] = GetTemp[2];
                                    // Stores the same reply byte in the working array, at the same
                                    // index as in the cache.
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro7[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 12, Remove(6) keeps the first 6 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro7[0].ToString();
                            }
                            else
                            {
                                // Copies all elements of Profile1Macro7 to ProfileMacro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro7.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile1Macro7[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro7[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 40, 40 / 2 = 20 exceeds the 17 decoded
                                    // characters. The exception is caught and MName[0] stays
                                    // empty.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro7[0].ToString();
                            }
                            break;
                        //巨集讀取-P1-B8
                        case 7:
                            // Profile 0, button 7 pairs Profile1Macro8 with ProfileMacro8.
                            if (EEPROM.EEPROMAddress.Profile1Macro8[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro8[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 7 gives 12288 + 336 = 12624 (0x3150). Requests run from
                                    // 0x3150 to 0x3178 (12664), sending low bytes 0x50..0x78 with
                                    // high byte 0x31.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro8[i + 5] = GetTemp[2];
                                    // The loop assigns indices 5 to 45 of ProfileMacro8; earlier
                                    // indices are left as they were.
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro8[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 30, Remove(15) keeps 15 of the 17 decoded
                                    // characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro8[0].ToString();
                            }
                            else
                            {
                                // Cache-only branch for this button: Profile1Macro8 is mirrored
                                // into ProfileMacro8 in full.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro8.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile1Macro8[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro8[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // A stored 9 comes back as the text 9.
                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro8[0].ToString();
                            }
                            break;
                        //巨集讀取-P1-B9
                        case 8:
                            // Profile 0, button 8 is the last button of the first profile. It uses
                            // Profile1Macro9 and ProfileMacro9.
                            if (EEPROM.EEPROMAddress.Profile1Macro9[2] == 0 && EEPROM.EEPROMAddress.Profile1Macro9[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 8 gives 12288 + 384 = 12672 (0x3180). The final pass
                                    // sends 12712 (0x31A8), and profile 1's first slot begins 48
                                    // numbers after 0x3180, at 0x31B0.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile1Macro9[i + 5] = GetTemp[2];
                                    // ProfileMacro9 gets indices 5 to 45 from the reply bytes in
                                    // this branch.
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro9[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 32, Remove(16) keeps 16 characters, one
                                    // short of the full 17.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro9[0].ToString();
                            }
                            else
                            {
                                // Copies every element of Profile1Macro9 into ProfileMacro9.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile1Macro9.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro9[i] = EEPROM.EEPROMAddress.Profile1Macro9[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile1Macro9[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile1Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0, produced on both branches.
                                MName[1] = EEPROM.EEPROMAddress.Profile1Macro9[0].ToString();
                            }
                            break;
                    }
                    // Ends profile 0. Control reaches the return with MName filled only if the
                    // inner switch matched a button.
                    break;

                #endregion

                #region 巨集讀取-Profile2
                // Profile index 1 covers slots 9 to 17. Its numbers begin at 12288 + 48 × 9 =
                // 12720 (0x31B0). It writes the same ProfileMacro1..9 working arrays as profile 0.
                case 1:
                    // Same nine-case button switch as for profile 0, now reading the
                    // Profile2MacroN caches.
                    switch (ButtonNum)
                    {
                        //巨集讀取-P2-B1
                        case 0:
                            // Profile 1, button 0 uses Profile2Macro1 as cache and shares
                            // ProfileMacro1 with every other profile's button 0. The branch is
                            // chosen by the zero test on bytes 2 and 6.
                            if (EEPROM.EEPROMAddress.Profile2Macro1[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro1[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 9 gives 12720 (0x31B0). The passes send 0x31B0 through
                                    // 0x31D8 (12760), with high byte 0x31.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro1[i + 5] = GetTemp[2];
                                    // Bytes land in ProfileMacro1 at the same index i + 5 as in
                                    // the cache.
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = GetTemp[2];
                                }
                                for (int m = 0; m < 5; m++)
                                {
                                    // As for every button 0, indices 0 to 4 are copied from the
                                    // cache after the loop. This completes ProfileMacro1's header
                                    // from Profile2Macro1, since the device loop does not touch
                                    // those indices.
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile2Macro1[m];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro1[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 14, Remove(7) keeps 7 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro1[0].ToString();
                            }
                            else
                            {
                                // Copies Profile2Macro1 into ProfileMacro1 in full. This replaces
                                // whatever another profile's button 0 left there.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro1.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile2Macro1[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro1[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile2Macro1[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro1[0].ToString();
                            }
                            break;
                        //巨集讀取-P2-B2
                        case 1:
                            // Profile 1, button 1 reads Profile2Macro2 and writes ProfileMacro2.
                            if (EEPROM.EEPROMAddress.Profile2Macro2[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro2[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 10 gives 12288 + 480 = 12768 (0x31E0). Its numbers
                                    // cross a high-byte boundary: i = 31 sends 0x31FF and i = 32
                                    // sends 0x3200 (low 0x00, high 0x32). The last pass sends
                                    // 0x3208 (12808).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro2[i + 5] = GetTemp[2];
                                    // Only indices 5 to 45 of ProfileMacro2 are set in this
                                    // branch.
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro2[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 4, Remove(2) keeps 2 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro2[0].ToString();
                            }
                            else
                            {
                                // Plain copy of Profile2Macro2 into ProfileMacro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro2.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile2Macro2[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro2[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of Profile2Macro2[0]; 0x0A comes back as 10.
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro2[0].ToString();
                            }
                            break;
                        //巨集讀取-P2-B3
                        case 2:
                            // Profile 1, button 2 reads Profile2Macro3 and writes ProfileMacro3.
                            if (EEPROM.EEPROMAddress.Profile2Macro3[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro3[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 11 gives 12288 + 528 = 12816 (0x3210). The first
                                    // request carries 0x10, 0x00, 0x32 in bytes 2 to 4. The last,
                                    // 12856 (0x3238), carries 0x38, 0x00, 0x32.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro3[i + 5] = GetTemp[2];
                                    // Index 5 through 45 of ProfileMacro3 are written from the
                                    // replies.
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro3[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 1, Remove(0) gives an empty name, the same
                                    // as a length byte of 0.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro3[0].ToString();
                            }
                            else
                            {
                                // Copies Profile2Macro3 to ProfileMacro3 with no device traffic.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro3.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile2Macro3[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro3[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro3[0].ToString();
                            }
                            break;
                        //巨集讀取-P2-B4
                        case 3:
                            // Profile 1, button 3 pairs Profile2Macro4 with ProfileMacro4.
                            if (EEPROM.EEPROMAddress.Profile2Macro4[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro4[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 12 gives 12288 + 576 = 12864 (0x3240). Requests run to
                                    // 0x3268 (12904), with high byte 0x32 throughout.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro4[i + 5] = GetTemp[2];
                                    // ProfileMacro4 receives indices 5 to 45 here.
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro4[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 18, Remove(9) keeps 9 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro4[0].ToString();
                            }
                            else
                            {
                                // Mirrors Profile2Macro4 into ProfileMacro4 element by element.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro4.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile2Macro4[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro4[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of Profile2Macro4[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro4[0].ToString();
                            }
                            break;
                        //巨集讀取-P2-B5
                        case 4:
                            // Profile 1, button 4 pairs Profile2Macro5 with ProfileMacro5.
                            if (EEPROM.EEPROMAddress.Profile2Macro5[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro5[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 13 gives 12288 + 624 = 12912 (0x3270). The last pass
                                    // sends 0x3298 (12952); low bytes run 0x70..0x98.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro5[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro5 at i + 5.
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro5[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 24, Remove(12) keeps 12 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro5[0].ToString();
                            }
                            else
                            {
                                // Full copy from Profile2Macro5 into ProfileMacro5.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro5.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile2Macro5[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro5[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of the cache's byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro5[0].ToString();
                            }
                            break;
                        //巨集讀取-P2-B6
                        case 5:
                            // Profile 1, button 5 pairs Profile2Macro6 with ProfileMacro6.
                            if (EEPROM.EEPROMAddress.Profile2Macro6[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro6[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 14 gives 12288 + 672 = 12960 (0x32A0). Requests end at
                                    // 0x32C8 (13000).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro6[i + 5] = GetTemp[2];
                                    // ProfileMacro6 gets indices 5 to 45 in this branch.
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro6[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 28, Remove(14) keeps 14 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro6[0].ToString();
                            }
                            else
                            {
                                // Copies Profile2Macro6 into ProfileMacro6.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro6.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile2Macro6[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro6[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile2Macro6[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro6[0].ToString();
                            }
                            break;
                        //巨集讀取-P2-B7
                        case 6:
                            // Profile 1, button 6 pairs Profile2Macro7 with ProfileMacro7.
                            if (EEPROM.EEPROMAddress.Profile2Macro7[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro7[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 15 gives 12288 + 720 = 13008 (0x32D0). The last pass
                                    // sends 0x32F8 (13048), just short of a high-byte change.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro7[i + 5] = GetTemp[2];
                                    // Stores the same reply byte in ProfileMacro7.
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro7[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 3, 3 / 2 = 1, so one character is kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro7[0].ToString();
                            }
                            else
                            {
                                // Copies all of Profile2Macro7 into ProfileMacro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro7.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile2Macro7[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro7[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro7[0].ToString();
                            }
                            break;
                        //巨集讀取-P2-B8
                        case 7:
                            // Profile 1, button 7 pairs Profile2Macro8 with ProfileMacro8.
                            if (EEPROM.EEPROMAddress.Profile2Macro8[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro8[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 16 gives 12288 + 768 = 13056 (0x3300). The first
                                    // request sends low 0x00, high 0x33, and the last sends 0x3328
                                    // (13096).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro8[i + 5] = GetTemp[2];
                                    // ProfileMacro8 indices 5 to 45 come from the replies.
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro8[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 22, Remove(11) keeps 11 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro8[0].ToString();
                            }
                            else
                            {
                                // Copies Profile2Macro8 into ProfileMacro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro8.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile2Macro8[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro8[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile2Macro8[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro8[0].ToString();
                            }
                            break;
                        //巨集讀取-P2-B9
                        case 8:
                            // Profile 1, button 8 pairs Profile2Macro9 with ProfileMacro9.
                            if (EEPROM.EEPROMAddress.Profile2Macro9[2] == 0 && EEPROM.EEPROMAddress.Profile2Macro9[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 17 gives 12288 + 816 = 13104 (0x3330). Requests run to
                                    // 0x3358 (13144).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile2Macro9[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro9 at i + 5.
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro9[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 26, Remove(13) keeps 13 characters.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro9[0].ToString();
                            }
                            else
                            {
                                // Copies Profile2Macro9 into ProfileMacro9.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile2Macro9.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro9[i] = EEPROM.EEPROMAddress.Profile2Macro9[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile2Macro9[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile2Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile2Macro9[0].ToString();
                            }
                            break;
                    }
                    // Ends profile 1.
                    break;

                #endregion

                #region 巨集讀取-Profile3
                // Profile index 2 covers slots 18 to 26. Its numbers start at 12288 + 864 = 13152
                // (0x3360).
                case 2:
                    // Button switch for profile 2, reading the Profile3MacroN caches.
                    switch (ButtonNum)
                    {
                        //巨集讀取-P3-B1
                        case 0:
                            // Profile 2, button 0 uses Profile3Macro1 and the shared
                            // ProfileMacro1.
                            if (EEPROM.EEPROMAddress.Profile3Macro1[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro1[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 18 gives 13152 (0x3360). The 41 requests run to 0x3388
                                    // (13192), with high byte 0x33.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro1[i + 5] = GetTemp[2];
                                    // ProfileMacro1 gets the same byte at i + 5.
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = GetTemp[2];
                                }
                                for (int m = 0; m < 5; m++)
                                {
                                    // Copies header indices 0 to 4 of Profile3Macro1 into
                                    // ProfileMacro1 after the loop, which never writes them.
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile3Macro1[m];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro1[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 34, Remove(17) is asked for; with 35 the
                                    // result is the same. A length byte of 36 or more throws and
                                    // yields an empty name.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro1[0].ToString();
                            }
                            else
                            {
                                // Copies Profile3Macro1 into ProfileMacro1.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro1.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile3Macro1[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro1[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile3Macro1[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro1[0].ToString();
                            }
                            break;
                        //巨集讀取-P3-B2
                        case 1:
                            // Profile 2, button 1 pairs Profile3Macro2 with ProfileMacro2.
                            if (EEPROM.EEPROMAddress.Profile3Macro2[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro2[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 19 gives 12288 + 912 = 13200 (0x3390). Requests end at
                                    // 0x33B8 (13240).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro2[i + 5] = GetTemp[2];
                                    // ProfileMacro2 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro2[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 10, five characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro2[0].ToString();
                            }
                            else
                            {
                                // Mirrors Profile3Macro2 into ProfileMacro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro2.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile3Macro2[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro2[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro2[0].ToString();
                            }
                            break;
                        //巨集讀取-P3-B3
                        case 2:
                            // Profile 2, button 2 pairs Profile3Macro3 with ProfileMacro3.
                            if (EEPROM.EEPROMAddress.Profile3Macro3[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro3[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 20 gives 12288 + 960 = 13248 (0x33C0). The last request
                                    // sends 0x33E8 (13288).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro3[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro3.
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro3[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 8, four characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro3[0].ToString();
                            }
                            else
                            {
                                // Copies Profile3Macro3 into ProfileMacro3.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro3.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile3Macro3[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro3[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile3Macro3[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro3[0].ToString();
                            }
                            break;
                        //巨集讀取-P3-B4
                        case 3:
                            // Profile 2, button 3 pairs Profile3Macro4 with ProfileMacro4.
                            if (EEPROM.EEPROMAddress.Profile3Macro4[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro4[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 21 gives 12288 + 1008 = 13296 (0x33F0). Its range
                                    // crosses into high byte 0x34: i = 15 sends 0x33FF, i = 16
                                    // sends 0x3400 (13312), and the last pass sends 0x3418
                                    // (13336).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro4[i + 5] = GetTemp[2];
                                    // ProfileMacro4 receives indices 5 to 45 here.
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro4[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 12, six characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro4[0].ToString();
                            }
                            else
                            {
                                // Copies Profile3Macro4 into ProfileMacro4.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro4.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile3Macro4[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro4[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro4[0].ToString();
                            }
                            break;
                        //巨集讀取-P3-B5
                        case 4:
                            // Profile 2, button 4 pairs Profile3Macro5 with ProfileMacro5.
                            if (EEPROM.EEPROMAddress.Profile3Macro5[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro5[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 22 gives 12288 + 1056 = 13344 (0x3420). Requests run to
                                    // 0x3448 (13384).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro5[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro5.
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro5[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 6, three characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro5[0].ToString();
                            }
                            else
                            {
                                // Copies Profile3Macro5 into ProfileMacro5.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro5.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile3Macro5[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro5[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile3Macro5[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro5[0].ToString();
                            }
                            break;
                        //巨集讀取-P3-B6
                        case 5:
                            // Profile 2, button 5 pairs Profile3Macro6 with ProfileMacro6.
                            if (EEPROM.EEPROMAddress.Profile3Macro6[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro6[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 23 gives 12288 + 1104 = 13392 (0x3450). The last pass
                                    // sends 0x3478 (13432).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro6[i + 5] = GetTemp[2];
                                    // ProfileMacro6 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro6[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 100, 50 exceeds 17 characters. Remove throws
                                    // and the name stays empty.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro6[0].ToString();
                            }
                            else
                            {
                                // Copies Profile3Macro6 into ProfileMacro6.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro6.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile3Macro6[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro6[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro6[0].ToString();
                            }
                            break;
                        //巨集讀取-P3-B7
                        case 6:
                            // Profile 2, button 6 pairs Profile3Macro7 with ProfileMacro7.
                            if (EEPROM.EEPROMAddress.Profile3Macro7[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro7[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 24 gives 12288 + 1152 = 13440 (0x3480). Requests end at
                                    // 0x34A8 (13480).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro7[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro7.
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro7[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 16, eight characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro7[0].ToString();
                            }
                            else
                            {
                                // Copies Profile3Macro7 into ProfileMacro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro7.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile3Macro7[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro7[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile3Macro7[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro7[0].ToString();
                            }
                            break;
                        //巨集讀取-P3-B8
                        case 7:
                            // Profile 2, button 7 pairs Profile3Macro8 with ProfileMacro8.
                            if (EEPROM.EEPROMAddress.Profile3Macro8[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro8[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 25 gives 12288 + 1200 = 13488 (0x34B0). The last pass
                                    // sends 0x34D8 (13528).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro8[i + 5] = GetTemp[2];
                                    // ProfileMacro8 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro8[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 20, ten characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro8[0].ToString();
                            }
                            else
                            {
                                // Copies Profile3Macro8 into ProfileMacro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro8.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile3Macro8[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro8[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro8[0].ToString();
                            }
                            break;
                        //巨集讀取-P3-B9
                        case 8:
                            // Profile 2, button 8 pairs Profile3Macro9 with ProfileMacro9.
                            if (EEPROM.EEPROMAddress.Profile3Macro9[2] == 0 && EEPROM.EEPROMAddress.Profile3Macro9[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 26 gives 12288 + 1248 = 13536 (0x34E0). i = 31 sends
                                    // 0x34FF and i = 32 sends 0x3500 (13568, low 0x00, high 0x35).
                                    // The last pass sends 0x3508 (13576).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile3Macro9[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro9.
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro9[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 2, one character is kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro9[0].ToString();
                            }
                            else
                            {
                                // Copies Profile3Macro9 into ProfileMacro9.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile3Macro9.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro9[i] = EEPROM.EEPROMAddress.Profile3Macro9[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile3Macro9[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile3Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile3Macro9[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile3Macro9[0].ToString();
                            }
                            break;
                    }
                    // Ends profile 2.
                    break;

                #endregion

                #region 巨集讀取-Profile4
                // Profile index 3 covers slots 27 to 35. Its numbers start at 12288 + 1296 = 13584
                // (0x3510).
                case 3:
                    // Button switch for profile 3, reading the Profile4MacroN caches.
                    switch (ButtonNum)
                    {
                        //巨集讀取-P4-B1
                        case 0:
                            // Profile 3, button 0 uses Profile4Macro1 and the shared
                            // ProfileMacro1.
                            if (EEPROM.EEPROMAddress.Profile4Macro1[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro1[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 27 gives 13584 (0x3510). The passes run to 0x3538
                                    // (13624).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro1[i + 5] = GetTemp[2];
                                    // ProfileMacro1 gets the same byte at i + 5.
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = GetTemp[2];
                                }
                                for (int m = 0; m < 5; m++)
                                {
                                    // Fills ProfileMacro1 indices 0 to 4 from Profile4Macro1,
                                    // which the device loop leaves untouched.
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile4Macro1[m];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro1[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 0, Remove(0) returns an empty string, so an
                                    // all-zero length byte yields no name.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro1[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro1 into ProfileMacro1.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro1.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile4Macro1[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro1[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro1[0].ToString();
                            }
                            break;
                        //巨集讀取-P4-B2
                        case 1:
                            // Profile 3, button 1 pairs Profile4Macro2 with ProfileMacro2.
                            if (EEPROM.EEPROMAddress.Profile4Macro2[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro2[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 28 gives 12288 + 1344 = 13632 (0x3540). Requests end at
                                    // 0x3568 (13672).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro2[i + 5] = GetTemp[2];
                                    // ProfileMacro2 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro2[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 14, seven characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro2[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro2 into ProfileMacro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro2.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile4Macro2[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro2[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of Profile4Macro2[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro2[0].ToString();
                            }
                            break;
                        //巨集讀取-P4-B3
                        case 2:
                            // Profile 3, button 2 pairs Profile4Macro3 with ProfileMacro3.
                            if (EEPROM.EEPROMAddress.Profile4Macro3[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro3[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 29 gives 12288 + 1392 = 13680 (0x3570). The last pass
                                    // sends 0x3598 (13720).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro3[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro3.
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro3[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 9, four characters are kept; the ninth byte
                                    // is dropped by integer division.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro3[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro3 into ProfileMacro3.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro3.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile4Macro3[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro3[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro3[0].ToString();
                            }
                            break;
                        //巨集讀取-P4-B4
                        case 3:
                            // Profile 3, button 3 pairs Profile4Macro4 with ProfileMacro4.
                            if (EEPROM.EEPROMAddress.Profile4Macro4[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro4[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 30 gives 12288 + 1440 = 13728 (0x35A0). Requests run to
                                    // 0x35C8 (13768).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro4[i + 5] = GetTemp[2];
                                    // ProfileMacro4 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro4[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 24, twelve characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro4[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro4 into ProfileMacro4.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro4.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile4Macro4[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro4[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile4Macro4[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro4[0].ToString();
                            }
                            break;
                        //巨集讀取-P4-B5
                        case 4:
                            // Profile 3, button 4 pairs Profile4Macro5 with ProfileMacro5.
                            if (EEPROM.EEPROMAddress.Profile4Macro5[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro5[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 31 gives 12288 + 1488 = 13776 (0x35D0). The last pass
                                    // sends 0x35F8 (13816).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro5[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro5.
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro5[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 30, fifteen characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro5[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro5 into ProfileMacro5.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro5.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile4Macro5[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro5[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro5[0].ToString();
                            }
                            break;
                        //巨集讀取-P4-B6
                        case 5:
                            // Profile 3, button 5 pairs Profile4Macro6 with ProfileMacro6.
                            if (EEPROM.EEPROMAddress.Profile4Macro6[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro6[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 32 gives 12288 + 1536 = 13824 (0x3600). The first
                                    // request sends low 0x00, high 0x36, and the last sends 0x3628
                                    // (13864).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro6[i + 5] = GetTemp[2];
                                    // ProfileMacro6 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro6[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 4, two characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro6[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro6 into ProfileMacro6.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro6.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile4Macro6[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro6[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of Profile4Macro6[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro6[0].ToString();
                            }
                            break;
                        //巨集讀取-P4-B7
                        case 6:
                            // Profile 3, button 6 pairs Profile4Macro7 with ProfileMacro7.
                            if (EEPROM.EEPROMAddress.Profile4Macro7[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro7[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 33 gives 12288 + 1584 = 13872 (0x3630). Requests end at
                                    // 0x3658 (13912).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro7[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro7.
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro7[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 12, six characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro7[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro7 into ProfileMacro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro7.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile4Macro7[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro7[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro7[0].ToString();
                            }
                            break;
                        //巨集讀取-P4-B8
                        case 7:
                            // Profile 3, button 7 pairs Profile4Macro8 with ProfileMacro8.
                            if (EEPROM.EEPROMAddress.Profile4Macro8[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro8[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 34 gives 12288 + 1632 = 13920 (0x3660). The last pass
                                    // sends 0x3688 (13960).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro8[i + 5] = GetTemp[2];
                                    // ProfileMacro8 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro8[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 18, nine characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro8[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro8 into ProfileMacro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro8.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile4Macro8[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro8[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile4Macro8[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro8[0].ToString();
                            }
                            break;
                        //巨集讀取-P4-B9
                        case 8:
                            // Profile 3, button 8 pairs Profile4Macro9 with ProfileMacro9.
                            if (EEPROM.EEPROMAddress.Profile4Macro9[2] == 0 && EEPROM.EEPROMAddress.Profile4Macro9[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 35 gives 12288 + 1680 = 13968 (0x3690). Requests run to
                                    // 0x36B8 (14008).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile4Macro9[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro9.
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro9[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 22, eleven characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro9[0].ToString();
                            }
                            else
                            {
                                // Copies Profile4Macro9 into ProfileMacro9.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile4Macro9.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro9[i] = EEPROM.EEPROMAddress.Profile4Macro9[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile4Macro9[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile4Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile4Macro9[0].ToString();
                            }
                            break;
                    }
                    // Ends profile 3.
                    break;

                #endregion

                #region 巨集讀取-Profile5

                // Profile index 4 is the last handled profile and covers slots 36 to 44. Its
                // numbers start at 12288 + 1728 = 14016 (0x36C0). The highest number any case
                // sends is 14440 (0x3868), so the high byte never exceeds 0x38 and the Byte casts
                // never drop bits.
                case 4:
                    // Button switch for profile 4, reading the Profile5MacroN caches.
                    switch (ButtonNum)
                    {
                        //巨集讀取-P5-B1
                        case 0:
                            // Profile 4, button 0 uses Profile5Macro1 and the shared
                            // ProfileMacro1.
                            if (EEPROM.EEPROMAddress.Profile5Macro1[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro1[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 36 gives 14016 (0x36C0). The passes run to 0x36E8
                                    // (14056).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro1[i + 5] = GetTemp[2];
                                    // ProfileMacro1 gets the same byte at i + 5.
                                    EEPROM.EEPROMAddress.ProfileMacro1[i + 5] = GetTemp[2];
                                }
                                for (int m = 0; m < 5; m++)
                                {
                                    // Brings ProfileMacro1 indices 0 to 4 in line with
                                    // Profile5Macro1 after the device loop.
                                    EEPROM.EEPROMAddress.ProfileMacro1[m] = EEPROM.EEPROMAddress.Profile5Macro1[m];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro1[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 26, thirteen characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro1[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro1 into ProfileMacro1.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro1.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro1[i] = EEPROM.EEPROMAddress.Profile5Macro1[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro1[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro1[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile5Macro1[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro1[0].ToString();
                            }
                            break;
                        //巨集讀取-P5-B2
                        case 1:
                            // Profile 4, button 1 pairs Profile5Macro2 with ProfileMacro2.
                            if (EEPROM.EEPROMAddress.Profile5Macro2[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro2[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 37 gives 12288 + 1776 = 14064 (0x36F0). i = 15 sends
                                    // 0x36FF and i = 16 sends 0x3700 (14080, high 0x37). The last
                                    // pass sends 0x3718 (14104).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro2[i + 5] = GetTemp[2];
                                    // ProfileMacro2 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro2[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro2[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 16, eight characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro2[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro2 into ProfileMacro2.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro2.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro2[i] = EEPROM.EEPROMAddress.Profile5Macro2[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro2[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro2[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro2[0].ToString();
                            }
                            break;
                        //巨集讀取-P5-B3
                        case 2:
                            // Profile 4, button 2 pairs Profile5Macro3 with ProfileMacro3.
                            if (EEPROM.EEPROMAddress.Profile5Macro3[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro3[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 38 gives 12288 + 1824 = 14112 (0x3720). Requests end at
                                    // 0x3748 (14152).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro3[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro3.
                                    EEPROM.EEPROMAddress.ProfileMacro3[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro3[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 6, three characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro3[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro3 into ProfileMacro3.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro3.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro3[i] = EEPROM.EEPROMAddress.Profile5Macro3[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro3[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro3[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of Profile5Macro3[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro3[0].ToString();
                            }
                            break;
                        //巨集讀取-P5-B4
                        case 3:
                            // Profile 4, button 3 pairs Profile5Macro4 with ProfileMacro4.
                            if (EEPROM.EEPROMAddress.Profile5Macro4[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro4[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 39 gives 12288 + 1872 = 14160 (0x3750). The last pass
                                    // sends 0x3778 (14200).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro4[i + 5] = GetTemp[2];
                                    // ProfileMacro4 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro4[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro4[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 20, ten characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro4[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro4 into ProfileMacro4.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro4.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro4[i] = EEPROM.EEPROMAddress.Profile5Macro4[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro4[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro4[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro4[0].ToString();
                            }
                            break;
                        //巨集讀取-P5-B5
                        case 4:
                            // Profile 4, button 4 pairs Profile5Macro5 with ProfileMacro5.
                            if (EEPROM.EEPROMAddress.Profile5Macro5[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro5[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 40 gives 12288 + 1920 = 14208 (0x3780). Requests run to
                                    // 0x37A8 (14248).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro5[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro5.
                                    EEPROM.EEPROMAddress.ProfileMacro5[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro5[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 8, four characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro5[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro5 into ProfileMacro5.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro5.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro5[i] = EEPROM.EEPROMAddress.Profile5Macro5[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro5[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro5[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile5Macro5[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro5[0].ToString();
                            }
                            break;
                        //巨集讀取-P5-B6
                        case 5:
                            // Profile 4, button 5 pairs Profile5Macro6 with ProfileMacro6.
                            if (EEPROM.EEPROMAddress.Profile5Macro6[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro6[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 41 gives 12288 + 1968 = 14256 (0x37B0). The last pass
                                    // sends 0x37D8 (14296).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro6[i + 5] = GetTemp[2];
                                    // ProfileMacro6 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro6[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro6[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 32, sixteen characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro6[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro6 into ProfileMacro6.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro6.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro6[i] = EEPROM.EEPROMAddress.Profile5Macro6[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro6[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro6[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro6[0].ToString();
                            }
                            break;
                        //巨集讀取-P5-B7
                        case 6:
                            // Profile 4, button 6 pairs Profile5Macro7 with ProfileMacro7.
                            if (EEPROM.EEPROMAddress.Profile5Macro7[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro7[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 42 gives 12288 + 2016 = 14304 (0x37E0). i = 31 sends
                                    // 0x37FF and i = 32 sends 0x3800 (14336, high 0x38). The last
                                    // pass sends 0x3808 (14344).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro7[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro7.
                                    EEPROM.EEPROMAddress.ProfileMacro7[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro7[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 2, one character is kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro7[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro7 into ProfileMacro7.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro7.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro7[i] = EEPROM.EEPROMAddress.Profile5Macro7[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro7[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro7[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal form of Profile5Macro7[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro7[0].ToString();
                            }
                            break;
                        //巨集讀取-P5-B8
                        case 7:
                            // Profile 4, button 7 pairs Profile5Macro8 with ProfileMacro8.
                            if (EEPROM.EEPROMAddress.Profile5Macro8[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro8[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 43 gives 12288 + 2064 = 14352 (0x3810). Requests end at
                                    // 0x3838 (14392).
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro8[i + 5] = GetTemp[2];
                                    // ProfileMacro8 receives indices 5 to 45.
                                    EEPROM.EEPROMAddress.ProfileMacro8[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro8[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 14, seven characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro8[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro8 into ProfileMacro8.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro8.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro8[i] = EEPROM.EEPROMAddress.Profile5Macro8[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro8[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro8[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of byte 0.
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro8[0].ToString();
                            }
                            break;
                        //巨集讀取-P5-B9
                        case 8:
                            // Profile 4, button 8 is the last handled pair and uses Profile5Macro9
                            // with ProfileMacro9.
                            if (EEPROM.EEPROMAddress.Profile5Macro9[2] == 0 && EEPROM.EEPROMAddress.Profile5Macro9[6] == 0)
                            {
                                for (int i = 0; i <= 40; i++)
                                {
                                    // Slot 44 gives 12288 + 2112 = 14400 (0x3840), the highest
                                    // base in the method. Its last pass sends 14440 (0x3868): low
                                    // 0x68, high 0x38.
                                    SetFeature(new Byte[] { 0x00, 0xdf, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) % 256), 0x00, (Byte)((12288 + 0x30 * (ButtonNum + (NowProfile * 9)) + 0 + i) / 256) },
                                              Define.MouseDevice, 9);
                                    Byte[] GetTemp = GetFeature(0x00, Define.MouseDevice, 9);
                                    EEPROM.EEPROMAddress.Profile5Macro9[i + 5] = GetTemp[2];
                                    // Writes the reply byte into ProfileMacro9 at i + 5.
                                    EEPROM.EEPROMAddress.ProfileMacro9[i + 5] = GetTemp[2];
                                }

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro9[6 + i];
                                }

                                try
                                {
                                    // With cache[5] = 24, twelve characters are kept.
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro9[0].ToString();
                            }
                            else
                            {
                                // Copies Profile5Macro9 into ProfileMacro9.
                                for (int i = 0; i < EEPROM.EEPROMAddress.Profile5Macro9.Length; i++)
                                    EEPROM.EEPROMAddress.ProfileMacro9[i] = EEPROM.EEPROMAddress.Profile5Macro9[i];

                                //讀取巨集名稱
                                for (int i = 0; i < temp.Length; i++)
                                {
                                    temp[i] = EEPROM.EEPROMAddress.Profile5Macro9[6 + i];
                                }

                                try
                                {
                                    MName[0] = System.Text.Encoding.Unicode.GetString(temp).Remove(EEPROM.EEPROMAddress.Profile5Macro9[5] / 2);
                                }
                                catch (SystemException e)
                                {
                                }

                                // Decimal text of Profile5Macro9[0].
                                MName[1] = EEPROM.EEPROMAddress.Profile5Macro9[0].ToString();
                            }
                            break;
                    }
                    // Ends profile 4; no default case exists, so any other NowProfile reaches the
                    // return unchanged.
                    break;

                #endregion
            }

            // Returns the pair. Element 0 holds the decoded name or an empty string, and element 1
            // holds byte 0 in decimal or an empty string when no case matched. As a side effect,
            // the matched ProfileMacro working array now holds the selected profile's bytes.
            return MName;
        }

        #endregion
    }
}
