/*
 * Passes user rows through the main form's save to a .enc file and back through its reader. It
 * also checks that a save is refused while a row lacks a card ID, and that a plain CSV or a
 * disposed crypt object makes reading fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static EvdaBex.Tests.FormHelper;

namespace EvdaBex.Tests
{
    public class SecureListTests
    {
        /// <summary>
        /// Each row holds group, user ID, password, domain and a 16-digit hex card ID; the second
        /// user ID is non-ASCII so the check covers it surviving the round trip.
        /// </summary>
        const string Csv = "A,user1,pw1,dom1,0123456789ABCDEF\r\nA,ユーザー2,pw2,PC2,FEDCBA9876543210\r\n";

        [Fact]
        public void SavedListLoadsBackWithEachUserOnce()
        {
            string path = Path.GetTempFileName();
            using (var main = ShowMain())
            {
                var table = main.dsUserData.Tables["UserData"];
                LoadCsv(main, Csv);
                string[] shown = AnswerDialogs(() => Call(main, "outputFile", path));
                Assert.StartsWith("確認: 2件を以下のファイルに保存しました", shown.Single());
                // The second save to the same path must not leave any user twice in the reloaded
                // list.
                AnswerDialogs(() => Call(main, "outputFile", path));

                Call(main, "ReadSeqFile", path + ".enc");
                // PasswordMask has one star per password character, so pw1 gives three. CardIdFmt
                // splits the 16 digits into eight space-separated pairs, so 0123456789ABCDEF
                // becomes 01 23 45 67 89 AB CD EF.
                Assert.Equal(new[] { "user1|pw1|***|dom1|0123456789ABCDEF|01 23 45 67 89 AB CD EF",
                                     "ユーザー2|pw2|***|PC2|FEDCBA9876543210|FE DC BA 98 76 54 32 10" },
                    table.Rows.Cast<System.Data.DataRow>().Select(dr => string.Join("|",
                        dr["UserId"], dr["Password"], dr["PasswordMask"], dr["Domain"], dr["CardId"], dr["CardIdFmt"])));
            }
        }

        [Fact]
        public void SaveIsRefusedWhileARowHasNoCard()
        {
            using (var main = ShowMain())
            {
                // The second row stops after the domain, so it has no card ID.
                LoadCsv(main, "A,user1,pw1,dom1,0123456789ABCDEF\r\nA,user2,pw2,dom2\r\n");
                string[] shown = AnswerDialogs(() => Call(main, "btnCreate_Click", null, null));
                Assert.Equal("エラー: カードIDが入力されていないレコードがあります", shown.Single());
            }
        }

        [Fact]
        public void FileThatIsNotASecureListIsRefused()
        {
            using (var main = ShowMain())
            {
                // A plain CSV, even repeated three times, must make the reader throw and leave the
                // table empty.
                Assert.ThrowsAny<Exception>(() => Call(main, "ReadSeqFile", TempFile(Csv + Csv + Csv)));
                Assert.Equal(0, main.dsUserData.Tables["UserData"].Rows.Count);
            }

            // The crypt object is disposed before use, and reading through it must fail with
            // EntryPointNotFoundException in particular, not just any exception.
            var crypt = new EvdaBex.Misc.ccaCryptIF();
            crypt.Dispose();
            Assert.Throws<EntryPointNotFoundException>(() => EvdaBex.Misc.UserTable.ReadUserTable(TempFile(Csv), crypt));
        }
    }
}
