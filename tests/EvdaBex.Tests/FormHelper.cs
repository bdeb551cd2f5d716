using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvdaBex.Tests
{
    /// <summary>
    /// Calls the forms' private handlers as their events would, and answers the modal dialogs
    /// they open from a Windows Forms timer.
    /// </summary>
    static class FormHelper
    {
        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .GetValue(target);
        }

        /// <summary>
        /// Runs action; each modal dialog it opens is handed to answer, which closes it (without
        /// answer it is closed as it is), and its text is returned.
        /// </summary>
        public static string[] AnswerDialogs(Action action, Action<Form> answer = null)
        {
            var texts = new System.Collections.Generic.List<string>();
            var answered = new System.Collections.Generic.HashSet<Form>();
            Exception failure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A dialog is answered once, even when it stays open.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && answered.Add(f)).ToArray())
                {
                    // Mono's message box draws its text itself and keeps it in msgbox_text.
                    FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(dialog.Text + ": " + (message != null ? message.GetValue(dialog)
                        : string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text))));
                    // Answered outside the tick, so that Mono's timer goes on ticking for the
                    // dialogs that the answer opens.
                    dialog.BeginInvoke((MethodInvoker)(() =>
                    {
                        try
                        {
                            (answer ?? (d => d.Close()))(dialog);
                        }
                        catch (Exception failed)
                        {
                            failure = failure ?? failed;
                            dialog.Close();
                        }
                    }));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
            {
                throw failure;
            }
            return texts.ToArray();
        }

        public static frmMain ShowMain()
        {
            Program.felica_port = new Felica.Port();
            Program.felica_port.Init();
            var main = new frmMain();
            main.Show();
            return main;
        }

        /// <summary>
        /// Reads a CSV list into frmMain and binds its grid, as btnReadFile_Click does after its
        /// file dialog.
        /// </summary>
        public static DataGridView LoadCsv(frmMain main, string content, Action<Form> answer = null)
        {
            AnswerDialogs(() => Call(main, "ReadFile", TempFile(content)), answer);
            var grid = Field<DataGridView>(main, "gridUserList");
            grid.DataSource = main.dsUserData;
            grid.DataMember = "UserData";
            return grid;
        }

        public static string TempFile(string content)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, content, System.Text.Encoding.GetEncoding("shift_jis"));
            return path;
        }
    }
}
