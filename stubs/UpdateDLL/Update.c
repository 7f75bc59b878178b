/*
 * Update.DLL: a stand-in for the maker's native flashing library (in-system programming of the
 * dongle's chip), which is not in the repository. It exports only the entry points that the
 * dongle updater binds into MainPage.UpdateFirmware, with the same convention as those
 * delegates: stdcall, undecorated names, ANSI strings, BOOL (4 bytes) for bool.
 *
 * What needs no device is done for real: the settings given are kept, LoadSN8FileData reads the
 * firmware file, GetSN8CheckSum returns the 16-bit sum of its bytes (0 when no file could be
 * read), and LoadBuffer keeps a copy of the image. The flashing itself is only stood in for:
 * after StartISP, GetISPProcessPos runs from 0 to 100 over ISP_TIME_MS, and GetLastErrorCode
 * reports 0 (no error).
 *
 * Build (32-bit, like PritaTix.exe):
 *   i686-w64-mingw32-gcc -O2 -s -shared -static-libgcc -Wl,--kill-at -o Update.DLL Update.c
 */
#include <windows.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __declspec(dllexport)
#define ISP_TIME_MS 5000

static BOOL XtalEnable;
static int VendorID;
static int ProductID;
static char ChipName[32];
static char Password[32];
static unsigned char *FileData;
static long FileLength;
static unsigned char *Buffer;
static int BufferLength;
static BOOL Started;
static DWORD StartTick;

EXPORT void WINAPI SnxISP_SetXtalEnable(BOOL Enable) { XtalEnable = Enable; }
EXPORT void WINAPI SnxISP_SetVendorID(int VID) { VendorID = VID; }
EXPORT void WINAPI SnxISP_SetProductID(int PID) { ProductID = PID; }
EXPORT void WINAPI SnxISP_SetChipName(const char *Name) { lstrcpynA(ChipName, Name, sizeof ChipName); }
EXPORT void WINAPI SnxISP_SetPassword(const char *Word) { lstrcpynA(Password, Word, sizeof Password); }

/* Reads the whole file; a file that cannot be read leaves no data, so the checksum is 0. */
EXPORT void WINAPI SnxISP_LoadSN8FileData(const char *Path)
{
    FILE *f = fopen(Path, "rb");
    free(FileData);
    FileData = NULL;
    FileLength = 0;
    if (f == NULL)
        return;
    fseek(f, 0, SEEK_END);
    FileLength = ftell(f);
    fseek(f, 0, SEEK_SET);
    FileData = malloc(FileLength > 0 ? FileLength : 1);
    if (FileData == NULL || fread(FileData, 1, FileLength, f) != (size_t)FileLength)
        FileLength = 0;
    fclose(f);
}

EXPORT int WINAPI SnxISP_GetSN8CheckSum(void)
{
    unsigned int Sum = 0;
    for (long i = 0; i < FileLength; i++)
        Sum += FileData[i];
    return (int)(Sum & 0xFFFF);
}

EXPORT void WINAPI SnxISP_LoadBuffer(const unsigned char *Data, int Length)
{
    free(Buffer);
    Buffer = malloc(Length > 0 ? Length : 1);
    BufferLength = Buffer != NULL ? Length : 0;
    if (BufferLength > 0)
        memcpy(Buffer, Data, BufferLength);
}

/* Stands in for writing Buffer to the chip: only the start time is taken. */
EXPORT void WINAPI SnxISP_StartISP(void)
{
    Started = TRUE;
    StartTick = GetTickCount();
}

EXPORT int WINAPI SnxISP_GetISPProcessPos(void)
{
    DWORD Elapsed = GetTickCount() - StartTick;
    if (!Started)
        return 0;
    return Elapsed >= ISP_TIME_MS ? 100 : (int)(Elapsed * 100 / ISP_TIME_MS);
}

EXPORT int WINAPI SnxISP_GetLastErrorCode(void) { return 0; }
