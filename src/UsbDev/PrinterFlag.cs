namespace Vellevia.UsbDev
{
    /// <summary>
    /// Status of the P76 family (HID printers, Bluetooth family 0), decoded from the reply bytes.
    /// Layout, little-endian: bytes 0-1 FSTA, bytes 2-3 MSTA, bytes 4-5 pages finished since the
    /// start command (USB replies only).
    /// FSTA (bit positions and levels as FSTA_REG_BITS): bit3 MatOut, bit4 CoverOpen,
    /// bit5 ribbon present (0 = RibEnd), bit6 label present (0 = LabEnd), bit8 ready
    /// (0 = PrtSta, printing), bit10 NeedAuthen, bit11 LabRwErr, bit12 qCutErr.
    /// MSTA: bit0 ComExeSta, bit1 BufFull, bit2 MatIn, bit3 RibRdErr, bit4 RibBreak, bit5 RibOver,
    /// bit6 LabRdErr, bit7 LabOver.
    /// </summary>
    public class P76_PRINTER_FLAG
    {
        public class FSTA
        {
            public bool MatOut, CoverOpen, RibEnd, LabEnd, PrtSta, NeedAuthen, LabRwErr, qCutErr;
        }
        public class MSTA
        {
            public bool ComExeSta, BufFull, MatIn, RibRdErr, RibBreak, RibOver, LabRdErr, LabOver;
        }
        public FSTA FSTA_REG = new FSTA();
        public MSTA MSTA_REG = new MSTA();
        public int pPageCnt = 0;

        public void Refresh(byte[] answer)
        {
            int f = answer[0] | (answer[1] << 8);
            int m = answer[2] | (answer[3] << 8);
            FSTA_REG.MatOut = (f & 0x0008) != 0;
            FSTA_REG.CoverOpen = (f & 0x0010) != 0;
            FSTA_REG.RibEnd = (f & 0x0020) == 0;
            FSTA_REG.LabEnd = (f & 0x0040) == 0;
            FSTA_REG.PrtSta = (f & 0x0100) == 0;
            FSTA_REG.NeedAuthen = (f & 0x0400) != 0;
            FSTA_REG.LabRwErr = (f & 0x0800) != 0;
            FSTA_REG.qCutErr = (f & 0x1000) != 0;
            MSTA_REG.ComExeSta = (m & 0x01) != 0;
            MSTA_REG.BufFull = (m & 0x02) != 0;
            MSTA_REG.MatIn = (m & 0x04) != 0;
            MSTA_REG.RibRdErr = (m & 0x08) != 0;
            MSTA_REG.RibBreak = (m & 0x10) != 0;
            MSTA_REG.RibOver = (m & 0x20) != 0;
            MSTA_REG.LabRdErr = (m & 0x40) != 0;
            MSTA_REG.LabOver = (m & 0x80) != 0;
            pPageCnt = answer[4] | (answer[5] << 8);
        }
    }

    /// <summary>
    /// Status of the TP76 family (libusb printers, Bluetooth family 1), decoded from the reply
    /// bytes. Layout, little-endian: bytes 0-1 FSTA, bytes 2-3 MSTA (1 = set).
    /// FSTA: bit0 Ok, bit1 Prting, bit2 HeadPush, bit3 MatIn (no media), bit4 CoverOpen,
    /// bit5 RibEnd, bit6 RibBreak.
    /// MSTA: bit0 Ok (command done), bit1 BufFull, bit2 B1Full, bit3 B2Full, bit4 RibRdErr,
    /// bit5 RibEnd, bit6 LabEnd, bit7 LabRdErr.
    /// </summary>
    public class TP76_PRINTER_FLAG
    {
        public class FSTA
        {
            public bool Ok, Prting, HeadPush, MatIn, CoverOpen, RibEnd, RibBreak;
        }
        public class MSTA
        {
            public bool Ok, BufFull, B1Full, B2Full, RibRdErr, RibEnd, LabEnd, LabRdErr;
        }
        public FSTA FSTA_REG = new FSTA();
        public MSTA MSTA_REG = new MSTA();

        public void Refresh(byte[] answer)
        {
            int f = answer[0] | (answer[1] << 8);
            int m = answer[2] | (answer[3] << 8);
            FSTA_REG.Ok = (f & 0x01) != 0;
            FSTA_REG.Prting = (f & 0x02) != 0;
            FSTA_REG.HeadPush = (f & 0x04) != 0;
            FSTA_REG.MatIn = (f & 0x08) != 0;
            FSTA_REG.CoverOpen = (f & 0x10) != 0;
            FSTA_REG.RibEnd = (f & 0x20) != 0;
            FSTA_REG.RibBreak = (f & 0x40) != 0;
            MSTA_REG.Ok = (m & 0x01) != 0;
            MSTA_REG.BufFull = (m & 0x02) != 0;
            MSTA_REG.B1Full = (m & 0x04) != 0;
            MSTA_REG.B2Full = (m & 0x08) != 0;
            MSTA_REG.RibRdErr = (m & 0x10) != 0;
            MSTA_REG.RibEnd = (m & 0x20) != 0;
            MSTA_REG.LabEnd = (m & 0x40) != 0;
            MSTA_REG.LabRdErr = (m & 0x80) != 0;
        }
    }

    /// <summary>
    /// Page flags of a data packet (bytes 2-3, little-endian): bit0 PageSt, bit1 PageEnd,
    /// bit2 PrtEnd, bit3 LZMA (the ToBtyeArray argument: 1 for packets sent in LZMA batches),
    /// bits4-7 Nodu (darkness), bits8-11 Mat, bits12-13 Cut.
    /// </summary>
    public class PAGE_REG_BITS
    {
        public int PageSt, PageEnd, PrtEnd, Nodu, Mat, Cut;

        public byte[] ToBtyeArray(int lzma)
        {
            int v = (PageSt & 1) | (PageEnd & 1) << 1 | (PrtEnd & 1) << 2 | (lzma & 1) << 3
                | (Nodu & 0xF) << 4 | (Mat & 0xF) << 8 | (Cut & 3) << 12;
            return new byte[] { (byte)v, (byte)(v >> 8) };
        }
    }

    /// <summary>
    /// Command byte of a Bluetooth data frame; consecutive frames alternate between the two.
    /// </summary>
    public enum BTQ_SPP_HID_COMMAND : byte
    {
        DATA_WRITE1 = 0x01,
        DATA_WRITE2 = 0x02,
    }
}
