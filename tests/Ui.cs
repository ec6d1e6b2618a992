using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenneZaeatherDatabaseEditor.Tests
{
    /// <summary>
    /// Makes the device's database from the shipped schema and drives the forms as a user does.
    /// </summary>
    internal static class Ui
    {
        public const string DatabaseFile = "\\Windows\\2330fc3c_manila";

        public const string Countries = "Insert Into countries (country) Values ('Germany'), ('Austria'), ('France');" +
            "Insert Into cities (cityName, region, state, country, latitude, longitude, accuweatherCode) Values " +
            "('Munich', '', '', 'Germany', 0, 0, 'EUR|DE|GM011|MUNICH'), ('Berlin', '', 'BE', 'Germany', 0, 0, 'EUR|DE|GM003|BERLIN'), " +
            "('Hamburg', '', '', 'Germany', 0, 0, 'EUR|DE|GM007|HAMBURG'), ('Paris', '', '', 'France', 0, 0, 'EUR|FR|FR012|PARIS');";

        /// <summary>
        /// Replaces the database file with a new one from schema.sql, then runs Sql on it.
        /// </summary>
        public static void NewDatabase(string Sql)
        {
            if (File.Exists(DatabaseFile))
            {
                File.SetAttributes(DatabaseFile, FileAttributes.Normal);
                File.Delete(DatabaseFile);
            }
            Query(File.ReadAllText("schema.sql") + Sql);
        }

        /// <summary>
        /// The rows that Sql returns, each as its columns joined by '|'.
        /// </summary>
        public static List<string> Query(string Sql)
        {
            List<string> rows = new List<string>();
            using (SQLiteConnection conn = new SQLiteConnection("data source=" + DatabaseFile))
            {
                conn.Open();
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = Sql;
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Calls Action, which opens a modal form, and runs each step on the next form that comes to
        /// the top while it runs. A failing step, or one whose form does not come within ten
        /// seconds, closes every form and fails the test.
        /// </summary>
        public static void Run(Action Action, params Action<Form>[] Steps)
        {
            Queue<Action<Form>> steps = new Queue<Action<Form>>(Steps);
            ExceptionDispatchInfo failure = null;
            Form last = null;
            int waited = 0;

            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if ((top == null) || (top == last))
                    {
                        if ((++waited > 200) && (failure == null))
                            Fail(ref failure, new TimeoutException(steps.Count + " steps were left waiting for a form."));
                        return;
                    }
                    last = top;
                    waited = 0;
                    if ((steps.Count == 0) || (failure != null))
                        return;
                    // Posted, not run here: Mono fires no tick while a tick handler runs, and a
                    // step may open the next form.
                    Action<Form> step = steps.Dequeue();
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            step(top);
                        }
                        catch (Exception e)
                        {
                            Fail(ref failure, e);
                        }
                    });
                };
                timer.Start();
                Action();
            }

            if (failure != null)
                failure.Throw();
            Assert.Empty(steps);
        }

        private static void Fail(ref ExceptionDispatchInfo Failure, Exception E)
        {
            Failure = ExceptionDispatchInfo.Capture(E);
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                form.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Opens each menu on the way, which raises its Popup, and clicks the last item, which
        /// must be enabled.
        /// </summary>
        public static void Choose(Menu Menu, params string[] Texts)
        {
            foreach (string text in Texts)
            {
                if (!(Menu is MainMenu))
                    Call(Menu, "OnPopup", EventArgs.Empty);
                Menu = Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
            }
            Assert.True(((MenuItem)Menu).Enabled, Texts.Last() + " is disabled");
            ((MenuItem)Menu).PerformClick();
        }

        /// <summary>
        /// The texts of the form's text boxes, in tab order.
        /// </summary>
        public static string[] Texts(Form Form)
        {
            return Form.Controls.OfType<TextBox>().OrderBy(t => t.TabIndex).Select(t => t.Text).ToArray();
        }

        /// <summary>
        /// Types the texts into the form's text boxes, in tab order.
        /// </summary>
        public static void Fill(Form Form, params string[] Texts)
        {
            TextBox[] boxes = Form.Controls.OfType<TextBox>().OrderBy(t => t.TabIndex).ToArray();
            for (int i = 0; i < Texts.Length; i++)
                boxes[i].Text = Texts[i];
        }

        /// <summary>
        /// Presses the button with the text, as in a message box.
        /// </summary>
        public static void Press(Form Form, string Text)
        {
            Form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == Text).PerformClick();
        }

        public static ListBoxEx List(Control Control)
        {
            return Control as ListBoxEx ?? Control.Controls.Cast<Control>().Select(List).FirstOrDefault(l => l != null);
        }

        /// <summary>
        /// The list's rows as they are drawn: a city's first row, or a country's name.
        /// </summary>
        public static string[] Rows(Form Form)
        {
            return List(Form).Items.Cast<object>().Select(i => i is WeatherCityListItem ? (string)Call(i, "GetRowString", 0) : i.ToString()).ToArray();
        }

        /// <summary>
        /// Calls a method that is not public, such as a control's event raisers.
        /// </summary>
        public static object Call(object Target, string Method, params object[] Args)
        {
            return Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Target, Args);
        }
    }
}
