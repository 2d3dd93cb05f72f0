// Stand-in for the handheld's device library (Bt.LibDef): the structures the project passes to it.
using System;
using System.Runtime.InteropServices;

namespace Bt.LibDef
{
    public struct BT_BUZZER_PARAM
    {
        public uint dwOn;
        public uint dwOff;
        public uint dwCount;
        public byte bTone;
        public byte bVolume;
    }

    public struct BT_VIBRATOR_PARAM
    {
        public uint dwOn;
        public uint dwOff;
        public uint dwCount;
    }

    public struct BT_SCAN_REPORT
    {
        public int keta;
        public int codetype;
        public int composite;
        public int quality;
        public int extraType;
        public int codelink;
    }

    public struct BT_SCAN_QR_REPORT
    {
        public int pos;
        public int parity;
        public int count;
    }

    public struct BT_SCAN_OCR_REPORT
    {
        public int DataFormat;
        public int AlertType;
        public int FormatNumber;
        public uint SourceDataLen;
        public byte[] SourceData;
        public byte[] CharAttention;
    }

    public struct BT_SCAN_OCR_REPORT_IMAGE
    {
        public IntPtr bitmap;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BT_SCAN_OCR_FORMAT_EACH
    {
        public uint CharMode;
        public uint digits;
        public uint alphabets;
        public uint marks;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BT_SCAN_OCR_DETAIL_FORMAT
    {
        public ushort FormatNumber;
        public ushort valid;
        public ushort CharLen;
        public ushort LMargin;
        public ushort RMargin;
        public BT_SCAN_OCR_FORMAT_EACH FormatEach01, FormatEach02, FormatEach03, FormatEach04, FormatEach05,
            FormatEach06, FormatEach07, FormatEach08, FormatEach09, FormatEach10,
            FormatEach11, FormatEach12, FormatEach13, FormatEach14, FormatEach15,
            FormatEach16, FormatEach17, FormatEach18, FormatEach19, FormatEach20,
            FormatEach21, FormatEach22, FormatEach23, FormatEach24, FormatEach25,
            FormatEach26, FormatEach27, FormatEach28, FormatEach29, FormatEach30;
    }
}
