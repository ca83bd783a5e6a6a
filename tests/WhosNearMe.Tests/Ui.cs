using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WhosNearMe.Tests
{
    /// <summary>
    /// Drives the forms the way a user would: answers the dialogs that open while a job runs, reads
    /// the designer's private controls, and pumps the message loop while waiting.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        private readonly System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();
        private readonly HashSet<Form> mAnswered = new HashSet<Form>();
        public readonly List<string> Seen = new List<string>();

        /// <summary>
        /// Calls answer once for each form that opens while this lives; it returns false to look
        /// at the form again on the next tick.
        /// </summary>
        public Ui(Func<Form, bool> answer)
        {
            mTimer.Interval = 100;
            mTimer.Tick += delegate
            {
                // Answered outside the tick, as answering may open a nested dialog that this timer
                // must answer too.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Visible && mAnswered.Add(form))
                    {
                        string text = Text(form);
                        form.BeginInvoke((MethodInvoker)delegate
                        {
                            if (answer(form))
                                Seen.Add(text);
                            else
                                mAnswered.Remove(form);
                        });
                    }
                }
            };
            mTimer.Start();
        }

        public void Dispose()
        {
            mTimer.Dispose();
        }

        /// <summary>The title and the texts of a form's labels, e.g. of a message box.</summary>
        public static string Text(Form form)
        {
            string text = string.Join(" ", All<Label>(form).Select(l => l.Text));
            if (form.GetType().Name == "MessageBoxForm")
                text = Get<string>(form, "msgbox_text");
            return form.Text + ": " + text;
        }

        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in All<T>(child))
                    yield return inner;
            }
        }

        /// <summary>Presses the button of a message box or form whose text is given.</summary>
        public static bool Press(Form form, string text)
        {
            Button button = All<Button>(form).FirstOrDefault(b => b.Text.Replace("&", "") == text);
            if (button == null)
                return false;
            button.PerformClick();
            return true;
        }

        /// <summary>Chooses a soft-key menu item of a form.</summary>
        public static bool Menu(Form form, string text)
        {
            if (form.Menu == null)
                return false;
            MenuItem item = form.Menu.MenuItems.Cast<MenuItem>().FirstOrDefault(m => m.Text == text);
            if (item == null)
                return false;
            item.PerformClick();
            return true;
        }

        /// <summary>A tap (press and release) at a point of a control.</summary>
        public static void Tap(Control control, int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Call(control, "OnMouseDown", e);
            Call(control, "OnMouseUp", e);
        }

        public static T Get<T>(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                    return (T)info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            MethodInfo info = null;
            for (; info == null && type != null; type = type.BaseType)
                info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            return info.Invoke(target, args);
        }

        /// <summary>Pumps the message loop until the condition holds (or fails after 15 s).</summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
