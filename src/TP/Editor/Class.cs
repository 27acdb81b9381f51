/*
 * Defines the data shapes that the editor exchanges with a label printer and keeps on disk. These
 * are a UDP packet record, register-sized label, header and bitmap records for USB-drive transfer,
 * a firmware update package, the locally stored file and page settings, and a page cell used only
 * for display. AliasValue holds one device register and converts its raw 16-bit value to and from
 * text in a chosen format. Apart from LocalPageData.Clone, LineCount and the AliasValue
 * conversions, the types only hold values; none of them packs itself into bytes. Constant gathers
 * the packet head, command codes, error and status codes, register addresses and page-description
 * codes that these records are filled with.
 */
using System;
using System.Collections.Generic;

namespace Vellevia.TP.Editor
{
    #region 通讯相关类
    /// <summary>
    /// UDP网络数据包
    /// </summary>
    [Serializable]
    public class UDP_Pack
    {
        /// <summary>
        /// Constant holds the matching values: UPD_HEAD for Head and the UDPCMD_ codes for CMD.
        /// </summary>
        public UInt16 Head { get; set; }
        public UInt16 CMD { get; set; }
        public UInt16 Length { get; set; }
        /// <summary>
        /// Data stays null until assigned, and nothing here keeps Length in step with Data.Length.
        /// </summary>
        public byte[] Data { get; set; }
        public UInt16 Crc { get; set; }
    }
    #endregion
    #region 数据类

    /// <summary>
    /// 标签每一行的参数，将编辑数据转成与寄存器对应的类型
    /// </summary>
    [Serializable]
    public class Lable_Setting
    {
        /// <summary>
        /// Each member already has the width the device register uses: 16-bit values first, then
        /// six single-byte fields.
        /// </summary>
        public ushort TxtOffSetAddress { get; set; }
        public UInt16 Lable_Length { get; set; }
        /// <summary>
        /// The PAGE_DES_ groups in Constant carry these field names: XIUSHI, DIR, LINE, ZIHAO and
        /// FRAME.
        /// </summary>
        public UInt16 xiushi { get; set; }
        public UInt16 Dir { get; set; }
        public UInt16 Lins { get; set; }
        public UInt16 ZiHao { get; set; }
        public UInt16 FrameStyle { get; set; }
        public UInt16 DesReg { get; set; }
        public byte Repeat { get; set; }
        public byte Word_Distance { get; set; }
        public byte Line_Distance { get; set; }
        public byte Aline { get; set; }
        public byte ByteLen { get; set; }
        public byte Reserve { get; set; }
    }

    /// <summary>
    /// U盘传输的标签信息文件头结构
    /// </summary>
    [Serializable]
    public class File_Header
    {
        public int FileSize { get; set; }             //文件大小
        /// <summary>
        /// Both name arrays start at a fixed 32 bytes, but the setters accept an array of any
        /// length, so a caller that replaces them must keep the size itself.
        /// </summary>
        public byte[] FlieName { get; set; } = new byte[32];           //名称
        public byte[] FileFormatStr { get; set; } = new byte[32];      //格式字符串
        public byte MatType { get; set; }             //耗材类型
        public byte FontStyleID { get; set; }         //字体类型
        public byte Cut { get; set; }                 //切纸
        public byte PitchNum { get; set; }            //打印份数
        /// <summary>
        /// UInt16 caps the total text length at 65535.
        /// </summary>
        public UInt16 TotalTxtLen { get; set; }       //文字总长度
    }

    /// <summary>
    /// U盘传输的标签Bitmap文件头结构
    /// </summary>
    [Serializable]
    public class Bitmap_Header
    {
        public int FileSize { get; set; }              //文件大小
        public byte[] FlieName { get; set; } = new byte[32];          //名称
        public byte[] FileFormatStr { get; set; } = new byte[32];     //格式字符串
        public byte MatType { get; set; }             //耗材类型
        /// <summary>
        /// Being a byte, the picture count is limited to 255.
        /// </summary>
        public byte BMPBuf_Num { get; set; }          //图片数量
    }

    /// <summary>
    /// U盘传输的打印信息数据
    /// </summary>
    [Serializable]
    public class File_Data
    {
        /// <summary>
        /// All three members start as empty instances, so a new File_Data never has a null header,
        /// settings list or word list.
        /// </summary>
        public File_Header FileHeader { get; set; } = new File_Header();
        public List<Lable_Setting> LableSettings { get; set; } = new List<Lable_Setting>();
        /// <summary>
        /// Words is a public field rather than a property.
        /// </summary>
        public List<String> Words = new List<string>();
    }

    /// <summary>
    /// U盘传输的图片数据
    /// </summary>
    [Serializable]
    public class Bitmap_Data
    {
        /// <summary>
        /// CutConfig starts at 0 and Margin at 12.
        /// </summary>
        public int CutConfig = 0;                          //切刀位置
        public Bitmap_Header BitmapHeader { get; set; } = new Bitmap_Header();
        /// <summary>
        /// BMP_Infs and Bit_Bufs are separate lists; nothing here forces them to the same length or
        /// pairs them by index.
        /// </summary>
        public List<BmpBufInf> BMP_Infs { get; set; } = new List<BmpBufInf>();
        public List<byte[]> Bit_Bufs = new List<byte[]>();
        public int Margin = 12;
    }

    /// <summary>
    /// U盘传输的BMP格式信息
    /// </summary>
    [Serializable]
    public class BmpBufInf
    {
        public UInt16 BufAddress { get; set; }
        public UInt16 BufSize { get; set; }
    }

    /// <summary>
    /// 固件更新包
    /// </summary>
    [Serializable]
    public class FirmFile_Data
    {
        public UInt32 DataSize { get; set; }    //准备更新的数据大小
        public UInt16 CRC_Check { get; set; }   //更新数据的CRC校验结果
        public byte[] Data { get; set; }    //更新数据
        /// <summary>
        /// DataOffeset defaults to 10.
        /// </summary>
        public UInt32 DataOffeset { get; set; } = 10;   //这两个值代表数据包距离开始存储的偏移量
    }
    #endregion
    #region 打印软件共用类
    /// <summary>
    /// 本地文件存储的文件信息
    /// </summary>
    public class LocalFileData
    {
        public string FileName { get; set; }
        public string MatType { get; set; }
        public int Deepness { get; set; }
        public string Cut { get; set; }
        public int Copy { get; set; }
        /// <summary>
        /// Both ends of the range default to 1, so a new file's range covers only the value 1.
        /// </summary>
        public int PrintRangeStart { get; set; } = 1; //设定连续打印范围
        public int PrintRangeEnd { get; set; } = 1;
        public bool OneByOne { get; set; }
        public int OffsetH { get; set; }
        public int OffsetV { get; set; }
        public int CurrentPageIndex { get; set; }
        /// <summary>
        /// Pages has no initializer and is null until assigned.
        /// </summary>
        public List<LocalPageData> Pages { get; set; }
    }

    /// <summary>
    /// 本地文件存储的每页打印数据
    /// </summary>
    public class LocalPageData
    {
        public decimal Length { get; set; }
        public bool AutoLength { get; set; }
        public int Repeat { get; set; }
        /// <summary>
        /// Margins defaults to 1, and CharSpace and LineSpace (below) default to -5.
        /// </summary>
        public decimal Margins { get; set; } = 1;
        public bool Revolve { get; set; }
        public string FontSize { get; set; }
        public string FontName { get; set; }
        public string Direction { get; set; }
        public string Effect { get; set; }
        public int FrameStyle { get; set; }
        public string SNType { get; set; }
        public string SNStart { get; set; }
        public string SNEnd { get; set; }
        public int SNStep { get; set; }
        public int CharSpace { get; set; } = -5;
        public int LineSpace { get; set; } = -5;
        public string Align { get; set; }
        public string CharWidth { get; set; }
        public int LineCount
        {
            get
            {
                // Two lines are reported only when both texts are non-empty; for example,
                // FirstLineText "A" with SecondLineText "" or null gives 1, and even two empty
                // texts still give 1.
                if (!string.IsNullOrEmpty(FirstLineText)&&!string.IsNullOrEmpty(SecondLineText))
                    return 2;
                return 1;
            }
           
        }
        public string FirstLineText { get; set; }
        public string SecondLineText { get; set; }
        /// <summary>
        /// The logo is left out of JSON, so Clone copies it separately.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Drawing.Bitmap LOGOImage { get; set; }

        /// <summary>
        /// 拷贝函数
        /// </summary>
        /// <returns></returns>
        public LocalPageData Clone()
        {
            // Produces a deep copy by serializing this page to JSON with Newtonsoft.Json and
            // deserializing the result into a new object, so the copy shares no reference-type
            // values with the original.
            LocalPageData newpagedata = null;
           
            try
            {
                
                if(LOGOImage!=null)
                {
                    // The logo is set aside for the round trip and then restored, so the original
                    // page ends up with the same Bitmap instance it had before.
                    System.Drawing.Bitmap logo = LOGOImage;
                    LOGOImage = null;
                    newpagedata = Newtonsoft.Json.JsonConvert.DeserializeObject<LocalPageData>(Newtonsoft.Json.JsonConvert.SerializeObject(this));
                    // new Bitmap(logo) builds a separate bitmap from the image, so the copy and
                    // the original can be changed or disposed independently.
                    newpagedata.LOGOImage = new System.Drawing.Bitmap(logo);
                    LOGOImage = logo;
                }
                else
                    newpagedata = Newtonsoft.Json.JsonConvert.DeserializeObject<LocalPageData>(Newtonsoft.Json.JsonConvert.SerializeObject(this));
            }
            catch
            {
                // Any exception during the copy makes Clone return null, so callers must check the
                // result.
                newpagedata = null;
            }
            return newpagedata; 
        }
    }
    /// <summary>
    /// 纯界面显示用，不用存储
    /// </summary>
    public class PageCellData
    {
        public string FirstLineText { get; set; }
        public string SecondLineText { get; set; }
        public System.Drawing.Bitmap LOGOImage { get; set; }

        public string Length { get; set; }
        public string Repeat { get; set; }
        public string FontSize { get; set; }
        public string Direction { get; set; }
        public string Align { get; set; }
    }

    /// <summary>
    /// 设备已存储的数据，为了便于显示以及统一地址
    /// </summary>
    public class AliasValue
    {
        // Attributes
        public int Address { get; set; }
        /// <summary>
        /// Address is not used by the conversion methods below; Value is the text form and RegVal
        /// the raw register.
        /// </summary>
        public string Name { get; set; }
        public string Value { get; set; }
        public ushort RegVal = 0;
        /// <summary>
        /// New instances render as unsigned decimal unless SetFormat chooses another format.
        /// </summary>
        public DisplayFormat ValFormatType = DisplayFormat.UnsigendDec;

        //Methods
        public void SetFormat(DisplayFormat Format)
        {
            // Storing the format and then re-rendering keeps Value consistent with the new format
            // without changing RegVal.
            this.ValFormatType=Format;
            RegtoStr();
        }
        public void UpdateFormat()
        {
            // Re-renders Value from the current RegVal, for use after RegVal has been assigned
            // directly.
            RegtoStr();
        }
        private void RegtoStr()
        {
            // Worked example for RegVal 0x1234: UnsigendDec gives "4660", Hex gives "0x1234",
            // Separate gives "18:52" and SignedDec gives "4660". For a format outside these four,
            // Value is left as it was.
            if (this.ValFormatType == DisplayFormat.UnsigendDec)
            {
                this.Value = this.RegVal.ToString();
            }
            else if (this.ValFormatType == DisplayFormat.Hex)
            {
                // X4 pads to four uppercase digits, so 0x00AB shows as "0x00AB".
                this.Value = "0x" + this.RegVal.ToString("X4");
            }
            else if (this.ValFormatType == DisplayFormat.Separate)
            {
                // The high byte and the low byte are shown as decimals joined by a colon, so
                // 0xFF01 shows as "255:1".
                this.Value = (this.RegVal >> 8 ).ToString() + ":" + (this.RegVal&0xff).ToString();
            }
            else if (this.ValFormatType == DisplayFormat.SignedDec)
            {
                // Casting to short reinterprets the high bit as the sign, so 0xFFFF shows as "-1"
                // and 0x8000 as "-32768".
                short newValue = (short)this.RegVal;
                this.Value = newValue.ToString();
            }

        }
        /// <summary>
        /// Parses Value into RegVal for the current format. Signed decimal and hex parsing go through
        /// Int16, so negative input wraps, e.g. "-1" becomes 0xFFFF; unsigned decimal parses through
        /// UInt16. Failures throw, except in the Separate format.
        /// </summary>
        public void StrtoVal()
        {
            if (this.ValFormatType == DisplayFormat.SignedDec)
            {
                this.RegVal = (ushort)Convert.ToInt16(this.Value);
            }
            else if (this.ValFormatType == DisplayFormat.Hex)
            {
                this.RegVal = (ushort)Convert.ToInt16(this.Value, 16);
            }
            else if (this.ValFormatType == DisplayFormat.Separate)
            {
                try
                {
                    // Any of ':', ',', ' ', '-' or '.' separates the two halves, so "18:52" and
                    // "18.52" both give 18 << 8 | 52 = 0x1234. A missing second part or unparsable
                    // text is swallowed, and RegVal keeps its previous value.
                    string[] parts = this.Value.Split(new char[] { ':', ',', ' ', '-', '.' });
                    this.RegVal = (ushort)((ushort)Convert.ToInt16(parts[0]) << 8 | (ushort)Convert.ToInt16(parts[1]));
                }
                catch
                {

                }
            }
            else
            {
                // Unsigned decimal accepts 0 to 65535; text such as "-1" or "70000" throws.
                this.RegVal = Convert.ToUInt16(this.Value);
            }
        }


    }
    #endregion
    #region 常量类
    /// <summary>
    /// 常量类，后续有新的常量部分可以在这个单独的类内进行添加。
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// UDP 常量
        /// </summary>
        public static readonly UInt16 UPD_HEAD = 0x5A7E;
        /// <summary>
        /// Codes 0 and 1 address single registers, while 0x100 to 0x105 cover file and flash
        /// transfer.
        /// </summary>
        public static readonly UInt16 UDPCMD_READ_REG = 0;
        public static readonly UInt16 UDPCMD_WRIET_REG = 1;
        public static readonly UInt16 UDPCMD_SET_WIRTE_FILE_ID = 0x100;
        public static readonly UInt16 UDPCMD_WIRTE_FILE_DATA = 0x101;
        public static readonly UInt16 UDPCMD_SET_READ_FLIE_ID = 0x102;
        public static readonly UInt16 UDPCMD_READ_FILE_DATA = 0x103;
        public static readonly UInt16 UDPCMD_WRITE_FLASH = 0x104;
        public static readonly UInt16 UDPCMD_READ_FLASH = 0x105;
        /// <summary>
        /// These error codes are single bytes.
        /// </summary>
        public static readonly byte ErrCode_Invalid_CMD = 0x01;
        public static readonly byte ErrCode_Invalid_Address = 0x02;
        public static readonly byte ErrCode_Invalid_Value = 0x03;
        public static readonly byte ErrCode_DeviceBusy= 0x07;
        /// <summary>
        /// 打印机当前状态常量
        /// </summary>
        public static readonly byte PRINTER_STATE_OK = 0;
        public static readonly byte PRINTER_STATE_RIBBON_BREAK = 1;
        public static readonly byte PRINTER_STATE_RIBBON_END = 2;
        public static readonly byte PRINTER_STATE_RIBBON_ERROR = 3;
        public static readonly byte PRINTER_STATE_MAT_END = 4;
        public static readonly byte PRINTER_STATE_PRINTERHEADER_ERROR = 5;
        public static readonly byte PRINTER_STATE_FILE_ERROR = 6;


        /// <summary>
        /// These codes are results for a parsed packet, one per part of UDP_Pack: head, command,
        /// length, data and CRC.
        /// </summary>
        public static readonly byte UDPUser_Analyse_OK = 0;
        public static readonly byte UDPUser_Analyse_Head_Err= 1;
        public static readonly byte UDPUser_Analyse_CMD_Err = 2;
        public static readonly byte UDPUser_Analyse_Length_Err = 3;
        public static readonly byte UDPUser_Analyse_Data_Err = 4;
        public static readonly byte UDPUser_Analyse_Crc_Err = 5;

        /// <summary>
        /// 设备内部变量对应寄存器常量
        /// </summary>
        public static readonly UInt16 UDPADDR_FILE_ID = 0;
        public static readonly UInt16 UDPADDR_STATE_ENABLED = 1;
        public static readonly UInt16 UDPADDR_COPY = 2;
        public static readonly UInt16 UDPADDR_SEQ_START = 3;
        public static readonly UInt16 UDPADDR_SEQ_COUNT = 4;
        public static readonly UInt16 UDPADDR_PRINT_INDEX = 5;
        public static readonly UInt16 UDPADDR_PRINT_PRI = 6;
        public static readonly UInt16 UDPADDR_STATE_VAL = 7;
        public static readonly UInt16 UDPADDR_MOTOR_REV = 8;
        public static readonly UInt16 UDPADDR_USEAGE_H = 9;
        public static readonly UInt16 UDPADDR_USEAGE_L = 10;
        public static readonly UInt16 UDPADDR_ADJUST_H = 11;
        public static readonly UInt16 UDPADDR_ADJUST_V = 12;
        public static readonly UInt16 UDPADDR_CUT_OFFSET = 13;
        public static readonly UInt16 UDPADDR_PRINT_DENSITY = 14;
        public static readonly UInt16 UDPADDR_PRINTHEAD_TYPE = 15;
        public static readonly UInt16 UDPADDR_RIBBONCHECK_ENABLED = 16;
        public static readonly UInt16 UDPADDR_CHECK_LENGTH = 17;
        public static readonly UInt16 UDPADDR_CORRECTED_LENGTH = 18;
        public static readonly UInt16 UDPADDR_PRINT_TESTPAGE = 19;
        public static readonly UInt16 UDPADDR_CHECK_MODULAR = 20;
        public static readonly UInt16 UDPADDR_NET_IP_H = 23;
        public static readonly UInt16 UDPADDR_NET_IP_L = 24;
        public static readonly UInt16 UDPADDR_NET_PORT = 25;
        public static readonly UInt16 UDPADDR_BAUDRATE = 26;
        public static readonly UInt16 UDPADDR_DATA_BIT = 27;
        public static readonly UInt16 UDPADDR_STOP_BIT = 28;
        public static readonly UInt16 UDPADDR_CHECK_BIT = 29;
        public static readonly UInt16 UDPADDR_MODBUS = 30;
        

        /// <summary>
        /// Page-description codes; the XIUSHI group has no value 1, and the ZIHAO group runs from 1
        /// to 6.
        /// </summary>
        public static readonly UInt16 PAGE_DES_XIUSHI_NONE = 0;
        public static readonly UInt16 PAGE_DES_XIUSHI_UNDERLINE = 2;
        public static readonly UInt16 PAGE_DES_XIUSHI_690LINE = 3;
        public static readonly UInt16 PAGE_DES_DIR_H = 0;
        public static readonly UInt16 PAGE_DES_DIR_V = 1;
        public static readonly UInt16 PAGE_DES_LINE_SINGLE = 0;
        public static readonly UInt16 PAGE_DES_LINE_DOUBLE = 1;
        public static readonly UInt16 PAGE_DES_ZIHAO_ONE = 1;
        public static readonly UInt16 PAGE_DES_ZIHAO_TWO = 2;
        public static readonly UInt16 PAGE_DES_ZIHAO_THREE = 3;
        public static readonly UInt16 PAGE_DES_ZIHAO_FOUR = 4;
        public static readonly UInt16 PAGE_DES_ZIHAO_FIVE = 5;
        public static readonly UInt16 PAGE_DES_ZIHAO_SIX = 6;
        public static readonly UInt16 PAGE_DES_FRAME_NONE = 0;
        public static readonly UInt16 PAGE_DES_FRAME_THINRECT = 1;
        public static readonly UInt16 PAGE_DES_FRAME_BOLDRECT = 2;
        public static readonly UInt16 PAGE_DES_FRAME_THINARC = 3;
        public static readonly UInt16 PAGE_DES_FRAME_BOLDARC = 4;
    }
    #endregion
}
