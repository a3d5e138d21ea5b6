using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BMS.Tests
{
    /// <summary>
    /// Drives the program's windows on the test's thread, as Application.Run would: a
    /// synchronization context that brings the program's awaits back to this thread, a message
    /// pump that runs until a condition holds, and the modal dialogs answered in the order given,
    /// from a timer. (Mono's WindowsFormsSynchronizationContext posts to the thread that made the
    /// first one, and xunit runs tests on several threads; so its automatic install is off while
    /// a Ui lives, and ThreadContext posts through a control made on this thread.) An answer
    /// runs after the tick, from the dialog's own message loop, so it may open dialogs of its own
    /// and await; if it throws, or a dialog comes with no answer left, the dialog is cancelled and
    /// the next wait fails with that error, as it does when a dialog stays open for a minute. Seen
    /// lists every modal dialog that opened.
    /// </summary>
    sealed class Ui : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly SynchronizationContext outer = SynchronizationContext.Current;
        readonly bool autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        readonly Control marshal;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
        readonly Queue<Func<Form, Task>> answers = new Queue<Func<Form, Task>>();
        readonly Dictionary<Form, DateTime> known = new Dictionary<Form, DateTime>();
        public readonly List<string> Seen = new List<string>();
        Exception error;

        public Ui()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            marshal = new Control();
            marshal.Handle.ToString(); // made here, so its messages come to this thread
            SynchronizationContext.SetSynchronizationContext(new ThreadContext(marshal));
            timer.Tick += Tick;
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            marshal.Dispose();
            SynchronizationContext.SetSynchronizationContext(outer);
            WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
        }

        sealed class ThreadContext : SynchronizationContext
        {
            readonly Control control;

            public ThreadContext(Control control) { this.control = control; }

            /// <summary>After the test, what the closed program still posts is dropped.</summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    control.BeginInvoke(d, new[] { state });
                }
                catch (InvalidOperationException)
                {
                }
            }

            public override void Send(SendOrPostCallback d, object state) { control.Invoke(d, new[] { state }); }

            public override SynchronizationContext CreateCopy() { return this; }
        }

        public void Answer(Func<Form, Task> answer) { answers.Enqueue(answer); }

        public void Answer(Action<Form> answer) { Answer(f => { answer(f); return Task.CompletedTask; }); }

        /// <summary>Presses the button of a message box that gives this result.</summary>
        public void Answer(DialogResult result) { Answer(f => { f.DialogResult = result; }); }

        void Tick(object sender, EventArgs e)
        {
            // A dialog that stays a minute is cancelled, so that a test fails rather than hangs.
            foreach (Form f in known.Where(k => k.Key.Visible && DateTime.Now - k.Value > TimeSpan.FromMinutes(1)).Select(k => k.Key).ToArray())
            {
                error = error ?? new TimeoutException("the dialog " + Describe(f) + " stayed open");
                f.DialogResult = DialogResult.Cancel;
            }
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible && !known.ContainsKey(x)).ToArray())
            {
                known[f] = DateTime.Now;
                Seen.Add(Describe(f));
                if (f is frmProgress)
                    continue;
                Func<Form, Task> answer = answers.Count > 0 ? answers.Dequeue() : null;
                f.BeginInvoke(new Action(async () =>
                {
                    try
                    {
                        if (answer == null)
                            throw new InvalidOperationException("no answer for the dialog " + Describe(f));
                        await answer(f);
                    }
                    catch (Exception x)
                    {
                        error = error ?? x;
                        if (!f.IsDisposed)
                            f.DialogResult = DialogResult.Cancel;
                    }
                }));
            }
        }

        /// <summary>The dialog's type and title, and a message box's text.</summary>
        public static string Describe(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", Any);
            return text != null ? "MessageBox " + f.Text + ": " + text.GetValue(f) : f.GetType().Name + " " + f.Text;
        }

        /// <summary>Pumps the message loop until the condition holds.</summary>
        public void Until(Func<bool> condition, string what, int ms = 30000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                Check();
                if (sw.ElapsedMilliseconds > ms)
                    throw new TimeoutException("waited " + ms + " ms for " + what + "; dialogs: " + string.Join(" | ", Seen));
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Check();
        }

        void Check()
        {
            Exception e = error;
            error = null;
            if (e != null)
                throw new InvalidOperationException("a dialog's answer failed: " + e.Message, e);
        }

        /// <summary>Waits from within an answer until the condition holds.</summary>
        public static async Task Wait(Func<bool> condition, string what)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > 30000)
                    throw new TimeoutException("waited in a dialog for " + what);
                await Task.Delay(10);
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            Control[] found = root.Controls.Find(name, true);
            if (found.Length == 0)
                throw new ArgumentException("no control " + name + " in " + root.Name);
            return (T)found[0];
        }

        public static Control Find(Control root, string name) { return Find<Control>(root, name); }

        /// <summary>Clicks a button as the user does; a disabled one does nothing.</summary>
        public static void Click(Control root, string button) { Find<Button>(root, button).PerformClick(); }

        public static void Type(Control root, string box, string text) { Find(root, box).Text = text; }

        /// <summary>Raises one of a control's events through its protected On... method.</summary>
        public static void Raise(Control c, string on, EventArgs e)
        {
            c.GetType().GetMethod(on, Any, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        /// <summary>A view's context menu, opened through its menu button.</summary>
        public static ToolStripItem MenuItem(Control view, string name)
        {
            Click(view, "fbtnMenu");
            ContextMenuStrip menu = (ContextMenuStrip)view.GetType().GetField("contextMenu", Any).GetValue(view);
            menu.Close();
            return menu.Items[name];
        }

        /// <summary>Answers a file dialog with a path, as typed into its file name box.</summary>
        public static void SaveAs(Form dialog, string path)
        {
            object fd = dialog.GetType().GetFields(Any).Select(f => f.GetValue(dialog)).First(v => v is FileDialog);
            FieldInfo box = typeof(FileDialog).GetField("fileNameComboBox", Any), ok = typeof(FileDialog).GetField("openSaveButton", Any);
            ((ComboBox)box.GetValue(fd)).Text = path;
            ((Button)ok.GetValue(fd)).PerformClick();
        }
    }
}
