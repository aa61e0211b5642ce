using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SollaNor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garvevia.Tests
{
    /// <summary>
    /// Runs the program's form on a UI thread of its own and drives it through its controls,
    /// as a user does. Message boxes and file dialogs that a click opens are answered from a
    /// timer on the same thread, and their texts are kept in Messages.
    /// </summary>
    public sealed class FormDriver : IDisposable
    {
        private static Control marshal;
        public readonly SollaNor.Garvevia Form;
        public readonly List<string> Messages = new List<string>();
        private readonly Queue<object> answers = new Queue<object>();
        private System.Windows.Forms.Form answered;

        public FormDriver()
        {
            if (marshal == null)
            {
                var ready = new ManualResetEvent(false);
                var ui = new Thread(() =>
                {
                    marshal = new Control();
                    marshal.CreateControl();
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true };
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                ready.WaitOne();
            }
            Form = Ui(() =>
            {
                var f = new SollaNor.Garvevia();
                f.Show();
                return f;
            });
        }

        public T Get<T>(string name)
        {
            var field = typeof(SollaNor.Garvevia).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)field.GetValue(Form);
        }

        public void Set(string name, object value)
        {
            typeof(SollaNor.Garvevia).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(Form, value);
        }

        public object Call(string method, params object[] args)
        {
            return Ui(() => typeof(SollaNor.Garvevia).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args));
        }

        public string Text(string control) => Ui(() => Get<Control>(control).Text);

        public void Type(string control, string text) => Ui(() => { Get<Control>(control).Text = text; });

        public void Check(string control, bool value = true) => Ui(() =>
        {
            var c = Get<Control>(control);
            if (c is RadioButton r) r.Checked = value; else ((CheckBox)c).Checked = value;
        });

        public void Ui(Action action) => Ui<object>(() => { action(); return null; });

        public T Ui<T>(Func<T> func)
        {
            Exception error = null;
            T result = default(T);
            marshal.Invoke((Action)(() =>
            {
                try { result = func(); }
                catch (Exception ex) { error = ex; }
            }));
            if (error != null)
                throw new Exception(error.Message, error);
            return result;
        }

        /// <summary>
        /// The answers, in order, to the message boxes (a DialogResult), file dialogs (a file
        /// path, or null to cancel) and other dialogs (an Action&lt;Form&gt; that fills and closes
        /// it) that the next clicks open.
        /// </summary>
        public FormDriver Answer(params object[] replies)
        {
            foreach (var r in replies)
                answers.Enqueue(r);
            return this;
        }

        /// <summary>Clicks a button (or raises Click on another control) on whichever tab holds it.</summary>
        public void Click(string control)
        {
            Act(control, c =>
            {
                if (c is Button b && b.CanSelect)
                    b.PerformClick();
                else
                    Raise(c, "OnClick", EventArgs.Empty);
            });
        }

        /// <summary>
        /// Runs an action on a control, on the UI thread, with its tab selected and the dialogs it
        /// opens answered.
        /// </summary>
        public void Act(string control, Action<object> action)
        {
            Ui(() =>
            {
                // Forms already showing (left by an earlier test) are not this action's dialogs.
                var before = VisibleForms();
                answered = null;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerOpenDialogs(before);
                timer.Start();
                try
                {
                    var c = Get<object>(control);
                    for (Control p = (c as Control)?.Parent; p != null; p = p.Parent)
                        if (p is TabPage page && page.Parent is TabControl tabs && tabs.TabPages.Contains(page))
                            tabs.SelectedTab = page;
                    action(c);
                }
                finally
                {
                    timer.Dispose();
                }
            });
        }

        /// <summary>Raises one of a control's protected On… event methods.</summary>
        public static void Raise(object target, string method, EventArgs args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { args.GetType() }, null)
                ?? target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            m.Invoke(target, new object[] { args });
        }

        /// <summary>Clicks a list view's column header.</summary>
        public void ColumnClick(string list, int column) =>
            Act(list, c => Raise(c, "OnColumnClick", new ColumnClickEventArgs(column)));

        /// <summary>Selects the rows of a list view whose first cell is one of the texts.</summary>
        public void Select(string list, params string[] firstCells) => Ui(() =>
        {
            foreach (ListViewItem item in Get<ListView>(list).Items)
                item.Selected = Array.IndexOf(firstCells, item.Text) >= 0;
        });

        /// <summary>The cells of a list view, a row a string joined with '|'.</summary>
        public string[] Rows(string list) => Ui(() =>
        {
            var rows = new List<string>();
            foreach (ListViewItem item in Get<ListView>(list).Items)
            {
                var cells = new List<string>();
                foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
                    cells.Add(sub.Text);
                rows.Add(string.Join("|", cells));
            }
            return rows.ToArray();
        });

        /// <summary>Presses a key on the form (KeyPreview passes it to the form's KeyDown).</summary>
        public void Key(Keys keys) => Act("tabControl1", c => Raise(Form, "OnKeyDown", new KeyEventArgs(keys)));

        private static List<System.Windows.Forms.Form> VisibleForms()
        {
            var open = new List<System.Windows.Forms.Form>();
            foreach (System.Windows.Forms.Form f in Application.OpenForms)
                if (f.Visible)
                    open.Add(f);
            return open;
        }

        private void AnswerOpenDialogs(List<System.Windows.Forms.Form> before)
        {
            if (answered != null && !answered.Visible)
                answered = null;
            var open = VisibleForms();
            open.RemoveAll(before.Contains);
            // A message box first: it may have been opened from inside another dialog.
            foreach (var box in open)
            {
                var textField = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (textField == null)
                    continue;
                Messages.Add((string)textField.GetValue(box));
                box.DialogResult = answers.Count > 0 && answers.Peek() is DialogResult ? (DialogResult)answers.Dequeue() : DialogResult.OK;
                return;
            }
            foreach (var dialog in open)
            {
                if (dialog == answered)
                    continue;
                if (dialog.Modal && answers.Count > 0 && answers.Peek() is Action<System.Windows.Forms.Form> fill)
                {
                    answers.Dequeue();
                    fill(dialog);
                    return;
                }
                foreach (var name in new[] { "openFileDialog1", "saveFileDialog1" })
                {
                    var fileDialog = Get<FileDialog>(name);
                    if (typeof(CommonDialog).GetField("form", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fileDialog) != dialog)
                        continue;
                    var path = answers.Count > 0 ? answers.Dequeue() as string : null;
                    if (path == null)
                    {
                        dialog.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    Field<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
                    answered = dialog;
                    // Clicked after this tick, so that the ticks that follow can answer the
                    // message box the click may open.
                    dialog.BeginInvoke((Action)Field<Button>(fileDialog, "openSaveButton").PerformClick);
                    return;
                }
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public void Dispose()
        {
            Ui(() => Form.Close());
        }
    }
}
