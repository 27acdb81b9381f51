/*
 * Managed layouts for two Win32 structures: PARAFORMAT2, the rich-edit paragraph format, and Rect,
 * which matches RECT. Field order and sizes must mirror the native definitions exactly, since the
 * marshaller copies them field by field.
 */
using System.Runtime.InteropServices;
using Vellevia.UsbDev;

namespace Vellevia.TP.Editor
{
    /// <summary>
    /// Win32 requires cbSize to hold the marshaled size before use, and dwMask marks which fields
    /// the control reads or fills.
    /// </summary>
    public struct PARAFORMAT2
    {
        public int cbSize;
        public uint dwMask;
        public short wNumbering;
        public short wReserved;
        public int dxStartIndent;
        public int dxRightIndent;
        public int dxOffset;
        public short wAlignment;
        public short cTabCount;
        /// <summary>
        /// Marshaled inline as exactly 32 ints, the Win32 tab-stop limit, so the array must have
        /// that length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public int[] rgxTabs;
        // PARAFORMAT2 from here onwards.
        public int dySpaceBefore;
        public int dySpaceAfter;
        public int dyLineSpacing;
        public short sStyle;
        public byte bLineSpacingRule;
        public byte bOutlineLevel;
        public short wShadingWeight;
        public short wShadingStyle;
        public short wNumberingStart;
        public short wNumberingStyle;
        public short wNumberingTab;
        public short wBorderSpace;
        public short wBorderWidth;
        public short wBorders;
    }

    /// <summary>
    /// Left, top, right and bottom in that order, as in RECT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

    }
}
