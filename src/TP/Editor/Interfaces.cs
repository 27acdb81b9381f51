using System;
using System.Text;
using System.Net.Sockets;
using Vellevia.UsbDev;
using System.ComponentModel;
using System.Drawing;

namespace Vellevia.TP.Editor
{
    /// <summary>
    /// Every member is static, so two transfers running at once would share one UDP link, one
    /// progress worker and one Interrupt flag.
    /// </summary>
    public class Interfaces
    {
        /// <summary>
        /// Optional progress sink: each paged read or write reports (page + 1) * 100 / pages when
        /// it is set and WorkerReportsProgress is true; null turns reporting off.
        /// </summary>
        public static BackgroundWorker worker;
        /// <summary>
        /// Bytes per page for every paged file and flash transfer; the page length travels in a
        /// 16-bit field, and e.g. 1300 bytes at 512 go out as 512, 512 and 276 at offsets 0, 512
        /// and 1024.
        /// </summary>
        public static int MAXPACKAGESIZE = 512;
        /// <summary>
        /// Cap on the image bytes in one bitmap block, before that block's 14-byte header is added;
        /// the bitmap builder rounds it down to whole columns.
        /// </summary>
        public const ushort BITBUF_SIZE_MAX = 8000;
        /// <summary>
        /// Cancellation flag polled inside the resend and busy-wait loops; every public transfer
        /// clears it on entry, so only a set made from another thread while a transfer runs stops
        /// it.
        /// </summary>
        public static bool Interrupt = false;

        /// <summary>
        /// 配置字库内容信息（未组合文件内容）
        /// </summary>
        /// <param name="file_Data"></param>
        public static void COMPLETE_FILE_DATA(ref File_Data file_Data)
        {
            //每个字串都必须有配置参数，否则不完成字库内容
            if(file_Data.Words.Count != file_Data.LableSettings.Count)
                return;

            // Fills the header counts, the per-string offsets and lengths, and the packed display
            // registers that FileData2Bytes later reads; nothing is touched when the string and
            // setting counts differ. The string count is stored in one byte, i.e. modulo 256.
            file_Data.FileHeader.PitchNum = (byte)((ushort)file_Data.Words.Count & 0xff);
            // TotalTxtLen is zeroed because the loop below adds into it, so calling this again
            // after editing Words rebuilds the total from scratch.
            file_Data.FileHeader.TotalTxtLen = 0;
            //补全文件头内容
            ushort addr = 0;
            // Offsets are assigned back to back in list order; e.g. encoded lengths 6 and 4 give
            // offsets 0 and 6 and a total of 10.
            for(int i=0;i<file_Data.Words.Count;i++)
            {
                //以行结束
                if(!file_Data.Words[i].EndsWith("\n"))
                {
                    // A newline is appended here, and it counts toward the string's encoded
                    // length, offset and total; Bytes2FileData later returns the strings with that
                    // newline still attached.
                    file_Data.Words[i] += "\n";
                }
                //计算字串长度
                byte len = (byte)Encoding.GetEncoding("gb2312").GetBytes(file_Data.Words[i]).Length;
                // The length is the GB2312 byte count, not the character count, so each Chinese
                // character adds two bytes; the byte cast keeps only the low eight bits.
                file_Data.FileHeader.TotalTxtLen += len;
                file_Data.LableSettings[i].ByteLen = len;
                file_Data.LableSettings[i].TxtOffSetAddress = addr;
                addr += len;
            }
            // The header is 74 bytes: a 32-byte name, a 4-byte size, a 32-byte format string, then
            // MatType, FontStyleID, Cut, PitchNum and a 2-byte text total. Each setting record
            // adds 12 bytes, and the text follows; e.g. 2 strings of 10 bytes in all give 74 + 24
            // + 10 = 108.
            file_Data.FileHeader.FileSize = 74 + (ushort)(file_Data.FileHeader.PitchNum) * 12 + file_Data.FileHeader.TotalTxtLen;

            // The 24-byte format tag is copied into the start of FileFormatStr, which must be at
            // least that long; any later bytes of the array are left as they were.
            byte[] fileformat = Encoding.GetEncoding("gb2312").GetBytes("TP OEM File Format V1.00");
            //字符串格式{ "TP OEM File Format V1.00", 32 }
            Array.Copy(fileformat, 0, file_Data.FileHeader.FileFormatStr, 0, fileformat.Length);

            //配置每个字串的显示状态
            for(int i=0;i<file_Data.LableSettings.Count;i++)
            {
                // Packs the display fields into the 16-bit DesReg: the low byte holds xiushi in
                // bits 0-1, Dir in bit 2, Lins in bit 3 and ZiHao in bits 4-7, and the high byte
                // holds FrameStyle in bits 0-3. Out-of-range values are masked, not rejected. E.g.
                // xiushi 1, Dir 1, Lins 0, ZiHao 3 and FrameStyle 2 give 0x35 and 0x02, so DesReg
                // is 0x0235.
                byte[] value = new byte[2];
                value[0] |= (byte)((file_Data.LableSettings[i].xiushi) & 0b00000011);
                value[0] |= (byte)((file_Data.LableSettings[i].Dir & 1) << 2);
                value[0] |= (byte)((file_Data.LableSettings[i].Lins & 1) << 3);
                value[0] |= (byte)((file_Data.LableSettings[i].ZiHao & 0xf) << 4);
                value[1] |= (byte)((file_Data.LableSettings[i].FrameStyle) & 0b00001111);
                // Bytes2FileData unpacks the same bit positions from the stored register, so both
                // places must change together.
                file_Data.LableSettings[i].DesReg = (ushort)(value[0] + (value[1] << 8));
            }

        }

        /// <summary>
        /// 配置位图内容信息（未组合文件内容）
        /// </summary>
        /// <param name="file_Data"></param>
        /// <param name="bitmap"></param>
        public static void COMPLETE_FILE_DATA(ref Bitmap_Data file_Data, Bitmap bitmap)
        {
            // Lays out a 70-byte header, then a 4-byte address/size entry per block, then the
            // blocks, each a 14-byte header plus image bytes. Height here is bytes per column,
            // rounded up from pixels; e.g. 30 pixels give 4.
            int width = bitmap.Width;
            int height = (bitmap.Height + 7) / 8;
            // With height 3 this gives 2666 * 3 = 7998 bytes; with height 4 it is the full 8000.
            ushort buf_Max = (ushort)(BITBUF_SIZE_MAX / height * height);   //每块只放整列

            // 将 Bitmap 转换为字节数组
            byte[] byteArray = BitmapToArray(bitmap);
            
            //缓存位置和大小信息
            ushort buf_Addr = 70; //记录 缓存起始地址 Addr
            ushort buf_Size;    //数据段大小
            // Counts the image bytes still to be assigned to blocks, held in 16 bits.
            ushort sendLen = (ushort)byteArray.Length;

            //生产缓存指针
            file_Data.BitmapHeader.BMPBuf_Num = (byte)((byteArray.Length + buf_Max - 1) / buf_Max);
            // The block count set just above is the ceiling of image bytes over the cap; e.g.
            // 20000 bytes with a 7998 cap give 3 blocks.
            file_Data.BMP_Infs.Clear();

            // Block data starts after the 70-byte header and the 4-byte-per-block table; with 3
            // blocks, the first block sits at 82.
            buf_Addr += (ushort)(file_Data.BitmapHeader.BMPBuf_Num * 4);

            // This first pass only fills the address table: each block is its data share plus 14
            // header bytes and starts where the previous one ended. E.g. 20000 bytes at cap 7998
            // give sizes 8012, 8012 and 4018 at addresses 82, 8094 and 16106.
            for(int i=0;i< file_Data.BitmapHeader.BMPBuf_Num; i++)
            {
                buf_Size = sendLen > buf_Max ? buf_Max : sendLen;
                file_Data.BMP_Infs.Add(new BmpBufInf()
                {
                    BufAddress = buf_Addr,
                    BufSize = (ushort)(buf_Size + 14),
                });
                sendLen -= buf_Size;
                buf_Addr += (ushort)(buf_Size + 14);
            }


            //必须依次生成 位图数据缓存 
            file_Data.Bit_Bufs.Clear();

            // The second pass repeats the same split in the same order, so block i fills exactly
            // BMP_Infs[i].BufSize bytes; the two loops must divide the data identically.
            sendLen = (ushort)byteArray.Length;
            // 8000 / height equals buf_Max / height, so a full block declares exactly as many
            // columns as its bytes hold; the last block declares whatever width remains.
            ushort columnsPerBuf = (ushort)(BITBUF_SIZE_MAX / height);
            for (int i = 0, index = 0; i < file_Data.BitmapHeader.BMPBuf_Num; i++)
            {
                buf_Size = sendLen > buf_Max ? buf_Max : sendLen;

                byte[] sendbuf = new byte[file_Data.BMP_Infs[i].BufSize];

                // Byte 2 holds the flags: bit 1 marks the first block, bits 2 and 3 both mark the
                // last, and the cut setting starts at bit 4. A single-block image with CutConfig 0
                // gets 0x0E.
                byte b1 = (byte)((i == 0) ? 1 : 0);//第一个是分包
                byte b2 = (byte)(i == file_Data.BitmapHeader.BMPBuf_Num - 1 ? 1 : 0);//最后一个是包尾
                sendbuf[2] = (byte)((b1 << 1) | (b2 << 2) | (b2 << 3) | ((byte)file_Data.CutConfig << 4));
                sendbuf[3] = 1;   //旋转角度

                // Width is handed out per block, up to columnsPerBuf at a time; e.g. 6000 columns
                // at 2666 per block give 2666, 2666 and 668.
                ushort w = (ushort)(width > columnsPerBuf ? columnsPerBuf : width);
                width -= w;
                sendbuf[4] = (byte)(w & 0xff);				    //图片横向点个数
                sendbuf[5] = (byte)(w >> 8);				    

                // Column height in bytes is written little-endian across bytes 6 and 7, with the
                // high byte always zero.
                sendbuf[6] = (byte)height;				    //图片纵向字节数
                sendbuf[7] = 0;				                //图片纵向字节数

                // Margin fills both 16-bit slots, bytes 8-9 and 10-11, in little-endian order;
                // bytes 12 and 13 stay zero.
                sendbuf[8] = (byte)(file_Data.Margin & 0xff);	    //间隔块和打印头间距
                sendbuf[9] = (byte)((file_Data.Margin) >> 8);

                sendbuf[10] = (byte)(file_Data.Margin & 0xff);
                sendbuf[11] = (byte)((file_Data.Margin) >> 8);    //上下间距
                sendbuf[12] = 0;
                sendbuf[13] = 0;

                // index advances by each block's data share, so the blocks hold consecutive,
                // non-overlapping slices of the image.
                Array.Copy(byteArray, index, sendbuf, 14, (int)buf_Size);
                file_Data.Bit_Bufs.Add(sendbuf);
                sendLen -= buf_Size;
                index += (int)buf_Size;
            }

            //6、生成文件总长度
            int bufTotalLen = 0;
            // FileSize comes from the built blocks and equals the last block's address plus its
            // size, e.g. 16106 + 4018 = 20124; FileData2Bytes allocates exactly this many bytes.
            for(int i = 0; i < file_Data.Bit_Bufs.Count;i++)
            {
                bufTotalLen += file_Data.Bit_Bufs[i].Length;
            }
            file_Data.BitmapHeader.FileSize = 70 + 4 * file_Data.Bit_Bufs.Count + bufTotalLen;

            // Stamps the same kind of 24-byte GB2312 format tag as the text file, with a different
            // tag.
            byte[] fileformat = Encoding.GetEncoding("gb2312").GetBytes("TP BMP File Format V1.00");
            //字符串格式{ "TP BMP File Format V1.00", 32 }
            Array.Copy(fileformat, 0, file_Data.BitmapHeader.FileFormatStr, 0, fileformat.Length);
        }

        /// <summary>
        /// Sets DataSize to the payload end, i.e. payload length plus offset, and computes
        /// CRC_Check over every payload byte; e.g. 1000 bytes at offset 16 give a DataSize of 1016.
        /// </summary>
        public static void COMPLETE_FILE_DATA(ref FirmFile_Data file_Data)
        {
            //更新文件大小
            file_Data.DataSize = (uint)(file_Data.Data.Length + file_Data.DataOffeset);

            //更新CRC校验码
            file_Data.CRC_Check = StreamCRC_A001(file_Data.Data);
        }
        /// <summary>
        /// 设置IP和端口
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static bool SET_IP_PORT(string ip, int port,int timeout=2000)
        {
            // Closes any current UdpUtil connection before opening the new one, so every later
            // call in this class uses the new address; the result is whatever Connct reports.
            UdpUtil.Close();
            return UdpUtil.Connct(ip,port, timeout);
        }
        /// <summary>
        /// 读寄存器
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="count"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool READ_REG( ushort addr, int count, ref UDP_Pack recvdata)
        {
            //读寄存器：上位机：Head+CMD+Length+addr+count+Crc。（Head：0x5A3E，参数全部16进制。）
            UDP_Pack pack = new UDP_Pack();
            // UDP_Pack_struct2Bytes emits the head, CMD and Length little-endian, then Data, then
            // the CRC low byte first; Length counts only Data, so the frame is Length + 8 bytes.
            pack.Head = 0x5A3E;
            pack.CMD = Constant.UDPCMD_READ_REG;
            pack.Length = 0x04;
            pack.Data = new byte[4];
            // Start address and register count both go little-endian; e.g. addr 0x0102 with count
            // 1 is sent as 02 01 01 00.
            pack.Data[0] = (byte)(addr & 0xff);
            pack.Data[1] = (byte)((addr >> 8) & 0xff);
            pack.Data[2] = (byte)(count & 0xff);
            pack.Data[3] = (byte)((count >> 8) & 0xff);
            // The CRC is taken over a frame serialized before Crc is set. This works because
            // CRC_A001 skips the last two bytes, where Crc sits; the frame is then serialized
            // again with the CRC in place.
            pack.Crc = CRC_A001(UDP_Pack_struct2Bytes(pack));
            if (UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
            {
                // The reply buffer holds count 16-bit registers plus 8 frame bytes.
                // Bytes2UDP_Pack_struct reads the CRC from the buffer's final two bytes, so this
                // length decides where the CRC is looked for.
                byte[] recv =new byte[6 + count * 2 + 2];
                if(UdpUtil.Read(ref recv))
                {
                    UDP_Pack parsed = Bytes2UDP_Pack_struct(recv);
                    if (parsed == null || parsed.Data.Length < count * 2)
                        return false;
                    // recvdata is set before the CRC and command checks, so a caller still sees a
                    // reply that then fails them; the busy-wait loops read the state byte through
                    // this.
                    recvdata = parsed;
                    if((recvdata.Crc== CRC_A001(recv))&&(recvdata.CMD == pack.CMD))
                        return true;
                }
            }
            // Reached when any write, read, parse, length, CRC or command-echo step fails.
            return false;
        }

        /// <summary>
        /// 写寄存器
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="val"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool WRIET_REG(ushort addr, ushort val, ref UDP_Pack recvdata)
        {
            //写寄存器：上位机：Head+CMD+Length+addr+count+Data+Crc。
            UDP_Pack pack = new UDP_Pack();
            pack.Head = 0x5A3E;
            pack.CMD = Constant.UDPCMD_WRIET_REG;
            pack.Length = 6;
            pack.Data = new byte[6];
            pack.Data[0] = (byte)(addr & 0xff);
            pack.Data[1] = (byte)((addr >> 8) & 0xff);
            // A register write always sends a count of 1. Unlike the address, the value goes high
            // byte first; e.g. 0x1234 is sent as 12 34.
            pack.Data[2] = 0x01;
            pack.Data[3] = 0x00;
            pack.Data[4] = (byte)((val >> 8) & 0xff);
            pack.Data[5] = (byte)(val & 0xff); 
            pack.Crc = CRC_A001(UDP_Pack_struct2Bytes(pack));
            if (UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
            {
                // The reply is expected to be 12 bytes, 8 frame bytes plus a 4-byte payload, and
                // passes the same CRC and command-echo checks as READ_REG.
                byte[] recv = new byte[12];
                if (UdpUtil.Read(ref recv))
                {
                    UDP_Pack parsed = Bytes2UDP_Pack_struct(recv);
                    if (parsed == null)
                        return false;
                    recvdata = parsed;
                    if ((recvdata.Crc == CRC_A001(recv))&&(recvdata.CMD == pack.CMD))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 设置文件ID和大小
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="fileSize"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool SET_WIRTE_FILE_ID(ushort fileId, int fileSize, ref UDP_Pack recvdata)
        {
            //写文件号和文件大小，然后重复读状态寄存器，0x80 表示忙
            UDP_Pack pack = new UDP_Pack();
            pack.Head = 0x5A3E;
            pack.CMD = Constant.UDPCMD_SET_WIRTE_FILE_ID;
            pack.Length = 6;
            pack.Data = new byte[6];
            pack.Data[0] = (byte)(fileId & 0xff);
            pack.Data[1] = (byte)((fileId >> 8) & 0xff);
            // File size is sent as four little-endian bytes; e.g. 108 goes as 6C 00 00 00.
            pack.Data[2] = (byte)(fileSize & 0xff);
            pack.Data[3] = (byte)((fileSize >> 8) & 0xff);
            pack.Data[4] = (byte)((fileSize >> 16) & 0xff);
            pack.Data[5] = (byte)((fileSize >> 24) & 0xff);
            pack.Crc = CRC_A001(UDP_Pack_struct2Bytes(pack));
            // Up to three attempts, 10 ms apart, each resending the same frame until a reply
            // parses with a matching CRC and command.
            for(int i=0; i< 3; i++)
            {
                if (UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                {
                    byte[] recv = new byte[14];

                    if (UdpUtil.Read(ref recv))
                    {
                        UDP_Pack parsed = Bytes2UDP_Pack_struct(recv);
                        if (parsed != null)
                            recvdata = parsed;
                        if ((parsed != null) && (recvdata.Crc == CRC_A001(recv))&&(recvdata.CMD == pack.CMD))
                        {
                            UDP_Pack statePack = new UDP_Pack();
                            // Once the command is accepted, the state register is read up to 1000
                            // times until a reply arrives with bit 0x80 clear, and reads without
                            // data sleep an extra 10 ms. True is returned here whether the bit
                            // cleared or the tries ran out.
                            int triesLeft = 1000;
                            do
                            {
                                triesLeft -= 1;
                                System.Threading.Thread.Sleep(1);
                                READ_REG(Constant.UDPADDR_STATE_VAL, 1, ref statePack);
                                // continue in a do-while jumps straight to the condition, so a
                                // read that returned data skips the extra wait.
                                if(statePack.Data==null)
                                    System.Threading.Thread.Sleep(10);
                                else
                                    continue;
                            }
                            while(((statePack.Data == null) || ((statePack.Data[0]& 0x80) == 0x80))&&(triesLeft>0));
                            return true;
                        }
                    }
                }
                System.Threading.Thread.Sleep(10);
            }
            

            return false;
        }

        /// <summary>
        /// 写入字库
        /// </summary>
        /// <param name="file_Data"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool WIRTE_FILE_DATA(File_Data file_Data, ref UDP_Pack recvdata)
        {
            // Each typed wrapper clears Interrupt, flattens its structure with FileData2Bytes and
            // hands the bytes to the generic page writer, which clears Interrupt again.
            Interrupt = false;
            byte[] filebytes = FileData2Bytes(file_Data);
            return WIRTE_FILE_DATA(filebytes, ref recvdata);
        }
            
        /// <summary>
        /// 固件升级
        /// </summary>
        /// <param name="file_Data"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool WIRTE_FILE_DATA(FirmFile_Data file_Data, ref UDP_Pack recvdata)
        {
            Interrupt = false;
            // The flattened image carries DataSize and CRC_Check exactly as stored, so
            // COMPLETE_FILE_DATA for firmware has to run first to make them match Data.
            byte[] filebytes = FileData2Bytes(file_Data);
            return WIRTE_FILE_DATA(filebytes, ref recvdata);
        }


        /// <summary>
        /// 写入文件数据 通用
        /// </summary>
        /// <param name="bytedata"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool WIRTE_FILE_DATA(byte[] bytedata, ref UDP_Pack recvdata)
        {
            Interrupt = false;
            UDP_Pack pack ;
            UDP_Pack statePack;
            byte[] _recv;
            // The page count is the ceiling of bytes over MAXPACKAGESIZE; an empty array gives
            // zero pages and returns true at once.
            int pagenum = (bytedata.Length + MAXPACKAGESIZE-1) / MAXPACKAGESIZE;
            for (int i = 0; i < pagenum; i++)
            {
                int index = i * MAXPACKAGESIZE;
                // Only the last page can be short; e.g. 1300 bytes give pages of 512, 512 and 276.
                int size = (i == (pagenum - 1)) ? (bytedata.Length - i * MAXPACKAGESIZE) : MAXPACKAGESIZE;
                //分包发送，头 4byte 是起始地址，后 2byte 是数据长度
                pack = new UDP_Pack();
                pack.Head = 0x5A3E;
                pack.CMD = Constant.UDPCMD_WIRTE_FILE_DATA;
                pack.Length = (ushort)(6+size);
                pack.Data = new byte[6+size];
                // E.g. the third page of 1300 bytes sends offset 00 04 00 00 (1024) and size 14 01
                // (276).
                pack.Data[0] = (byte)(index & 0xff);
                pack.Data[1] = (byte)(index >> 8 & 0xff);
                pack.Data[2] = (byte)(index >> 16 & 0xff);
                pack.Data[3] = (byte)(index >> 24 & 0xff);
                pack.Data[4] = (byte)(size & 0xff);
                pack.Data[5] = (byte)((size >> 8) & 0xff);
                System.Array.Copy(bytedata, (i * MAXPACKAGESIZE), pack.Data, 6, size);
                pack.Crc = CRC_A001(UDP_Pack_struct2Bytes(pack));
                if (!UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                    return false;
                // The acknowledgement is expected to be 14 bytes: 8 frame bytes and a 6-byte echo
                // of offset and size.
                _recv = new byte[14];
                // With no reply, the same frame is resent every 10 ms with no retry limit; the
                // loop ends only on a reply, a failed send or Interrupt.
                while (!UdpUtil.Read(ref _recv))
                {
                    System.Threading.Thread.Sleep(10);
                    if (!UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                        return false;

                    //中断写入操作
                    if (Interrupt)
                        return false;
                }
                UDP_Pack parsed = Bytes2UDP_Pack_struct(_recv);
                if (parsed == null)
                    return false;
                recvdata = parsed;
                // A reply that parses but fails the CRC or command echo aborts the whole transfer;
                // the page is not retried.
                if ((recvdata.Crc != CRC_A001(_recv)) || (recvdata.CMD != pack.CMD))
                    return false;

                // statePack starts as two zero bytes so that Data[0] can be read even when
                // READ_REG gets nothing; a read that fails before any reply leaves zero there and
                // ends the wait. The next page goes out only after bit 0x80 clears, and only
                // Interrupt limits this wait.
                statePack = new UDP_Pack();
                statePack.Data = new byte[2];
                do
                {
                   //中断写入操作
                   if (Interrupt)
                      return false;

                    READ_REG(Constant.UDPADDR_STATE_VAL, 1, ref statePack);
                }
                while ((statePack.Data[0] & 0x80) == 0x80);

                //上报发送进度求百分比 = 当前发送/总次数*100
                if (worker != null && worker.WorkerReportsProgress)
                {
                    // Progress is the share of pages done; e.g. 1 of 3 gives 33 and 3 of 3 gives
                    // 100.
                    worker.ReportProgress((i + 1) * 100 / pagenum);
                }
            }

            return true;
        }

        /// <summary>
        /// 写入 位图 数据
        /// </summary>
        /// <param name="file_Data"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool WIRTE_FILE_DATA(Bitmap_Data file_Data, ref UDP_Pack recvdata)
        {
            Interrupt = false;
            // FileData2Bytes allocates BitmapHeader.FileSize bytes and copies the built blocks, so
            // the bitmap COMPLETE_FILE_DATA must already have run.
            byte[] filebytes = FileData2Bytes(file_Data);
            return WIRTE_FILE_DATA(filebytes, ref recvdata);
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool SET_READ_FILE_ID(ushort fileId, ref UDP_Pack recvdata)
        {
            //设置要读取的文件号
            UDP_Pack pack = new UDP_Pack();
            pack.Head = 0x5A3E;
            pack.CMD = Constant.UDPCMD_SET_READ_FLIE_ID;
            pack.Length = 2;
            pack.Data = new byte[2];
            pack.Data[0] = (byte)(fileId & 0xff);
            pack.Data[1] = (byte)((fileId >> 8) & 0xff);
            pack.Crc = CRC_A001(UDP_Pack_struct2Bytes(pack));
            // Up to five attempts with no delay between them; the reply is 14 bytes, and recvdata
            // takes any reply that parses, even when the checks then fail.
            for(int i =0; i < 5;i++)
            {
                if (UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                {
                    byte[] recv = new byte[14];

                    if (UdpUtil.Read(ref recv))
                    {
                        UDP_Pack parsed = Bytes2UDP_Pack_struct(recv);
                        if (parsed != null)
                            recvdata = parsed;
                        if ((parsed != null) && (recvdata.Crc == CRC_A001(recv))&&(recvdata.CMD == pack.CMD))
                            return true;
                    }
                }
            }
            
            return false;
        }

        public static bool READ_FILE_DATA(int fileSize, ref File_Data fileData, ref UDP_Pack recvdata)
        {
            Interrupt = false;
            if (fileSize == 0)
                return false;

            // A zero size returns earlier, with fileData unchanged. After this point fileData is
            // replaced, so on failure it holds either an empty File_Data or whatever
            // Bytes2FileData filled.
            fileData = new File_Data();
            byte[] filebytes = null;
            if (READ_FILE_DATA(fileSize, ref recvdata, out filebytes))
            {
                return Bytes2FileData(filebytes, out fileData);
            }
            else
                return false;
        }

        /// <summary>
        /// 读取固件
        /// </summary>
        /// <param name="fileSize"></param>
        /// <param name="fileData"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool READ_FILE_DATA(int fileSize, ref FirmFile_Data fileData, ref UDP_Pack recvdata)
        {
            Interrupt = false;
            if (fileSize == 0)
                return false;

            fileData = new FirmFile_Data();
            byte[] filebytes = null;
            // Same flow for firmware: Bytes2FileData takes the payload from DataOffeset up to
            // DataSize in the read bytes.
            if (READ_FILE_DATA(fileSize, ref recvdata, out filebytes))
            {
                return Bytes2FileData(filebytes, out fileData);
            }
            else
                return false;
        }

        /// <summary>
        /// 通用函数读取数据
        /// </summary>
        /// <param name="fileSize"></param>
        /// <param name="recvdata"></param>
        /// <param name="filebytes"></param>
        /// <returns></returns>
        public static bool READ_FILE_DATA(int fileSize, ref UDP_Pack recvdata, out byte[] filebytes)
        {
            Interrupt = false;
            // filebytes is allocated before the zero-size check, so a size of 0 returns false with
            // a zero-length array.
            filebytes = new byte[fileSize];

            if (fileSize == 0)
                return false;

            //读文件:分包读取（包大小最大512 byte），起始地址 4 byte+数据长度 2 byte；crc 校验通过后再发送下一次读命令，直到读完文件。
            UDP_Pack pack;
            byte[] _recv;
            int pagenum = (fileSize + MAXPACKAGESIZE - 1) / MAXPACKAGESIZE;
            for (int i = 0; i < pagenum; i++)
            {
                int index = i * MAXPACKAGESIZE;
                // Pages mirror the write path, but the request carries only offset and size, so
                // Length is 6 and the page bytes arrive in the reply.
                int size = (i == (pagenum - 1)) ? (filebytes.Length - i * MAXPACKAGESIZE) : MAXPACKAGESIZE;
                pack = new UDP_Pack();
                pack.Head = 0x5A3E;
                pack.CMD = Constant.UDPCMD_READ_FILE_DATA;
                pack.Length = 6;
                pack.Data = new byte[6];
                pack.Data[0] = (byte)(index & 0xff);
                pack.Data[1] = (byte)(index >> 8 & 0xff);
                pack.Data[2] = (byte)(index >> 16 & 0xff);
                pack.Data[3] = (byte)(index >> 24 & 0xff);
                pack.Data[4] = (byte)(size & 0xff);
                pack.Data[5] = (byte)((size >> 8) & 0xff);
                pack.Crc = CRC_A001(UDP_Pack_struct2Bytes(pack));
                if (!UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                    return false;
                    
                // The reply is expected to be 8 frame bytes, a 6-byte offset/size echo and the
                // page data; the data is copied from just after the echo to the page's offset.
                _recv = new byte[14 + size];
                // Resends every 10 ms until a reply arrives, a send fails or Interrupt is set.
                while (!UdpUtil.Read(ref _recv))
                {
                    System.Threading.Thread.Sleep(10);
                    if (!UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                        return false;

                    //中断读入操作
                    if (Interrupt)
                        return false;
                }
                UDP_Pack parsed = Bytes2UDP_Pack_struct(_recv);
                if (parsed == null)
                    return false;
                recvdata = parsed;
                // A reply too short to hold the echo and the full page ends the read, which keeps
                // the copy below within bounds.
                if ((recvdata.Crc != CRC_A001(_recv)) || (recvdata.CMD != pack.CMD) || (recvdata.Data.Length < 6 + size))
                    return false;

                System.Array.Copy(recvdata.Data, 6, filebytes, index, size);

                //上报发送进度求百分比 = 当前发送/总次数*100
                if (worker != null && worker.WorkerReportsProgress)
                {
                    worker.ReportProgress((i + 1) * 100 / pagenum);
                }
            }
            return true;
        }


        /// <summary>
        /// 读取FLASH
        /// </summary>
        /// <param name="startAddr"></param>
        /// <param name="dataSize"></param>
        /// <param name="filebytes"></param>
        /// <param name="recvdata"></param>
        /// <returns></returns>
        public static bool READ_FLASH(int startAddr, int dataSize, ref byte[] filebytes, ref UDP_Pack recvdata)
        {
            Interrupt = false;
            int totalSize = dataSize;
            // filebytes is replaced by a fresh array of dataSize bytes; a size of 0 gives no pages
            // and returns true with an empty array.
            filebytes = new byte[totalSize];
            //读 flash:分包读取（包大小最大512 byte），起始地址 4 byte+数据长度 2 byte；crc 校验通过后再发送下一次读命令。
            UDP_Pack pack;
            byte[] _recv;
            int pagenum = (totalSize + MAXPACKAGESIZE - 1) / MAXPACKAGESIZE;
            for (int i = 0; i < pagenum; i++)
            {
                // Device addresses start at startAddr, while the local copy goes to the page
                // offset within filebytes; e.g. with startAddr 0x1000, page 1 requests 0x1200 and
                // fills from byte 512.
                int index = i * MAXPACKAGESIZE + startAddr;
                int size = (i == (pagenum - 1)) ? (filebytes.Length - i * MAXPACKAGESIZE) : MAXPACKAGESIZE;
                pack = new UDP_Pack();
                pack.Head = 0x5A3E;
                pack.CMD = Constant.UDPCMD_READ_FLASH;
                pack.Length = 6;
                pack.Data = new byte[6];
                pack.Data[0] = (byte)(index & 0xff);
                pack.Data[1] = (byte)(index >> 8 & 0xff);
                pack.Data[2] = (byte)(index >> 16 & 0xff);
                pack.Data[3] = (byte)(index >> 24 & 0xff);
                pack.Data[4] = (byte)(size & 0xff);
                pack.Data[5] = (byte)((size >> 8) & 0xff);
                pack.Crc = CRC_A001(UDP_Pack_struct2Bytes(pack));
                if (!UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                    return false;

                _recv = new byte[14 + size];
                while (!UdpUtil.Read(ref _recv))
                {
                    System.Threading.Thread.Sleep(10);
                    if (!UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                        return false;

                    //中断读入操作
                    if (Interrupt)
                        return false;
                }

                UDP_Pack parsed = Bytes2UDP_Pack_struct(_recv);
                if (parsed == null)
                    return false;
                recvdata = parsed;
                if ((recvdata.Crc == CRC_A001(_recv))&&(recvdata.CMD == pack.CMD)&&(recvdata.Data.Length >= 6 + size))
                {
                    System.Array.Copy(recvdata.Data, 6, filebytes, index - startAddr, size);
                }
                else
                    return false;

                //上报发送进度求百分比 = 当前发送/总次数*100
                if (worker != null && worker.WorkerReportsProgress)
                {
                    worker.ReportProgress((i + 1) * 100 / pagenum);
                }
            }
            return true;
        }


        public static bool WRITE_FLASH(int startAddr, int dataSize, byte[] filedata, ref UDP_Pack recvdata)
        {
            Interrupt = false;
            int totalSize = dataSize;
            // A non-positive size is rejected up front; filedata must hold at least dataSize
            // bytes, because each page is copied from it by page offset.
            if (totalSize <= 0)
                return false;
            //写 flash:分包发送，每包写完后重复读状态寄存器，0x80 表示忙
            UDP_Pack pack;
            byte[] _recv;
            UDP_Pack statePack;
            int pagenum = (totalSize + MAXPACKAGESIZE - 1) / MAXPACKAGESIZE;
            for (int i = 0; i < pagenum; i++)
            {
                // The device address is startAddr plus the page offset, while the source slice is
                // taken at the page offset alone.
                int index = i * MAXPACKAGESIZE + startAddr;
                int size = (i == (pagenum - 1)) ? (totalSize - i * MAXPACKAGESIZE) : MAXPACKAGESIZE;
                pack = new UDP_Pack();
                pack.Head = 0x5A3E;
                pack.CMD = Constant.UDPCMD_WRITE_FLASH;
                pack.Length = (ushort)(6 + size);
                pack.Data = new byte[6 + size];
                pack.Data[0] = (byte)(index & 0xff);
                pack.Data[1] = (byte)(index >> 8 & 0xff);
                pack.Data[2] = (byte)(index >> 16 & 0xff);
                pack.Data[3] = (byte)(index >> 24 & 0xff);
                pack.Data[4] = (byte)(size & 0xff);
                pack.Data[5] = (byte)((size >> 8) & 0xff);
                System.Array.Copy(filedata, (i * MAXPACKAGESIZE), pack.Data, 6, size);
                pack.Crc = CRC_A001(UDP_Pack_struct2Bytes(pack));
                if (!UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                    return false;

                _recv = new byte[14];
                while (!UdpUtil.Read(ref _recv))
                {
                    System.Threading.Thread.Sleep(10);
                    if (!UdpUtil.Write(UDP_Pack_struct2Bytes(pack)))
                        return false;

                    //中断写入操作
                    if (Interrupt)
                        return false;
                }

                UDP_Pack parsed = Bytes2UDP_Pack_struct(_recv);
                if (parsed == null)
                    return false;
                recvdata = parsed;
                if ((recvdata.Crc != CRC_A001(_recv)) || (recvdata.CMD != pack.CMD))
                    return false;

                statePack = new UDP_Pack();
                statePack.Data = new byte[2];
                do
                {
                    //中断读入操作
                    if (Interrupt)
                        return false;

                    // Each busy-wait step calls UdpUtil.Delay(1000) before reading the state
                    // register. As in the file writer, there is no count limit: the wait ends when
                    // bit 0x80 clears, when no reply ever fills the zeroed preset, or when
                    // Interrupt is set.
                    UdpUtil.Delay(1000);
                    READ_REG(Constant.UDPADDR_STATE_VAL, 1, ref statePack);
                }
                while ((statePack.Data[0] & 0x80) == 0x80);

                //上报发送进度求百分比 = 当前发送/总次数*100
                if (worker != null && worker.WorkerReportsProgress)
                {
                    worker.ReportProgress((i + 1) * 100 / pagenum);
                }
            }
            return true;
        }

        /// <summary>
        /// CRC16 校验（多项式 0xA001），计算整个数组
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static ushort StreamCRC_A001(byte[] data)
        {
            // Reflected CRC-16 with polynomial 0xA001, initial value 0xFFFF and no final XOR (the
            // Modbus CRC), run over every byte; it serves as the firmware payload checksum. An
            // empty array gives 0xFFFF.
            ushort crc = 0xFFFF;
            int i, j;
            byte ch;
            for (i = 0; i < data.Length; i++)
            {
                ch = data[i];
                crc ^= ch;
                for (j = 0; j < 8; j++)
                {
                    if ((crc & 1) > 0)
                    {
                        crc >>= 1;
                        crc ^= 0xA001;
                    }
                    else
                        crc >>= 1;
                }
            }
            return crc;
        }


        /// <summary>
        /// CRC16 校验（多项式 0xA001），不计算末尾 2 字节
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static ushort CRC_A001(byte[] data)
        {
            ushort crc = 0xFFFF;
            int i, j;
            byte ch;
            // Same CRC, but over all bytes except the last two, so it can run on a whole frame
            // whose tail holds the CRC; arrays of two bytes or fewer give 0xFFFF.
            for (i = 0; i < data.Length - 2; i++)
            {
                ch = data[i];
                crc ^= ch;
                for (j = 0; j < 8; j++)
                {
                    if ((crc & 1) > 0)
                    {
                        crc >>= 1;
                        crc ^= 0xA001;
                    }
                    else
                        crc >>= 1;
                }
            }
            return crc;
        }

        /// <summary>
        /// 结构体转字节数组
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] UDP_Pack_struct2Bytes(UDP_Pack data)
        {
            if (data == null)
                return null;

            // A null packet returns null. Otherwise the frame is Data length plus 8 bytes, and
            // Data must hold at least Length bytes or Array.Copy throws.
            byte[] _pack = new byte[data.Length + 8];
            _pack[0] = (byte)(data.Head & 0xff);
            _pack[1] = (byte)((data.Head >> 8) & 0xff);
            _pack[2] = (byte)(data.CMD & 0xff);
            _pack[3] = (byte)((data.CMD >> 8) & 0xff);
            _pack[4] = (byte)(data.Length & 0xff);
            _pack[5] = (byte)((data.Length >> 8) & 0xff);
            Array.Copy(data.Data, 0, _pack, 6, data.Length);
            _pack[_pack.Length - 2] = (byte)(data.Crc & 0xff);
            _pack[_pack.Length - 1] = (byte)((data.Crc >> 8) & 0xff);

            return _pack;
        }
        /// <summary>
        /// 解析结构体
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static UDP_Pack Bytes2UDP_Pack_struct(byte[] bytes)
        {
            // Rejects null, any input under 10 bytes, and any Length that would run into the final
            // two CRC bytes; bytes between the data and the CRC are ignored.
            if ((bytes == null) || (bytes.Length < 10))
                return null;

            UDP_Pack data = new UDP_Pack();
            data.Head = (ushort)(bytes[0] + (bytes[1] << 8));
            data.CMD = (ushort)(bytes[2] + (bytes[3] << 8));
            data.Length = (ushort)(bytes[4] + (bytes[5] << 8));
            if (data.Length > bytes.Length - 8)
                return null;
            data.Data = new byte[data.Length];
            Array.Copy(bytes, 6, data.Data, 0, data.Length);
            // The CRC is read from the array's last two bytes, not from just after Data.
            data.Crc = (ushort)(bytes[bytes.Length - 2] + (bytes[bytes.Length - 1] << 8));
            return data;
        }


        /// <summary>
        /// 用户字库数据结构体 转 字节
        /// </summary>
        /// <param name="file_Data"></param>
        /// <returns></returns>
        public static byte[] FileData2Bytes(File_Data file_Data)
        {
            int index = 0;
            // The buffer size is recomputed from PitchNum and TotalTxtLen rather than taken from
            // FileSize, so those counts must match Words and LableSettings as COMPLETE_FILE_DATA
            // leaves them.
            byte[] filebytes = new byte[74 + file_Data.FileHeader.PitchNum * 12 + file_Data.FileHeader.TotalTxtLen];
            //文件标题（32byte）
            Array.Copy(file_Data.FileHeader.FlieName, 0, filebytes, index, file_Data.FileHeader.FlieName.Length);
            // The name field always advances 32 bytes, whatever the length of the FlieName array.
            index += 32;
            filebytes[index] = (byte)(file_Data.FileHeader.FileSize & 0xff);
            filebytes[index + 1] = (byte)((file_Data.FileHeader.FileSize >> 8) & 0xff);
            filebytes[index + 2] = (byte)((file_Data.FileHeader.FileSize >> 16) & 0xff);
            filebytes[index + 3] = (byte)((file_Data.FileHeader.FileSize >> 24) & 0xff);
            index += 4;
            //文件格式（32byte）
            Array.Copy(file_Data.FileHeader.FileFormatStr, 0, filebytes, index, file_Data.FileHeader.FileFormatStr.Length);
            index += 32;
            filebytes[index] = file_Data.FileHeader.MatType;
            index += 1;
            filebytes[index] = file_Data.FileHeader.FontStyleID;
            index += 1;
            filebytes[index] = file_Data.FileHeader.Cut;
            index += 1;
            filebytes[index] = file_Data.FileHeader.PitchNum;
            index += 1;
            filebytes[index] = (byte)(file_Data.FileHeader.TotalTxtLen & 0xff);
            filebytes[index+1] = (byte)((file_Data.FileHeader.TotalTxtLen>>8) & 0xff);
            index += 2;

            // Each 12-byte record holds offset, Lable_Length and DesReg as little-endian 16-bit
            // values, then Repeat, Word_Distance, Line_Distance, Aline, ByteLen and Reserve at one
            // byte each.
            for (int i = 0; i < file_Data.FileHeader.PitchNum; i++)//字符串个数（n*bytes）
            {
                //添加字符信息
                filebytes[index] = (byte)(file_Data.LableSettings[i].TxtOffSetAddress & 0xff); index += 1;//字符偏移地址
                filebytes[index] = (byte)((file_Data.LableSettings[i].TxtOffSetAddress >> 8) & 0xff); index += 1;

                filebytes[index] = (byte)(file_Data.LableSettings[i].Lable_Length & 0xff); index += 1;//字符长度
                filebytes[index] = (byte)((file_Data.LableSettings[i].Lable_Length >> 8) & 0xff); index += 1;

                filebytes[index] = (byte)(file_Data.LableSettings[i].DesReg & 0xff); index += 1;//第1个字符寄存器
                filebytes[index] = (byte)((file_Data.LableSettings[i].DesReg >> 8) & 0xff); index += 1;

                filebytes[index] = (byte)(file_Data.LableSettings[i].Repeat & 0xff); index += 1;//打印次数
                filebytes[index] = (byte)(file_Data.LableSettings[i].Word_Distance & 0xff); index += 1;//单个字符间距
                filebytes[index] = (byte)(file_Data.LableSettings[i].Line_Distance & 0xff); index += 1;//行间距
                filebytes[index] = (byte)(file_Data.LableSettings[i].Aline & 0xff); index += 1;//对齐方式

                filebytes[index] = (byte)(file_Data.LableSettings[i].ByteLen & 0xff); index += 1;//字符串的小段长度，一个字段不超过 255
                filebytes[index] = (byte)(file_Data.LableSettings[i].Reserve & 0xff); index += 1;
            }

            // The texts follow the records in list order and are encoded to GB2312 again, so their
            // lengths must still equal the ByteLen values computed earlier.
            for (int i = 0; i < file_Data.FileHeader.PitchNum; i++)//字符串个数（每个 n 个 bytes，GB2312格式）
            {
                byte[] data = Encoding.GetEncoding("gb2312").GetBytes(file_Data.Words[i]);//传入字符串 Gb2312
                Array.Copy(data, 0, filebytes, index, data.Length);
                index += data.Length;
            }

            return filebytes;
        }

        public static byte[] FileData2Bytes(FirmFile_Data file_Data)
        {
            int index = 0;
            // The image is DataOffeset plus the payload length: a 10-byte header of DataSize,
            // DataOffeset and CRC_Check comes first, and the payload is copied in at DataOffeset.
            byte[] filebytes = new byte[file_Data.DataOffeset + file_Data.Data.Length];
            //文件大小
            filebytes[index] = (byte)(file_Data.DataSize & 0xff);
            filebytes[index + 1] = (byte)((file_Data.DataSize >> 8) & 0xff);
            filebytes[index + 2] = (byte)((file_Data.DataSize >> 16) & 0xff);
            filebytes[index + 3] = (byte)((file_Data.DataSize >> 24) & 0xff);
            index += 4;
            //偏移地址
            filebytes[index] = (byte)(file_Data.DataOffeset & 0xff);
            filebytes[index + 1] = (byte)((file_Data.DataOffeset >> 8) & 0xff);
            filebytes[index + 2] = (byte)((file_Data.DataOffeset >> 16) & 0xff);
            filebytes[index + 3] = (byte)((file_Data.DataOffeset >> 24) & 0xff);
            index += 4;
            //校验码
            filebytes[index] = (byte)(file_Data.CRC_Check & 0xff);
            filebytes[index + 1] = (byte)((file_Data.CRC_Check >> 8) & 0xff);
            index += 2;
            //数据
            index = (int)file_Data.DataOffeset;
            Array.Copy(file_Data.Data, 0, filebytes, index, file_Data.Data.Length);

            return filebytes;
        }

        /// <summary>
        /// 位图数据结构体 转 字节
        /// </summary>
        /// <param name="file_Data"></param>
        /// <returns></returns>
        public static byte[] FileData2Bytes(Bitmap_Data file_Data)
        {
            int index = 0;
            // The size comes from BitmapHeader.FileSize. The layout is a 32-byte name, 4-byte
            // size, 32-byte format, MatType and block count, then the 4-byte table entries and the
            // blocks in order.
            byte[] filebytes = new byte[file_Data.BitmapHeader.FileSize];
            //文件标题（32byte）
            Array.Copy(file_Data.BitmapHeader.FlieName, 0, filebytes, index, file_Data.BitmapHeader.FlieName.Length);
            index += 32;
            filebytes[index] = (byte)(file_Data.BitmapHeader.FileSize & 0xff);
            filebytes[index + 1] = (byte)((file_Data.BitmapHeader.FileSize >> 8) & 0xff);
            filebytes[index + 2] = (byte)((file_Data.BitmapHeader.FileSize >> 16) & 0xff);
            filebytes[index + 3] = (byte)((file_Data.BitmapHeader.FileSize >> 24) & 0xff);
            index += 4;
            //文件格式（32byte）
            Array.Copy(file_Data.BitmapHeader.FileFormatStr, 0, filebytes, index, file_Data.BitmapHeader.FileFormatStr.Length);
            index += 32;
            filebytes[index] = file_Data.BitmapHeader.MatType;
            index += 1;
            filebytes[index] = file_Data.BitmapHeader.BMPBuf_Num;
            index += 1;

            for (int i = 0; i < file_Data.BitmapHeader.BMPBuf_Num; i++)
            {
                filebytes[index] = (byte)(file_Data.BMP_Infs[i].BufAddress & 0xff); index += 1;//位图缓存块偏移地址
                filebytes[index] = (byte)((file_Data.BMP_Infs[i].BufAddress >> 8) & 0xff); index += 1;
                filebytes[index] = (byte)(file_Data.BMP_Infs[i].BufSize & 0xff); index += 1;//位图缓存块大小
                filebytes[index] = (byte)((file_Data.BMP_Infs[i].BufSize >> 8) & 0xff); index += 1;
            }

            for (int i = 0; i < file_Data.BitmapHeader.BMPBuf_Num; i++)//位图缓存块
            {
                byte[] data = file_Data.Bit_Bufs[i];
                Array.Copy(data, 0, filebytes, index, data.Length);
                index += data.Length;
            }

            return filebytes;
        }


        /// <summary>
        /// 字节数组 转 字库数据结构体
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="file_Data"></param>
        /// <returns></returns>
        public static bool Bytes2FileData(byte[] bytes, out File_Data file_Data)
        {
            // file_Data is always replaced; a null input returns false with an empty structure.
            file_Data = new File_Data();
            if (bytes == null)
                return false;

            int index = 0;
            //文件标题（32byte）
            Array.Copy(bytes, index, file_Data.FileHeader.FlieName, 0, 32);
            index += 32;
            // The header is read in the same order FileData2Bytes writes it, 74 bytes up to and
            // including TotalTxtLen.
            file_Data.FileHeader.FileSize = bytes[index]+ (bytes[index + 1] << 8)+ (bytes[index + 2] << 16)+ (bytes[index + 3] << 24);
            index += 4;
            //文件格式（32byte）
            Array.Copy(bytes, index, file_Data.FileHeader.FileFormatStr, 0, 32);
            index += 32;
            file_Data.FileHeader.MatType = bytes[index];
            index += 1;
            file_Data.FileHeader.FontStyleID = bytes[index];
            index += 1;
            file_Data.FileHeader.Cut = bytes[index];
            index += 1;
            file_Data.FileHeader.PitchNum = bytes[index];
            index += 1;
            file_Data.FileHeader.TotalTxtLen = (ushort)(bytes[index] + (bytes[index + 1] << 8));
            index += 2;

            for (int i = 0; i < file_Data.FileHeader.PitchNum; i++)//字符串个数（n*bytes）
            {
                Lable_Setting lable_Setting = new Lable_Setting();
                //添加字符信息
                lable_Setting.TxtOffSetAddress = (ushort)(bytes[index] + (bytes[index + 1] << 8)); index += 2;//字符偏移地址
                lable_Setting.Lable_Length = (ushort)(bytes[index] + (bytes[index + 1] << 8)); index += 2;//字符长度
                // DesReg is read whole, and its two bytes are also unpacked into the display
                // fields using the bit positions COMPLETE_FILE_DATA packs; index then moves past
                // both bytes.
                lable_Setting.DesReg = (ushort)(bytes[index] + (bytes[index + 1] << 8));//第1个字符寄存器
                lable_Setting.xiushi = (ushort)(bytes[index] & 0b00000011);
                lable_Setting.Dir = (ushort)((bytes[index] & 0b00000100) >> 2);
                lable_Setting.Lins = (ushort)((bytes[index] & 0b00001000) >> 3);
                lable_Setting.ZiHao = (ushort)((bytes[index] & 0b11110000) >> 4);
                lable_Setting.FrameStyle = (ushort)(bytes[index + 1] & 0b00001111);
                index += 2;
                lable_Setting.Repeat = bytes[index]; index += 1;//打印次数
                lable_Setting.Word_Distance = bytes[index]; index += 1;//单个字符间距
                lable_Setting.Line_Distance = bytes[index]; index += 1;//行间距
                lable_Setting.Aline = bytes[index]; index += 1;//对齐方式

                lable_Setting.ByteLen = bytes[index]; index += 1;//字符串的小段长度，一个字段不超过 255
                lable_Setting.Reserve = bytes[index]; index += 1;

                file_Data.LableSettings.Add(lable_Setting);
            }

            // The texts are read back to back using each record's ByteLen, not TxtOffSetAddress,
            // and each keeps the trailing newline added when the file was built.
            for (int i = 0; i < file_Data.FileHeader.PitchNum; i++)//字符串个数（每个 n 个 bytes，GB2312格式）
            {
                byte[] data = new byte[file_Data.LableSettings[i].ByteLen];
                Array.Copy(bytes, index, data, 0, data.Length); index += data.Length;
                file_Data.Words.Add(Encoding.GetEncoding("gb2312").GetString(data));
            }

            return true;
        }

        public static bool Bytes2FileData(byte[] bytes, out FirmFile_Data file_Data)
        {
            file_Data = new FirmFile_Data();
            if (bytes == null)
                return false;

            int index = 0;
            // The 10-byte header is read in write order, then DataSize minus DataOffeset payload
            // bytes are taken starting at DataOffeset; e.g. DataSize 1016 with offset 16 gives
            // 1000 bytes from position 16.
            file_Data.DataSize = (uint)(bytes[index] + (bytes[index + 1] << 8) + (bytes[index + 2] << 16) + (bytes[index + 3] << 24));
            index += 4;
            file_Data.DataOffeset = (uint)(bytes[index] + (bytes[index + 1] << 8) + (bytes[index + 2] << 16) + (bytes[index + 3] << 24));
            index += 4;
            file_Data.CRC_Check = (ushort)(bytes[index] + (bytes[index + 1] << 8)); 
            index += 2;
            int count = (int)(file_Data.DataSize - file_Data.DataOffeset);
            file_Data.Data = new byte[count];
            Array.Copy(bytes, (int)file_Data.DataOffeset, file_Data.Data, 0, count);

            return true;
        }

        /// <summary>
        /// 自制BMP转数据缓存
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static byte[] BitmapToArray(Bitmap bitmap)
        {
            // The conversion is delegated to ImgConverter with the bitmap's full width; the bitmap
            // COMPLETE_FILE_DATA then splits the returned bytes into blocks of whole columns,
            // height bytes each.
            var width = bitmap.Width;

            ImgConverter convert = new ImgConverter();
            convert.SetImg(bitmap);
            return convert.GetBytes(240, 0, width);
        }
    }
}
