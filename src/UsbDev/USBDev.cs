using System;
using System.Runtime.InteropServices;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using InTheHand.Net;
using System.IO.Ports;
using System.Net.NetworkInformation;

namespace Vellevia.UsbDev
{
    /// <summary>
    /// These values are device model codes and must match the codes the printers report. Do not
    /// renumber them.
    /// </summary>
    public enum DeviceType : System.Int32
    {
        UnKnown = 0,
        Vellevia_F = 1,
        Vellevia_D = 2,
        Vellevia_TP66 = 0x666,

        P70 = 0x3100,
        P76 = 0x3101,
        P66 = 0x3102,
        K68 = 0x3103,
        P76B = 0x3104,

        // Contractor printer
        Vellevia_G11Pro = 0x2090,
        Vellevia_G18Pro = 0x2091,
        Vellevia_G15Pro = 0x2092,
        Vellevia_G15MPro = 0x2093,
        Vellevia_G21 = 0x2094,
        Vellevia_G28 = 0x2095,
        Vellevia_G25 = 0x2098,

        // for new printers

        Vellevia_T50 = 0x32,
        Vellevia_T80 = 0x50,
        Vellevia_T50Plus = 0x1389,
        Vellevia_T50Pro = 0x138a,
        Vellevia_T50S = 0x138b,

        Vellevia_T80S = 0x1f41,
        Vellevia_T80PRO = 0x1f42,

        Vellevia_MP50 = 0x2064,
        Vellevia_MP50PRO = 0x2065,
        Vellevia_MP50MAX = 0x2066,

        Vellevia_BP327 = 0x3401,
        Vellevia_BP337 = 0x3402,
        Vellevia_BP427 = 0x3403,
        Vellevia_BP437 = 0x3404,

        /// <summary>
        /// BP106 through BP108T use consecutive codes from 0x106 to 0x109.
        /// </summary>
        Vellevia_BP106 = 0x106,//BP106 - BP108 XB
        Vellevia_BP106T = 0x107,
        Vellevia_BP108 = 0x108,
        Vellevia_BP108T = 0x109,

        Vellevia_TP80 = 0x2029,
        Vellevia_SP500 = 0x2024,
        Vellevia_SP300 = 0x2025,
        Vellevia_SP600 = 0x2026,
        Vellevia_LP6400 = 0x2027,
        Vellevia_Tools = 0x2028,
        Vellevia_TP76i = 0x202b,
        Vellevia_TP76i_G = 0x2087,
        Vellevia_TP86A = 0x202f,
        Vellevia_TP80A = 0x202e,
        Vellevia_TP56 = 0x2085,
        Vellevia_TP76 = 0x202c,
        Vellevia_TP66i = 0x2086,
        Vellevia_TP76E = 0x2063,
        Vellevia_TP86E = 0x2062,
        Vellevia_TP98 = 0x3302,

        Vellevia_MP7640 = 0x2031,
        Vellevia_SP350 = 0x2032,
        Vellevia_SP650 = 0x2033,
        Vellevia_SP750 = 0x2034,
        Vellevia_SP850 = 0x2035,
        Vellevia_LCP8150 = 0x2036,
        Vellevia_LCP8320 = 0x2080,
        Vellevia_SP150 = 0x2037,
        Vellevia_TP2000 = 0x2038,
        Vellevia_TP3000 = 0x3300,
        Vellevia_TP6000 = 0x3301,
        Vellevia_PP323 = 0x2039,
        Vellevia_LP6185A = 0x203a,
        Vellevia_LP6245A = 0x203b,
        Vellevia_LP6185C = 0x2040,
        Vellevia_LP6245C = 0x2041,
        Vellevia_LP6245E = 0x2042,
        Vellevia_LP7120 = 0x2043,

        Vellevia_LP7180 = 0x2045,
        Vellevia_LP7240 = 0x2047,
        Vellevia_LP7360 = 0x2049,
        Vellevia_LP7365 = 0x204b,
        Vellevia_LP5185C = 0x2050,
        Vellevia_LP5185E = 0x2051,
        Vellevia_LP5245C = 0x2052,
        Vellevia_LP5245E = 0x2053,
        Vellevia_H618GR = 0x2055,
        Vellevia_H712W = 0x2058,

        Vellevia_TP2000M = 0x2060,
        Vellevia_MP7640M = 0x2061,
        Vellevia_LP5125BT = 0x1405,
        Vellevia_A4 = 0x5741,
        Vellevia_KP = 0x2101,
        Vellevia_TP20 = 0x2089, //初始字节0x3201
    }
    #region 结构定义
    /// <summary>
    /// Each bit of the status register is unpacked into its own Int32, in the order given by the
    /// bit comments. The layout is sequential, so field order is significant.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FSTA_REG_BITS
    {
        public Int32 fB1Sta;        // bit0	    B1按钮状态           1：松开    0：按压
        public Int32 fB2Sta;        // bit1	    B2按钮状态           1：松开    0：按压
        public Int32 fB3Sta;        // bit2     B3按钮状态           1：松开    0：按压
        public Int32 CoverOpen;     // bit4     上盖打开             1：打开    0：闭合
        public Int32 RibEnd;        // bit5     碳带已用完           1：正常    0：完
        public Int32 LabEnd;        // bit6     标签已用完           1：正常    0：完
        public Int32 PrtSta;        // bit8     打印机状态           1：就绪    0：打印中
        public Int32 sDevBusy;      // bit9     打印机处理数据状态    1：处理中  0：处理完毕
        public Int32 LabFixErr;     // bit11    标签检测状态错误     1：错误    0：正常
        public Int32 qCutErr;       // bit12    切刀状态错误         1：错误    0：正常
        public Int32 bCutErr;       // bit13    切刀状态错误         1：错误    0：正常
        public Int32 STubeFixErr;   // bit14    针头状态错误         1：错误    0：正常
        public Int32 STubeEnd;      // bit15    针孔管已用完         1：正常    0：完
        public Int32 RibFixErr;     // bit16    碳带检测状态错误      1：错误    0：正常
    }
    /// <summary>
    /// One Int32 per bit from 0 to 15. The field position matches the bit number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FSTA_REG_BITS_LCP
    {
        public Int32 bit0;          // bit0     Cabinet state  	     1：open    0：close
        public Int32 bit1;          // bit1     Cabinet component state 1：disable 0：enable
        public Int32 bit2;          // bit2     Ultrasonic sensor      1：disable 0：run
        public Int32 bit3;          // bit3     Label detect state	 1：disable 0：run
        public Int32 bit4;          // bit4     Stepper motor
        public Int32 bit5;          // bit5     Card state
        public Int32 bit6;          // bit6
        public Int32 bit7;          // bit7
        public Int32 bit8;          // bit8     Error reawaken  config
        public Int32 bit9;          // bit9     Label no
        public Int32 bit10;         // bit10    -
        public Int32 bit11;         // bit11    -
        public Int32 bit12;         // bit12    -
        public Int32 bit13;         // bit13    -
        public Int32 bit14;         // bit14    -
        public Int32 bit15;         // bit15    -
    }

    #endregion
    /// <summary>
    /// These are flag bits for FormatMessage and can be combined with OR. MAX_WIDTH_MASK holds a
    /// line width in the low byte, not a flag.
    /// </summary>
    public enum FormatMessageFlags : int
    {
        FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100,
        FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200,
        FORMAT_MESSAGE_FROM_STRING = 0x00000400,
        FORMAT_MESSAGE_FROM_HMODULE = 0x00000800,
        FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000,
        FORMAT_MESSAGE_ARGUMENT_ARRAY = 0x00002000,
        FORMAT_MESSAGE_MAX_WIDTH_MASK = 0x000000FF
    }
}
