/*
 * Drives the login form and the self-edit form through their OK handlers, checking that a wrong
 * password is refused and the stored one is accepted. Each test tries the wrong value first and
 * then the right one on the same form.
 */
using System.Linq;
using System.Windows.Forms;
using EvdaBex.Properties;
using Xunit;
using static EvdaBex.Tests.FormHelper;

namespace EvdaBex.Tests
{
    public class LoginTests
    {
        [Fact]
        public void StoredPasswordOpensMainAndAnotherIsRefused()
        {
            Program.felica_port = new Felica.Port();
            using (var login = new frmLogin())
            {
                login.Show();
                // Appending one character makes the entry differ from the stored password,
                // whatever that password is.
                Field<TextBox>(login, "txtPassword").Text = Settings.Default.Password + "x";
                string[] shown = AnswerDialogs(() => Call(login, "btnOK_Click", null, null));
                Assert.Equal("エラー: パスワードが違います", shown.Single());
                // A refused login must leave no main form among the application's open forms.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is frmMain);

                Field<TextBox>(login, "txtPassword").Text = Settings.Default.Password;
                Call(login, "btnOK_Click", null, null);
                // Single throws if no main form is open, or if more than one is.
                var main = Application.OpenForms.OfType<frmMain>().Single();
                Assert.True(main.Visible);
                Assert.False(login.Visible);
                // The using block only disposes the login form, so the main form is disposed here;
                // otherwise it would stay in OpenForms for later checks.
                main.Dispose();
            }
        }

        [Fact]
        public void PasswordChangeIsKeptAndWrongCurrentPasswordChangesNothing()
        {
            string stored = Settings.Default.Password;
            try
            {
                using (var self = new frmEditSelf())
                {
                    self.Show();
                    Field<TextBox>(self, "txtCurrent").Text = stored + "x";
                    Field<TextBox>(self, "txtNew").Text = "newPass";
                    Field<TextBox>(self, "txtConfirm").Text = "newPass";
                    string[] shown = AnswerDialogs(() => Call(self, "btnOK_Click", null, null));
                    Assert.Equal("エラー: 現在のパスワードが違います", shown.Single());
                    // Reload rereads the saved settings, so this check sees what was written, not
                    // an in-memory value.
                    Settings.Default.Reload();
                    Assert.Equal(stored, Settings.Default.Password);

                    Field<TextBox>(self, "txtCurrent").Text = stored;
                    Call(self, "btnOK_Click", null, null);
                    Settings.Default.Reload();
                    Assert.Equal("newPass", Settings.Default.Password);
                }
            }
            finally
            {
                // The accepted change is saved, so the original password is restored and saved
                // again even if an assertion fails.
                Settings.Default.Password = stored;
                Settings.Default.Save();
            }
        }
    }
}
