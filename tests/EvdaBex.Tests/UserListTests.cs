/*
 * Loads CSV user lists into the main form's UserData table and drives its group choice, add, edit
 * and delete flows, answering each dialog a step opens. Assertions read the table directly. For
 * edit and delete, the current cell of the grid that LoadCsv returns selects which row the action
 * works on.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static EvdaBex.Tests.FormHelper;

namespace EvdaBex.Tests
{
    public class UserListTests
    {
        /// <summary>
        /// Returns the UserId values in table row order; the string cast expects every row to have
        /// an ID.
        /// </summary>
        static string[] UserIds(frmMain main)
        {
            return main.dsUserData.Tables["UserData"].Rows.Cast<System.Data.DataRow>()
                .Select(dr => (string)dr["UserId"]).ToArray();
        }

        [Fact]
        public void TwoGroupCsvKeepsTheTickedGroupAndMalformedCsvIsRefused()
        {
            using (var main = ShowMain())
            {
                // Two groups make the load ask which ones to keep. The callback checks they are
                // offered in first-seen order, A then B, ticks only B and confirms.
                LoadCsv(main, "A,user1,pw,dom\r\nB,user2,pw,dom\r\nB,user3,pw,dom,0123456789ABCDEF\r\n", dialog =>
                {
                    var groups = (CheckedListBox)dialog.Controls["chkListDep"];
                    Assert.Equal(new object[] { "A", "B" }, groups.Items.Cast<object>());
                    groups.SetItemChecked(1, true);
                    ((Button)dialog.Controls["btnOK"]).PerformClick();
                });
                // Only group B's rows remain, and user3's card ID is formatted into byte pairs.
                Assert.Equal(new[] { "user2", "user3" }, UserIds(main));
                Assert.Equal("01 23 45 67 89 AB CD EF", main.dsUserData.Tables["UserData"].Rows[1]["CardIdFmt"]);

                string[] shown = AnswerDialogs(() =>
                    Assert.False((bool)Call(main, "ReadFile", TempFile("A,user1,pw,dom\r\nA,user2,pw\r\n"))));
                Assert.Equal("エラー: 入力ファイルが正しくありません", shown.Single());
                // The failed read also empties the table, so the rows loaded above do not survive
                // it.
                Assert.Empty(UserIds(main));
            }
        }

        /// <summary>
        /// Controls are looked up by name, so renaming them on the edit form breaks these tests.
        /// </summary>
        static void Fill(Form dialog, string userId, string password, string domain)
        {
            dialog.Controls["txtUserId"].Text = userId;
            dialog.Controls["txtPassword"].Text = password;
            dialog.Controls["txtDomain"].Text = domain;
            ((Button)dialog.Controls["btnOK"]).PerformClick();
        }

        [Fact]
        public void NewUserIsAddedAndEditedUserChanged()
        {
            using (var main = ShowMain())
            {
                var grid = LoadCsv(main, "A,user1,pw1,dom1\r\n");
                string[] shown = AnswerDialogs(() => Call(main, "btnNew_Click", null, null), dialog =>
                {
                    // Only the blank new-user form is filled. Pressing OK with an empty ID raises
                    // an error, and then the ID is typed but the form is closed without OK, so no
                    // user may be added. Every other dialog, including the error, is simply
                    // closed.
                    if (dialog is frmEditUser && dialog.Controls["txtUserId"].Text == "")
                    {
                        Fill(dialog, "", "pw", "dom");
                        dialog.Controls["txtUserId"].Text = "user2";
                    }
                    dialog.Close();
                });
                // The expected error is the second of the dialog texts collected during the first
                // attempt.
                Assert.Equal("エラー: ユーザーIDを入力してください", shown[1]);
                Assert.Equal(new[] { "user1" }, UserIds(main));

                AnswerDialogs(() => Call(main, "btnNew_Click", null, null), dialog => Fill(dialog, "user2", "pw22", "dom2"));
                var added = main.dsUserData.Tables["UserData"].Rows[1];
                // The four-character password gives four stars, and a new user has no department
                // or card, so those fields print empty.
                Assert.Equal("user2|pw22|****|dom2|||", string.Join("|", added["UserId"], added["Password"],
                    added["PasswordMask"], added["Domain"], added["Department"], added["CardId"], added["CardIdFmt"]));

                // Row 0 becomes current, so the double-click handler edits user1, whose form opens
                // showing the stored password.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                AnswerDialogs(() => Call(main, "gridUserList_CellDoubleClick", null, null), dialog =>
                {
                    Assert.Equal("pw1", dialog.Controls["txtPassword"].Text);
                    Fill(dialog, "user1b", "p", "dom1b");
                });
                var edited = main.dsUserData.Tables["UserData"].Rows[0];
                // The one-character password gives one star, and department A from the CSV is kept
                // through the edit.
                Assert.Equal("user1b|p|*|dom1b|A", string.Join("|", edited["UserId"], edited["Password"],
                    edited["PasswordMask"], edited["Domain"], edited["Department"]));
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedUserOnlyAfterConfirmation()
        {
            using (var main = ShowMain())
            {
                var grid = LoadCsv(main, "A,user1,pw,dom\r\nA,user2,pw,dom\r\nA,user3,pw,dom\r\n");
                grid.CurrentCell = grid.Rows[1].Cells[1];
                // Answering No must keep all three rows; answering Yes then removes only the
                // selected user2, from both the table and the grid.
                AnswerDialogs(() => Call(main, "btnDelete_Click", null, null), dialog => dialog.DialogResult = DialogResult.No);
                Assert.Equal(3, grid.Rows.Count);

                AnswerDialogs(() => Call(main, "btnDelete_Click", null, null), dialog => dialog.DialogResult = DialogResult.Yes);
                Assert.Equal(new[] { "user1", "user3" }, UserIds(main));
                Assert.Equal(2, grid.Rows.Count);
            }
        }
    }
}
