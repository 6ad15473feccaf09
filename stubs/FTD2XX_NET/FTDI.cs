// Stand-in for the FTDI D2XX managed wrapper (FTD2XX_NET.dll), which no package registry serves.
// It holds only the members PelbeNo.IO.Ports calls. There is no D2XX driver here, so it sees no
// FTDI chip: the device list is empty and every call on a device answers FT_DEVICE_NOT_OPENED.
namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_DEVICE_NOT_FOUND = 2,
            FT_DEVICE_NOT_OPENED = 3
        }

        public enum FT_DEVICE
        {
            FT_DEVICE_BM = 0,
            FT_DEVICE_232R = 5,
            FT_DEVICE_UNKNOWN = 3
        }

        public class FT_DEVICE_INFO_NODE
        {
            public FT_DEVICE Type;
            public uint LocId;
        }

        public class FT232B_EEPROM_STRUCTURE
        {
            public ushort VendorID;
            public ushort ProductID;
            public bool SerNumEnable;
            public string Description;
            public string Manufacturer;
        }

        public class FT232R_EEPROM_STRUCTURE : FT232B_EEPROM_STRUCTURE
        {
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = 0;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenByLocation(uint location)
        {
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS GetCOMPort(out string comPortName)
        {
            comPortName = string.Empty;
            return NotOpened();
        }

        public FT_STATUS ReadFT232BEEPROM(FT232B_EEPROM_STRUCTURE ee232b) => NotOpened();

        public FT_STATUS WriteFT232BEEPROM(FT232B_EEPROM_STRUCTURE ee232b) => NotOpened();

        public FT_STATUS ReadFT232REEPROM(FT232R_EEPROM_STRUCTURE ee232r) => NotOpened();

        public FT_STATUS WriteFT232REEPROM(FT232R_EEPROM_STRUCTURE ee232r) => NotOpened();

        public FT_STATUS CyclePort() => NotOpened();

        private static FT_STATUS NotOpened() => FT_STATUS.FT_DEVICE_NOT_OPENED;
    }
}
