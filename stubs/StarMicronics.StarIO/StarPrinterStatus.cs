// Stand-in for StarMicronics.StarIO's StarPrinterStatus: the flags PelbeNo.IO.Star reads.
namespace StarMicronics.StarIO
{
    public class StarPrinterStatus
    {
        public bool Offline { get; set; }
        public bool CoverOpen { get; set; }
        public bool ReceiptPaperEmpty { get; set; }
        public bool CompulsionSwitch { get; set; }
        public bool ReceiptPaperNearEmptyInner { get; set; }
    }
}
