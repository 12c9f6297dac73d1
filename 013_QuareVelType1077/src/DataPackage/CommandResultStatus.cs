/*
 * Result codes for instrument commands. NONE means success, and each named failure code lies in
 * the range from 0x8019 to 0x8048.
 */
using System.Diagnostics.CodeAnalysis;
namespace QuareVel.Type1077.DataPackage
{
    /// <summary>
    /// Casting a raw code that is not listed here produces an unnamed value rather than an error.
    /// Checks against specific members will then match none of them.
    /// </summary>
    public enum CommandResultStatus
    {
        /// <summary>
        /// The command has been carried out.
        /// </summary>
        NONE = 0x0000,

        /// <summary>
        /// The failure codes are listed in ascending numeric order, starting here after NONE.
        /// </summary>
        COMMAND = 0x8019,
        HASH = 0x8020,
        UFN = 0x8021,
        SET_RTC = 0x8022,
        GET_RTC = 0x8023,
        DEVICE_TYPE = 0x8024,
        FRIENDLY_NAME = 0x8025,
        USED_MEMORY = 0x8026,
        TOTAL_MEMORY = 0x8027,
        BATT_STAT = 0x8028,
        DEVICE_SERNO = 0x8029,
        FIRMWARE = 0x8030,
        BLOCKSIZE = 0x8031,
        BLOCK_COUNT = 0x8032,
        FLASH_PROGRAM = 0x8033,
        COMMAND2 = 0x8034,
        RAM = 0x8035,
        INCOMPL_TSM = 0x8036,
        TSM_ABBORTED = 0x8037,
        FLASH_EMPTY = 0x8038,
        FLASH_ERASE = 0x8039,
        TIMEOUT = 0x8040,
        NO_PROBE = 0x8041,
        FUNCTION = 0x8042,
        FAT_FULL = 0x8043,
        FAT_INIT = 0x8044,
        BAUDRATE = 0x8045,
        DEVICE_BUSY = 0x8046,
        NOT_LOGGED_IN = 0x8047,
        NOT_LICENSED = 0x8048
    }
}
