/*
 * Converts a user list between a DataTable, an Entry array and an encrypted file. CreateDataTable
 * defines the four columns that AddRow fills by position and GetUsers reads by name.
 * WriteUserTable turns an Entry array into tab-separated text, one line each ending in "\n", for
 * example "u1\tp1\td\t00AA\n", then encodes and encrypts it. ReadUserTable decrypts, decodes and
 * splits the file back into an array in file order.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace EvdaBex.Misc
{
    /// <summary>
    /// The secure list: one user a line, UserName, Password, Domain and CardID separated by
    /// tabs, encoded Shift-JIS and encrypted whole through ccaCryptIF.
    /// </summary>
    public static class UserTable
    {
        /// <summary>
        /// One user, with the same four fields in the same order as the table columns and the file
        /// line.
        /// </summary>
        public class Entry
        {
            public string UserName;
            public string Password;
            public string Domain;
            public string CardID;
        }

        /// <summary>
        /// AddRow and GetUsers depend on these names and on this order, so they must change
        /// together.
        /// </summary>
        public static DataTable CreateDataTable()
        {
            DataTable dt = new DataTable("UserTable");
            dt.Columns.Add("UserName", typeof(string));
            dt.Columns.Add("Password", typeof(string));
            dt.Columns.Add("Domain", typeof(string));
            dt.Columns.Add("CardID", typeof(string));
            return dt;
        }

        public static void AddRow(DataTable dt, Entry entry)
        {
            // Rows.Add with plain values fills columns by position, so the argument order must
            // follow CreateDataTable.
            dt.Rows.Add(entry.UserName, entry.Password, entry.Domain, entry.CardID);
        }

        public static Entry[] GetUsers(DataTable dt)
        {
            // A null field stored by AddRow becomes DBNull, and DBNull.ToString gives "", so
            // GetUsers returns "" for it rather than null.
            return dt.Rows.Cast<DataRow>().Select(dr => new Entry
            {
                UserName = dr["UserName"].ToString(),
                Password = dr["Password"].ToString(),
                Domain = dr["Domain"].ToString(),
                CardID = dr["CardID"].ToString()
            }).ToArray();
        }

        public static void WriteUserTable(string path, Entry[] users, ccaCryptIF crypt)
        {
            StringBuilder text = new StringBuilder();
            foreach (Entry user in users)
            {
                // Every line, including the last, ends in "\n", and an empty array gives empty
                // text.
                text.Append(string.Join("\t", user.UserName, user.Password, user.Domain, user.CardID)).Append("\n");
            }
            byte[] plain = Encoding.GetEncoding("shift_jis").GetBytes(text.ToString());
            // The library sizes the buffer; the encryption may use less, so only the first size
            // bytes are written below.
            byte[] cipher = new byte[crypt.ccaLib_getEncryptionBufferSize(plain.Length)];
            int size = crypt.ccaLib_getEncryption(plain, plain.Length, cipher);
            // A negative size is the library's failure result, and no file is written in that
            // case.
            if (size < 0)
            {
                throw new InvalidDataException("暗号化できませんでした");
            }
            File.WriteAllBytes(path, cipher.Take(size).ToArray());
        }

        public static Entry[] ReadUserTable(string path, ccaCryptIF crypt)
        {
            byte[] cipher = File.ReadAllBytes(path);
            // The decryption buffer size is taken from the cipher bytes themselves, not only from
            // their length.
            byte[] plain = new byte[crypt.ccaLib_getDecryptionBufferSize(cipher, cipher.Length)];
            int size = crypt.ccaLib_getDecryption(cipher, cipher.Length, plain);
            if (size < 0)
            {
                throw new InvalidDataException("セキュアリストではありません");
            }
            // Only the first size bytes hold text; the rest of the buffer is ignored.
            string text = Encoding.GetEncoding("shift_jis").GetString(plain, 0, size);
            // RemoveEmptyEntries drops the empty piece after the final "\n" and any blank line.
            return text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line =>
            {
                string[] fields = line.Split('\t');
                // A line that does not split into exactly four fields fails the whole read, and no
                // partial list is returned.
                if (fields.Length != 4)
                {
                    throw new InvalidDataException("セキュアリストではありません");
                }
                return new Entry { UserName = fields[0], Password = fields[1], Domain = fields[2], CardID = fields[3] };
            }).ToArray();
        }
    }
}
