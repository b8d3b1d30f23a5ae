/*
 * Bit flags for the dwFlags argument of Win32 MoveFileEx. Each value is a distinct power of two,
 * so they combine with |; REPLACE_EXISTING | COPY_ALLOWED gives 3.
 */
using System;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    /// <summary>
    /// The dwFlags of the Win32 MoveFileEx.
    /// </summary>
    [Flags]
    public enum MoveFileFlags : uint
    {
        MOVEFILE_REPLACE_EXISTING = 0x00000001,
        MOVEFILE_COPY_ALLOWED = 0x00000002,
        MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
        MOVEFILE_WRITE_THROUGH = 0x00000008,
        MOVEFILE_CREATE_HARDLINK = 0x00000010,
        MOVEFILE_FAIL_IF_NOT_TRACKABLE = 0x00000020
    }
}
