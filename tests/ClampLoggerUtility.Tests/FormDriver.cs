using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CLUCommand;
using Xunit;

namespace ClampLoggerUtility.Tests
{
    /// <summary>
    /// Runs the program as Program.Main does, on its own STA thread (under Xvfb), and acts on the
    /// window as a user would: clicks, typed text, and answers to message boxes and file dialogs
    /// (under Mono those are forms in Application.OpenForms).
    /// </summary>
    internal sealed class FormDriver : IDisposable
    {
        private const int WAIT_MS = 20000;
        private readonly Thread mThread;
        public SimpleErectricPowerChecker.SimpleErectricPowerChecker Form;

        public FormDriver()
        {
            // the program runs in the exe's folder
            Directory.SetCurrentDirectory(TestEnv.BinDir);
            // one logger interface per program run
            typeof(CLUCommandIF).GetField("mCompoway", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            List<Form> before = new List<Form>();
            foreach (Form f in Application.OpenForms)
            {
                before.Add(f);
            }
            MethodInfo main = typeof(SimpleErectricPowerChecker.SimpleErectricPowerChecker).Assembly.EntryPoint;
            mThread = new Thread(() => main.Invoke(null, null));
            mThread.SetApartmentState(ApartmentState.STA);
            mThread.IsBackground = true;
            mThread.Start();
            WaitFor(() => (Form = Find<SimpleErectricPowerChecker.SimpleErectricPowerChecker>(before)) != null && Form.IsHandleCreated, "main window");
        }

        public bool IsRunning
        {
            get { return mThread.IsAlive; }
        }

        internal static void WaitFor(Func<bool> condition, string what, int timeoutMs = WAIT_MS)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    throw new TimeoutException("waiting for " + what + "; open: " + OpenFormsText());
                }
                Thread.Sleep(50);
            }
        }

        private static string OpenFormsText()
        {
            string text = "";
            try
            {
                foreach (Form f in Application.OpenForms)
                {
                    FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    text += f.GetType().FullName + "(" + f.Visible + (message != null ? " " + message.GetValue(f) : "") + ") ";
                }
            }
            catch (InvalidOperationException)
            {
            }
            return text;
        }

        private static Form FindForm(Func<Form, bool> match)
        {
            try
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (match(f)) return f;
                }
            }
            catch (InvalidOperationException)
            {
                // the collection changed while it was read
            }
            return null;
        }

        private static T Find<T>(List<Form> notThese) where T : Form
        {
            return (T)FindForm(f => f is T && !notThese.Contains(f));
        }

        private static Form FindByTypeName(string typeName)
        {
            return FindForm(f => f.GetType().FullName == typeName && f.Visible);
        }

        public T Get<T>(string fieldName)
        {
            return (T)Form.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public string Text(string controlName)
        {
            return UI(() => Get<Control>(controlName).Text);
        }

        /// <summary>
        /// Runs on the UI thread and waits for it.
        /// </summary>
        public T UI<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public void UI(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>
        /// Starts an action on the UI thread without waiting, for actions that open a dialog.
        /// </summary>
        public IAsyncResult Start(Action action)
        {
            return Form.BeginInvoke(action);
        }

        public void Finish(IAsyncResult started)
        {
            WaitFor(() => started.IsCompleted, "the UI action to end");
        }

        public IAsyncResult Click(string buttonName)
        {
            return Start(() =>
            {
                Button button = Get<Button>(buttonName);
                ShowTab(button);
                button.PerformClick();
            });
        }

        public IAsyncResult ClickMenu(string itemName)
        {
            return Start(() => Get<ToolStripItem>(itemName).PerformClick());
        }

        /// <summary>
        /// Types into a text box: it takes the focus and the text, then Tab moves the focus on.
        /// </summary>
        public IAsyncResult Type(string textBoxName, string text)
        {
            return Start(() =>
            {
                Control box = Get<Control>(textBoxName);
                ShowTab(box);
                box.Focus();
                box.Text = text;
                Form.SelectNextControl(box, true, true, true, true);
            });
        }

        /// <summary>
        /// Selects the tab that holds the control, as a user does before using it.
        /// </summary>
        internal static void ShowTab(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
            {
                TabPage page = c as TabPage;
                if (page != null)
                {
                    ((TabControl)page.Parent).SelectedTab = page;
                }
            }
        }

        internal static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Waits for a message box, answers it and returns its text.
        /// </summary>
        public string AnswerMessage(DialogResult answer)
        {
            Form box = null;
            WaitFor(() => (box = FindByTypeName("System.Windows.Forms.MessageBox+MessageBoxForm")) != null, "a message box");
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            box.Invoke((Action)(() => box.DialogResult = answer));
            WaitFor(() => !box.Visible, "the message box to close");
            return text;
        }

        /// <summary>
        /// Waits for the open or save dialog, enters the path and presses its open/save button.
        /// </summary>
        public void AnswerFile(string dialogField, string path)
        {
            FileDialog dialog = Get<FileDialog>(dialogField);
            Form dialogForm = (Form)typeof(CommonDialog).GetField("form", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            WaitFor(() => dialogForm.Visible, "the file dialog");
            dialogForm.Invoke((Action)(() =>
            {
                ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            }));
        }

        /// <summary>
        /// Waits for the folder dialog, selects the folder and presses OK.
        /// </summary>
        public void AnswerFolder(string path)
        {
            Form dialogForm = null;
            WaitFor(() => (dialogForm = FindByTypeName("System.Windows.Forms.CommonDialog+DialogForm")) != null, "the folder dialog");
            FolderBrowserDialog dialog = (FolderBrowserDialog)dialogForm.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialogForm);
            dialogForm.Invoke((Action)(() =>
            {
                dialog.SelectedPath = path;
                ((Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
            }));
        }

        /// <summary>
        /// Exit from the tray menu, confirmed.
        /// </summary>
        public void Exit()
        {
            if (!mThread.IsAlive)
            {
                return;
            }
            ClickMenu("c_CloseToolStripMenuItem");
            AnswerMessage(DialogResult.Yes);
            Assert.True(mThread.Join(WAIT_MS), "the program did not end");
        }

        public void Dispose()
        {
            try
            {
                // a box left open by a failed test would block the exit
                Form box;
                while ((box = FindByTypeName("System.Windows.Forms.MessageBox+MessageBoxForm")) != null)
                {
                    box.Invoke((Action)(() => box.DialogResult = DialogResult.Cancel));
                    Thread.Sleep(200);
                }
                Exit();
            }
            finally
            {
                // The clock timer restarts itself after each tick; it must not outlive this run.
                System.Timers.Timer timer = Get<System.Timers.Timer>("mPeriodicTimer");
                Form.GetType().GetField("mPeriodicTimer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, new System.Timers.Timer());
                if (timer != null)
                {
                    timer.Stop();
                }
            }
        }
    }
}
