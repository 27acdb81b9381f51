namespace Vellevia.UsbDev
{
    /// <summary>
    /// Print job settings that tsmPrint_Click fills. The print windows change DPI and MaxDotValue,
    /// so each works on its own Clone.
    /// </summary>
    public class PrintSetting
    {
        public int Copy { get; set; }                 //打印份数
        public int CutType { get; set; }              //切刀类型
        public int Deepness { get; set; }             //打印浓度
        public float DPI { get; set; }                //每毫米点数
        public int MaterialCode { get; set; }         //耗材型号
        public float MaterialHeightmm { get; set; }   //材料高度mm
        public int MaxDotValue { get; set; }          //打印头点数
        public int OffsetH { get; set; }
        public int OffsetV { get; set; }
        public int PrintHeightdot { get; set; }       //最大打印高度点
        public bool OneByOne { get; set; }            //整卷打印

        public PrintSetting Clone()
        {
            return (PrintSetting)MemberwiseClone();
        }
    }
}
