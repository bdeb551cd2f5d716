using System;
using System.Text.RegularExpressions;

namespace EvdaBex.Misc
{
    /// <summary>
    /// Card ID conversions: the CardId column holds the 16 hex digits of the IDm, the CardIdFmt
    /// column the same hex pairs separated by single spaces.
    /// </summary>
    public static class Util
    {
        public static string ByteToStringCardId(byte[] idm)
        {
            return BitConverter.ToString(idm).Replace("-", "");
        }

        public static string ByteToString(byte[] idm)
        {
            return BitConverter.ToString(idm).Replace("-", " ");
        }

        public static string StringToString(string cardId)
        {
            return Regex.Replace(cardId, "(..)(?!$)", "$1 ");
        }
    }
}
