using System.Collections.Generic;

namespace Vellevia.TP.Editor.ApiModel
{
    /// <summary>
    /// Serialized with Newtonsoft default settings, so the property names must match what the print
    /// service expects. DevicePath is never set here because the path is sent in the URL instead.
    /// </summary>
    internal class SDKSPParamter
    {
        public string DevicePath { get; set; }
        public string UserId { get; set; }
        public SDKPrintSet PrintSet { get; set; }
        public List<SDKPrintPage> PrintPages { get; set; }
    }

    public class SDKPrintPage
    {
        public string ExcelFilePath { get; set; }//excel文件路径

        /// <summary>
        /// DoPrint always overwrites this default, with 0 for automatic length or the page length.
        /// </summary>
        public int Width { get; set; } = 20;//打印长度mm

        public int Repeat { get; set; } = 1;//重复打印数量

        public int Rotate { get; set; } = 0;//打印角度

        public List<SDKPrintPageDrawObject> DrawObjects { get; set; } = null;//打印对像属性集合，包括文字，Excel,Barcode,Image等信息
    }
    /// <summary>
    /// 打印对象属性类
    /// </summary>
    public class SDKPrintPageDrawObject
    {
        /// <summary>
        /// 文字反色
        /// </summary>
        public bool AntiColor { get; set; }
        /// <summary>
        /// 水平位置点数
        /// </summary>		
        public decimal X { get; set; }
        /// <summary>
        /// 垂直位置点数
        /// </summary>
        public decimal Y { get; set; }
        /// <summary>
        /// 对象区域范围宽度  0表示自动
        /// </summary>
        public decimal Width { get; set; }
        /// <summary>
        /// 对象区域范围高度  0表示自动
        /// </summary>
        public decimal Height { get; set; }
        /// <summary>
        /// 文字内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 文字字体
        /// </summary>
        public string FontName { get; set; }
        /// <summary>
        /// 文字字体类型( 粗体 1 ，斜体 2 )简体放0
        /// </summary>
        public int FontStyle { get; set; }
        /// <summary>
        /// 文字字体大小,传入"1"~"7" 传入"Auto",根据Height自动计算字符大小
        /// </summary>
        public string FontSize { get; set; }
        /// <summary>
        /// 文字是否自动换行
        /// </summary>
        public bool AutoReturn { get; set; }
        /// <summary>
        /// 打印对象格式
        /// </summary>
        public string Format { get; set; }

        public int Align { get; set; } = 0;//对齐方式，左对齐，居中，右对齐 0左对齐，1居中 2右对齐

        public int ColumnIndex { get; set; } = -1;//excel打印列索引

    }
    /// <summary>
    /// 配置打印参数
    /// </summary>
    public class SDKPrintSet
    {
        public int Direction { get; set; } = 0;//打印方向

        public int PaperType { get; set; } = 1;//打印材料类型, 1自定义

        public int Height { get; set; } = 30;//跳标或黑标情况，最大标签的高度，连续打印情况，打印标签的高度

        public int Width { get; set; } = 50;//打印机出纸的材料宽度或连续打印材料宽度

        public int Gap { get; set; } = 3;//打印机出纸支持跳标或黑标情况下，打印材料的间隙或切纸间距

        public int Speed { get; set; } = 60;//打印速度

        public int Deepness { get; set; } = 4;//打印浓度

        public int Copy { get; set; } = 1;//打印份数

        public bool OneByOne { get; set; } = true;//是否整卷打印

        /// <summary>
        /// DoPrint copies the caller's setting over this default. The defaults apply only to fields
        /// DoPrint leaves unset, such as Speed and Gap.
        /// </summary>
        public int MaxDotValue { get; set; } = 384;//打印浓度，起过这个浓度印字模糊

        /// <summary>
        /// Used as dots per millimetre when offsets are converted. The default of 8 turns 1 mm into
        /// 8 dots.
        /// </summary>
        public float DPI { get; set; } = 8;//打印分辨率

        public int OffsetH { get; set; } = 0;//进纸位置点数

        public int OffsetV { get; set; } = 0;//中心偏移占点数

        public int MaterialCode { get; set; } = 3;//耗材型号

        public float MaterialHeightmm { get; set; } = 30;//材料的高度，对于普通标签，即打印每个标签的高度mm

        public float MaterialWidthmm { get; set; } = 50;//材料的宽度mm

        public float MarginLeft { get; set; } = 0;//左侧边距mm

        public float MarginRight { get; set; } = 0;//右侧边距mm

        public float HoleWidth { get; set; } = 0;//标签之间间隔的宽度 黑标直接填黑标的宽度

        public int PrintHeightdot { get; set; } = 60;//插入式，根据厂家提供每个材料的最大打印高度点

        public int CutType { get; set; } = 1;//切刀类型
    }

}
