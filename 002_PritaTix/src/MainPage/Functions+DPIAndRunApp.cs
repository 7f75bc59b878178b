/*
 * Translates between a slider step and a device byte with two lookup tables, edits and reads
 * single bits of a byte through its 8-digit binary text, and fetches a per-profile, per-button
 * application assignment from the current user's registry, optionally starting it.
 * A95_225PathDPIValue turns steps 1–114 into bytes, and A95_225PathSliderValue turns those bytes
 * back into steps. Its DoDPI argument chooses which half of the step range a byte shared by two
 * steps resolves to. The four registry readers share one layout: they first create the Software
 * key chain level by level, then reopen it and read values named from the profile and button
 * numbers. They differ only in the model subkey they use and, for THERONRunApp, in deriving
 * profile and button from one combined number.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace MainPage
{
    internal partial class Functions
    {
        /// <summary>
        /// Maps a step to one device byte by table lookup. Steps 1–57 climb through the byte range
        /// in strides of 4 or 5. Steps 58–114 climb through its upper part again, from 0x81 to
        /// 0xFD, in strides of 2 or 3. So some bytes come from two steps: step 29 and step 58 both
        /// give 0x81, and step 57 and step 114 both give 0xFD. A95_225PathSliderValue reverses this
        /// table and needs its DoDPI flag to tell such pairs apart.
        /// </summary>
        internal static byte A95_225PathDPIValue(double Value)
        {
            // Every case, including default, assigns before it breaks, so the return at the end
            // always has a value.
            byte DPIValue;
            // The cast drops the fraction, truncating toward zero: 3.7 selects case 3 and yields
            // 0x0D, while 0.9 becomes 0 and falls to the default instead of reaching case 1.
            switch ((int)Value)
            {
                // First half. For steps 1–28 the byte produced here is decoded back to the same
                // step whatever DoDPI is passed. For steps 29–57 that holds only when DoDPI is 0.
                case 1:
                    DPIValue = 0x04;
                    break;
                case 2:
                    DPIValue = 0x09;
                    break;
                case 3:
                    DPIValue = 0x0D;
                    break;
                case 4:
                    DPIValue = 0x12;
                    break;
                case 5:
                    DPIValue = 0x16;
                    break;
                case 6:
                    DPIValue = 0x1B;
                    break;
                case 7:
                    DPIValue = 0x1F;
                    break;
                case 8:
                    DPIValue = 0x24;
                    break;
                case 9:
                    DPIValue = 0x28;
                    break;
                case 10:
                    DPIValue = 0x2C;
                    break;
                case 11:
                    DPIValue = 0x31;
                    break;
                case 12:
                    DPIValue = 0x35;
                    break;
                case 13:
                    DPIValue = 0x3A;
                    break;
                case 14:
                    DPIValue = 0x3E;
                    break;
                case 15:
                    DPIValue = 0x43;
                    break;
                case 16:
                    DPIValue = 0x47;
                    break;
                case 17:
                    DPIValue = 0x4C;
                    break;
                case 18:
                    DPIValue = 0x50;
                    break;
                case 19:
                    DPIValue = 0x54;
                    break;
                case 20:
                    DPIValue = 0x59;
                    break;
                case 21:
                    DPIValue = 0x5D;
                    break;
                case 22:
                    DPIValue = 0x62;
                    break;
                case 23:
                    DPIValue = 0x66;
                    break;
                case 24:
                    DPIValue = 0x6B;
                    break;
                case 25:
                    DPIValue = 0x6F;
                    break;
                case 26:
                    DPIValue = 0x74;
                    break;
                case 27:
                    DPIValue = 0x78;
                    break;
                case 28:
                    DPIValue = 0x7C;
                    break;
                case 29:
                    DPIValue = 0x81;
                    break;
                case 30:
                    DPIValue = 0x85;
                    break;
                case 31:
                    DPIValue = 0x8A;
                    break;
                case 32:
                    DPIValue = 0x8E;
                    break;
                case 33:
                    DPIValue = 0x93;
                    break;
                case 34:
                    DPIValue = 0x97;
                    break;
                case 35:
                    DPIValue = 0x9C;
                    break;
                case 36:
                    DPIValue = 0xA0;
                    break;
                case 37:
                    DPIValue = 0xA4;
                    break;
                case 38:
                    DPIValue = 0xA9;
                    break;
                case 39:
                    DPIValue = 0xAD;
                    break;
                case 40:
                    DPIValue = 0xB2;
                    break;
                case 41:
                    DPIValue = 0xB6;
                    break;
                case 42:
                    DPIValue = 0xBB;
                    break;
                case 43:
                    DPIValue = 0xBF;
                    break;
                case 44:
                    DPIValue = 0xC4;
                    break;
                case 45:
                    DPIValue = 0xC8;
                    break;
                case 46:
                    DPIValue = 0xCC;
                    break;
                case 47:
                    DPIValue = 0xD1;
                    break;
                case 48:
                    DPIValue = 0xD5;
                    break;
                case 49:
                    DPIValue = 0xDA;
                    break;
                case 50:
                    DPIValue = 0xDE;
                    break;
                case 51:
                    DPIValue = 0xE3;
                    break;
                case 52:
                    DPIValue = 0xE7;
                    break;
                case 53:
                    DPIValue = 0xEB;
                    break;
                case 54:
                    DPIValue = 0xF0;
                    break;
                case 55:
                    DPIValue = 0xF4;
                    break;
                case 56:
                    DPIValue = 0xF9;
                    break;
                case 57:
                    // Step 57 reaches 0xFD, the largest byte either half of the table produces.
                    DPIValue = 0xFD;
                    break;


                // Second half. Steps 58–114 restart at 0x81 and fill in between the first half's
                // bytes. Step 58 repeats step 29's 0x81, while step 59 gives 0x83, which no
                // first-half step produces. A95_225PathSliderValue maps these bytes back to 58–114
                // only when its DoDPI is nonzero.
                case 58:
                    DPIValue = 0x81; break;
                case 59:
                    DPIValue = 0x83; break;
                case 60:
                    DPIValue = 0x85; break;
                case 61:
                    DPIValue = 0x87; break;

                case 62:
                    DPIValue = 0x8A; break;
                case 63:
                    DPIValue = 0x8C; break;
                case 64:
                    DPIValue = 0x8E; break;
                case 65:
                    DPIValue = 0x90; break;

                case 66:
                    DPIValue = 0x93; break;
                case 67:
                    DPIValue = 0x95; break;
                case 68:
                    DPIValue = 0x97; break;
                case 69:
                    DPIValue = 0x99; break;

                case 70:
                    DPIValue = 0x9C; break;
                case 71:
                    DPIValue = 0x9E; break;
                case 72:
                    DPIValue = 0xA0; break;
                case 73:
                    DPIValue = 0xA2; break;

                case 74:
                    DPIValue = 0xA4; break;
                case 75:
                    DPIValue = 0xA6; break;
                case 76:
                    DPIValue = 0xA9; break;
                case 77:
                    DPIValue = 0xAB; break;

                case 78:
                    DPIValue = 0xAD; break;
                case 79:
                    DPIValue = 0xAF; break;
                case 80:
                    DPIValue = 0xB2; break;
                case 81:
                    DPIValue = 0xB4; break;

                case 82:
                    DPIValue = 0xB6; break;
                case 83:
                    DPIValue = 0xB8; break;
                case 84:
                    DPIValue = 0xBB; break;
                case 85:
                    DPIValue = 0xBD; break;

                case 86:
                    DPIValue = 0xBF; break;
                case 87:
                    DPIValue = 0xC1; break;
                case 88:
                    DPIValue = 0xC4; break;
                case 89:
                    DPIValue = 0xC6; break;

                case 90:
                    DPIValue = 0xC8; break;
                case 91:
                    DPIValue = 0xCA; break;
                case 92:
                    DPIValue = 0xCC; break;
                case 93:
                    DPIValue = 0xCE; break;

                case 94:
                    DPIValue = 0xD1; break;
                case 95:
                    DPIValue = 0xD3; break;
                case 96:
                    DPIValue = 0xD5; break;
                case 97:
                    DPIValue = 0xD7; break;

                case 98:
                    DPIValue = 0xDA; break;
                case 99:
                    DPIValue = 0xDC; break;
                case 100:
                    DPIValue = 0xDE; break;
                case 101:
                    DPIValue = 0xE0; break;

                case 102:
                    DPIValue = 0xE3; break;
                case 103:
                    DPIValue = 0xE5; break;
                case 104:
                    DPIValue = 0xE7; break;
                case 105:
                    DPIValue = 0xE9; break;

                case 106:
                    DPIValue = 0xEB; break;
                case 107:
                    DPIValue = 0xED; break;
                case 108:
                    DPIValue = 0xF0; break;
                case 109:
                    DPIValue = 0xF2; break;

                case 110:
                    DPIValue = 0xF4; break;
                case 111:
                    DPIValue = 0xF6; break;
                case 112:
                    DPIValue = 0xF9; break;
                case 113:
                    DPIValue = 0xFB; break;

                case 114:
                    DPIValue = 0xFD; break;

                // Any step outside 1–114, including 0 and negatives, returns 0x01, a byte no
                // listed step produces. Passing that 0x01 on to A95_225PathSliderValue also gives
                // 0x01, since 1 is not one of its cases.
                default:
                    DPIValue = 0x01;
                    break;
            }
            return DPIValue;
        }

        /// <summary>
        /// Reverses A95_225PathDPIValue. Its case labels, written in decimal, are exactly the 85
        /// distinct bytes that table produces. With DoDPI 0, passing in the byte for step n returns
        /// n for every n from 1 to 57. With DoDPI nonzero, it returns n for 1–28 and 58–114.
        /// Example: byte 129 (0x81) gives 0x1D = 29 when DoDPI is 0 and 0x3A = 58 otherwise, the
        /// two steps that produce 0x81.
        /// </summary>
        internal static byte A95_225PathSliderValue(double Value, byte DoDPI)
        {
            // As in the other table, every branch assigns before breaking, so the value returned
            // is always set.
            byte SliderValue;
            // The int cast drops any fraction, so 129.6 matches case 129.
            switch ((int)Value)
            {
                // Below 129, DoDPI is ignored. These 28 bytes come only from steps 1–28, so each
                // maps back to a single step, for example 4 → 1 and 124 → 0x1C = 28.
                case 4:
                    SliderValue = 0x01;
                    break;
                case 9:
                    SliderValue = 0x02;
                    break;
                case 13:
                    SliderValue = 0x03;
                    break;
                case 18:
                    SliderValue = 0x04;
                    break;
                case 22:
                    SliderValue = 0x05;
                    break;
                case 27:
                    SliderValue = 0x06;
                    break;
                case 31:
                    SliderValue = 0x07;
                    break;
                case 36:
                    SliderValue = 0x08;
                    break;
                case 40:
                    SliderValue = 0x09;
                    break;
                case 44:
                    SliderValue = 0x0A;
                    break;
                case 49:
                    SliderValue = 0x0B;
                    break;
                case 53:
                    SliderValue = 0x0C;
                    break;
                case 58:
                    SliderValue = 0x0D;
                    break;
                case 62:
                    SliderValue = 0x0E;
                    break;
                case 67:
                    SliderValue = 0x0F;
                    break;
                case 71:
                    SliderValue = 0x10;
                    break;
                case 76:
                    SliderValue = 0x11;
                    break;
                case 80:
                    SliderValue = 0x12;
                    break;
                case 84:
                    SliderValue = 0x13;
                    break;
                case 89:
                    SliderValue = 0x14;
                    break;
                case 93:
                    SliderValue = 0x15;
                    break;
                case 98:
                    SliderValue = 0x16;
                    break;
                case 102:
                    SliderValue = 0x17;
                    break;
                case 107:
                    SliderValue = 0x18;
                    break;
                case 111:
                    SliderValue = 0x19;
                    break;
                case 116:
                    SliderValue = 0x1A;
                    break;
                case 120:
                    SliderValue = 0x1B;
                    break;
                case 124:
                    SliderValue = 0x1C;
                    break;
                // From 129 up, DoDPI picks the half. Any nonzero byte passes the >= 0x01 test and
                // selects steps 58–114, while 0 selects steps 29–57.
                case 129:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x3A;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x1D;
                        break;
                    }
                // Byte 131 comes only from second-half step 59. With DoDPI 0 it still gets a
                // first-half answer, 0x1D, the same as 129. Likewise 135 shares 0x1E with 133. The
                // DoDPI 0 branch advances by one only on bytes that one of steps 29–57 produces,
                // so every other byte rounds down to the nearest of those steps.
                case 131:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x3B;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x1D;
                        break;
                    }
                case 133:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x3C;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x1E;
                        break;
                    }
                case 135:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x3D;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x1E;
                        break;
                    }

                case 138:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x3E;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x1F;
                        break;
                    }
                case 140:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x3F;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x1F;
                        break;
                    }
                case 142:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x40;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x20;
                        break;
                    }
                case 144:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x41;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x20;
                        break;
                    }

                case 147:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x42;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x21;
                        break;
                    }
                case 149:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x43;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x21;
                        break;
                    }
                case 151:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x44;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x22;
                        break;
                    }
                case 153:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x45;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x22;
                        break;
                    }

                case 156:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x46;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x23;
                        break;
                    }
                case 158:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x47;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x23;
                        break;
                    }
                case 160:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x48;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x24;
                        break;
                    }
                case 162:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x49;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x24;
                        break;
                    }

                case 164:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x4A;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x25;
                        break;
                    }
                case 166:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x4B;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x25;
                        break;
                    }
                case 169:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x4C;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x26;
                        break;
                    }
                case 171:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x4D;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x26;
                        break;
                    }

                case 173:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x4E;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x27;
                        break;
                    }
                case 175:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x4F;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x27;
                        break;
                    }
                case 178:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x50;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x28;
                        break;
                    }
                case 180:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x51;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x28;
                        break;
                    }

                case 182:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x52;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x29;
                        break;
                    }
                case 184:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x53;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x29;
                        break;
                    }
                case 187:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x54;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2A;
                        break;
                    }
                case 189:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x55;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2A;
                        break;
                    }

                case 191:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x56;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2B;
                        break;
                    }
                case 193:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x57;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2B;
                        break;
                    }
                case 196:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x58;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2C;
                        break;
                    }
                case 198:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x59;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2C;
                        break;
                    }

                case 200:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x5A;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2D;
                        break;
                    }
                case 202:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x5B;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2D;
                        break;
                    }
                case 204:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x5C;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2E;
                        break;
                    }

                case 206:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x5D;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2E;
                        break;
                    }
                case 209:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x5E;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2F;
                        break;
                    }
                case 211:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x5F;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x2F;
                        break;
                    }

                case 213:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x60;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x30;
                        break;
                    }

                case 215:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x61;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x30;
                        break;
                    }
                case 218:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x62;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x31;
                        break;
                    }
                case 220:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x63;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x31;
                        break;
                    }

                case 222:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x64;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x32;
                        break;
                    }
                case 224:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x65;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x32;
                        break;
                    }
                case 227:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x66;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x33;
                        break;
                    }
                case 229:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x67;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x33;
                        break;
                    }

                case 231:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x68;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x34;
                        break;
                    }
                case 233:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x69;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x34;
                        break;
                    }
                case 235:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x6A;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x35;
                        break;
                    }
                case 237:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x6B;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x35;
                        break;
                    }

                case 240:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x6C;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x36;
                        break;
                    }
                case 242:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x6D;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x36;
                        break;
                    }
                case 244:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x6E;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x37;
                        break;
                    }
                case 246:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x6F;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x37;
                        break;
                    }

                case 249:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x70;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x38;
                        break;
                    }
                case 251:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x71;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x38;
                        break;
                    }
                case 253:
                    if (DoDPI >= 0x01)
                    {
                        SliderValue = 0x72;
                        break;
                    }
                    else
                    {
                        SliderValue = 0x39;
                        break;
                    }

                // Any byte not produced by A95_225PathDPIValue, such as 5 or 254, returns 0x01.
                // That is the same result as byte 4, so a caller cannot tell the two apart from
                // the return value alone.
                default:
                    SliderValue = 0x01;
                    break;
            }

            return SliderValue;
        }

        /// <summary>
        /// Returns Data with one bit replaced, by editing its binary text instead of masking. Bit
        /// counts from 0, the least significant, to 7, the most significant, and ZeroORONE is
        /// spliced in as the new digit. Example: Data 0x05 is "00000101". Bit 1 with "1" gives
        /// "00000111" = 0x07, and Bit 0 with "0" gives "00000100" = 0x04. A Bit above 7 matches no
        /// case and returns Data unchanged.
        /// </summary>
        internal static byte SetByteBit(byte Data, byte Bit, string ZeroORONE)
        {
            // Base-2 text has no leading zeros (5 gives "101"), so the loop pads it to exactly 8
            // digits. The fixed Substring offsets in the switch depend on that length.
            string str = Convert.ToString(Data, 2);
            if (str.Length < 8)
            {
                while (str.Length < 8)
                {
                    str = "0" + str;
                }
            }
            switch (Bit)
            {
                // Bit 0 is the last character, and each higher bit sits one character further
                // left. So bit b is the character at index 7 - b, and each case keeps the digits
                // on both sides of that index.
                case 0:
                    str = str.Substring(0, 7) + ZeroORONE;
                    break;

                case 1:
                    str = str.Substring(0, 6) + ZeroORONE + str.Substring(7, 1);
                    break;

                case 2:
                    str = str.Substring(0, 5) + ZeroORONE + str.Substring(6, 2);
                    break;

                case 3:
                    str = str.Substring(0, 4) + ZeroORONE + str.Substring(5, 3);
                    break;

                case 4:
                    str = str.Substring(0, 3) + ZeroORONE + str.Substring(4, 4);
                    break;

                case 5:
                    str = str.Substring(0, 2) + ZeroORONE + str.Substring(3, 5);
                    break;

                case 6:
                    str = str.Substring(0, 1) + ZeroORONE + str.Substring(2, 6);
                    break;

                // Bit 7 is the first character. Substring(0, 0) is empty, so only the new digit
                // and the seven digits after it remain.
                case 7:
                    str = str.Substring(0, 0) + ZeroORONE + str.Substring(1, 7);
                    break;
            }
            // Parses the text back as base 2. Only a single "0" or "1" keeps it an 8-digit binary
            // string. Any other character makes Convert.ToByte throw FormatException, and a longer
            // ZeroORONE can push the value past 255 and throw OverflowException.
            return Convert.ToByte(str, 2);
        }

        /// <summary>
        /// Returns one bit of Data as 0 or 1, using the same padded binary text as SetByteBit, with
        /// bit 0 as the least significant. Example: 0x05 is "00000101". Bit 2 reads index 5 and
        /// returns 1, and Bit 1 reads index 6 and returns 0.
        /// </summary>
        internal static byte ReturnBitData(byte Data, byte Bit)
        {
            string str = Convert.ToString(Data, 2);
            if (str.Length < 8)
            {
                while (str.Length < 8)
                {
                    str = "0" + str;
                }
            }
            // 7 - Bit is computed as int. A Bit above 7 therefore gives a negative start index,
            // and Substring throws ArgumentOutOfRangeException instead of returning a bit.
            str = str.Substring(7 - Bit, 1);
            return Convert.ToByte(str, 2);
        }

        //The parameter "Run" stand for whether we should run the app. Use "false if we don't want to run it".
        internal static string[] RunApp(int profile, int key, bool Run, string ModelName)
        {
            // Looks up the application a user assigned to button key of profile, under
            // HKCU\Software\PelbeRex\GAMING MOUSE\<ModelName>. It optionally starts that
            // application and returns { path, display name }, each left as "" when its value is
            // absent. Each level of the path is created if missing, one level per pass, starting
            // from the root every time. Every CreateSubKey needs its parent opened writable.
            // Without these passes the read-only open below would return null on a first run, and
            // GetValue would then throw.
            RegistryKey RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.CreateSubKey("PelbeRex");
            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.CreateSubKey("GAMING MOUSE");//"Software"->"PelbeRex"->"GAMING MOUSE"
            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.OpenSubKey("GAMING MOUSE", true);
            // ModelName is used verbatim as the subkey name. CreateSubKey throws
            // ArgumentNullException when it is null, before any value is read.
            RegKey = RegKey.CreateSubKey(ModelName);//"Software"->"PelbeRex"->"GAMING MOUSE"->_____

            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software",true);
            RegKey = RegKey.OpenSubKey("PelbeRex",true);
            RegKey = RegKey.OpenSubKey("GAMING MOUSE",true);
            RegKey = RegKey.OpenSubKey(ModelName);
            string[] returnstringarr = new string[2] { "", "" };
            // Value names join the numbers in decimal. Profile 2, key 5 reads "Profile2Button5App"
            // here and "Profile2Button5AppName" below. Each value is fetched twice, once to test
            // for null and once to read it.
            if (RegKey.GetValue("Profile" + profile + "Button" + key + "App") != null)
            {
                // GetValue returns an object, and ToString turns whatever type is stored into
                // text. A numeric value therefore still comes back as a string and is what
                // Process.Start receives.
                returnstringarr[0] = RegKey.GetValue("Profile" + profile + "Button" + key + "App").ToString();
                try
                {
                    if (Run == true)
                    {
                        // Only the launch sits inside the try. A failed start is swallowed, the
                        // path is still returned, and the name lookup below still runs. The
                        // Win32Exception Process.Start raises for a file it cannot start derives
                        // from SystemException, so the catch covers it.
                        Process.Start(returnstringarr[0]);
                    }
                }
                catch (SystemException)
                {
                    //Typically, "SystemException" was an non-exist file, and this exception was throw by a folder address, or a file actually doesn't exist
                }
            }
            // The name is read independently of the path. An entry holding only a name returns an
            // empty path with that name, and nothing is launched.
            if (RegKey.GetValue("Profile" + profile + "Button" + key + "AppName") != null)
            {
                returnstringarr[1] = RegKey.GetValue("Profile" + profile + "Button" + key + "AppName").ToString();
            }
            return returnstringarr;
        }


        /// <summary>
        /// Same creation, lookup, launch and result as RunApp, with the model subkey name fixed in
        /// the code instead of passed as ModelName. RunApp called with that same name reads the
        /// same registry values.
        /// </summary>
        internal static string[] BLACKV2RunApp(int profile, int key, bool Run)
        {
            // Builds the key chain one level per pass, restarting at the root each time, exactly
            // as RunApp does. This lets the final open find the model key even on a first run.
            Microsoft.Win32.RegistryKey RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.CreateSubKey("PelbeRex");

            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.CreateSubKey("GAMING MOUSE");//"Software"->"PelbeRex"->"GAMING MOUSE"

            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.OpenSubKey("GAMING MOUSE", true);
            RegKey = RegKey.CreateSubKey("BLACK V2");//"Software"->"PelbeRex"->"GAMING MOUSE"->BLACK V2


            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.OpenSubKey("GAMING MOUSE", true);
            // Opened without the writable flag; the rest of the method only reads values.
            RegKey = RegKey.OpenSubKey("BLACK V2");
            string[] returnstringarr = new string[2] { "", "" };
            // Value names follow the same profile-and-button pattern as RunApp. Profile 1, key 3
            // reads "Profile1Button3App".
            if (RegKey.GetValue("Profile" + profile + "Button" + key + "App") != null)
            {
                returnstringarr[0] = RegKey.GetValue("Profile" + profile + "Button" + key + "App").ToString();
                try
                {
                    if (Run == true)
                    {
                        // A failed launch is caught below, the path is still returned, and the
                        // display-name lookup still runs.
                        Process.Start(returnstringarr[0]);
                    }
                }
                catch (SystemException)
                {
                    //Typically, "SystemException" was an non-exist file, and this exception was throw by a folder address, or a file actually doesn't exist
                }
            }
            // Read whether or not a path exists, so a name alone can be returned with an empty
            // path.
            if (RegKey.GetValue("Profile" + profile + "Button" + key + "AppName") != null)
            {
                returnstringarr[1] = RegKey.GetValue("Profile" + profile + "Button" + key + "AppName").ToString();
            }
            return returnstringarr;
        }


        /// <summary>
        /// Another copy of RunApp for a model subkey name fixed in the code. It behaves the same
        /// way on missing values and on launch failures.
        /// </summary>
        internal static string[] VENTUSRunApp(int profile, int key, bool Run)
        {
            Microsoft.Win32.RegistryKey RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.CreateSubKey("PelbeRex");

            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.CreateSubKey("GAMING MOUSE");//"Software"->"PelbeRex"->"GAMING MOUSE"

            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.OpenSubKey("GAMING MOUSE", true);
            // CreateSubKey does nothing harmful when the key already exists. It returns the
            // existing key, so repeating these passes on later calls leaves stored values intact.
            RegKey = RegKey.CreateSubKey("VENTUS");//"Software"->"PelbeRex"->"GAMING MOUSE"->VENTUS


            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.OpenSubKey("GAMING MOUSE", true);
            // This read-only open targets the subkey ensured just above, so it finds the key the
            // creation pass made sure exists.
            RegKey = RegKey.OpenSubKey("VENTUS");
            string[] returnstringarr = new string[2] { "", "" };
            // Profile 0, key 4 reads "Profile0Button4App" here and "Profile0Button4AppName" below.
            // Both names must match what the code that stores assignments writes for this model.
            if (RegKey.GetValue("Profile" + profile + "Button" + key + "App") != null)
            {
                returnstringarr[0] = RegKey.GetValue("Profile" + profile + "Button" + key + "App").ToString();
                try
                {
                    if (Run == true)
                    {
                        // Run false lets a caller fetch the path without starting anything. With
                        // Run true, a failure is swallowed by the catch below.
                        Process.Start(returnstringarr[0]);
                    }
                }
                catch (SystemException)
                {
                    //Typically, "SystemException" was an non-exist file, and this exception was throw by a folder address, or a file actually doesn't exist
                }
            }
            // The display name is fetched even when no path is stored.
            if (RegKey.GetValue("Profile" + profile + "Button" + key + "AppName") != null)
            {
                returnstringarr[1] = RegKey.GetValue("Profile" + profile + "Button" + key + "AppName").ToString();
            }
            return returnstringarr;
        }








        /// <summary>
        /// Returns only the application path, or "" when none is stored, never a display name.
        /// Unlike the other three readers it is a private instance method. Its profile argument
        /// carries both numbers: after subtracting 0x80, the remainder by 11 is the button and the
        /// quotient is the profile.
        /// </summary>
        private string THERONRunApp(int profile, bool Run)
        {
            Microsoft.Win32.RegistryKey RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.CreateSubKey("PelbeRex");

            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.CreateSubKey("GAMING MOUSE");//"Software"->"PelbeRex"->"GAMING MOUSE"

            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.OpenSubKey("GAMING MOUSE", true);
            RegKey = RegKey.CreateSubKey("THERON");//"Software"->"PelbeRex"->"GAMING MOUSE"->THERON


            RegKey = Registry.CurrentUser;
            RegKey = RegKey.OpenSubKey("Software", true);
            RegKey = RegKey.OpenSubKey("PelbeRex", true);
            RegKey = RegKey.OpenSubKey("GAMING MOUSE", true);
            // Opened read-only; nothing below writes.
            RegKey = RegKey.OpenSubKey("THERON");
            // Stays "" when no path value exists under the derived name. That is then the return
            // value, and no launch is attempted.
            string returnstring = "";

            int toKey;
            // Example: 0x80 + 25 = 153 gives 25 % 11 = 3 for the button and 25 / 11 = 2 for the
            // profile, so the value read is "Profile2Button3App". Inputs 0x80 through 0x8A land on
            // profile 0, buttons 0–10.
            toKey = (profile - 0x80) % 11;
            // profile is overwritten here, so this line must come after the remainder, which needs
            // the original value. Below 0x80 the difference is negative and C# division truncates
            // toward zero. 0x7F gives button -1 and profile 0, so the name becomes
            // "Profile0Button-1App".
            profile = (profile - 0x80) / 11;
            if (RegKey.GetValue("Profile" + profile + "Button" + toKey + "App") != null)
            {
                returnstring = RegKey.GetValue("Profile" + profile + "Button" + toKey + "App").ToString();
                try
                {
                    if (Run == true)
                    {
                        // Launch failures are swallowed by the catch below, and the path is
                        // returned either way.
                        Process.Start(returnstring);
                    }
                }
                catch (SystemException)
                {
                    //Typically, "SystemException" was an non-exist file, and this exception was throw by a folder address, or a file actually doesn't exist
                }
            }
            // Unlike the array returned by the other readers, the caller gets a single string. It
            // cannot learn a display name from this method.
            return returnstring;
        }
    }
}
