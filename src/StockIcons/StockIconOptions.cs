using System;

namespace StockIcons
{
    /// <summary>
    /// Flags combine with bitwise OR, for example Handle | Small = 0x101. The values must match
    /// what the shell API expects.
    /// </summary>
    [Flags]
    public enum StockIconOptions : uint
    {
        Small = 0x000000001, //Allows us to retrieve either the shell-sized or smaller sized icon for a stock icon.
        ShellSize = 0x000000004, //Returns the size specified by the system metric values SM_CXICON and SM_CYICON.
        Handle = 0x000000100, //The hIcon member of the SHSTOCKICONINFO structure receives a handle to the specified icon.
        SystemIndex = 0x000004000, //The iSysImageIndex member of the SHSTOCKICONINFO structure receives the index to the system image list.
        LinkOverlay = 0x000008000, //Adds the link overlay to the returned icon.
        Selected = 0x000010000 //Blend the icon with the system highlight color.
    }
}
