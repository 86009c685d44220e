// Stand-in for the telegram parser library RMMPlus.Telegrams, which can't be had here: only the
// members this project calls. A telegram is ASCII text with its fields separated by ';':
//   T17: 17;IMEI;sequence number;container ID;UTC time as yyyy-MM-ddTHH:mm:ssZ
//   T33: 33;IMEI;RMM+ SW version;RMM+ FW version;controller SW version;powerline HW version;
//        powerline SW version;default RMM uid;DIDA info
using System;
using System.Globalization;
using System.Text;

namespace RMMPlus.Telegrams
{
    public class Telegram_17
    {
        public string IMEINumber { get; private set; }
        public long SequenceNumber { get; private set; }
        public string ContainerID { get; private set; }
        public DateTime UTC_DateTime { get; private set; }

        public Telegram_17(byte[] data)
        {
            string[] fields = TelegramFields.Split(data, "17", 5);
            IMEINumber = fields[1];
            SequenceNumber = long.Parse(fields[2], CultureInfo.InvariantCulture);
            ContainerID = fields[3];
            UTC_DateTime = DateTime.ParseExact(fields[4], "yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture,
                                               DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }

    public class Telegram_33
    {
        public string IMEINumber { get; private set; }
        public string RMMplusSWversion { get; private set; }
        public string RMMplusFWversion { get; private set; }
        public string ControllerSWversion { get; private set; }
        public string PowerlineProcHWversion { get; private set; }
        public string PowerlineProcSWversion { get; private set; }
        public string DefaultRMMUid { get; private set; }
        public string DIDAinfo { get; private set; }

        public Telegram_33(byte[] data)
        {
            string[] fields = TelegramFields.Split(data, "33", 9);
            IMEINumber = fields[1];
            RMMplusSWversion = fields[2];
            RMMplusFWversion = fields[3];
            ControllerSWversion = fields[4];
            PowerlineProcHWversion = fields[5];
            PowerlineProcSWversion = fields[6];
            DefaultRMMUid = fields[7];
            DIDAinfo = fields[8];
        }
    }

    internal static class TelegramFields
    {
        internal static string[] Split(byte[] data, string telegramNumber, int fieldCount)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            string[] fields = Encoding.ASCII.GetString(data).Split(';');
            if (fields.Length != fieldCount || fields[0] != telegramNumber)
                throw new FormatException("Not a T" + telegramNumber + " telegram of " + fieldCount + " fields");
            return fields;
        }
    }
}
