using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cvideo.Tests
{
    /// <summary>
    /// Opens the main window as the program does and reaches its controls, lists and handlers.
    /// Message boxes that it shows are closed and counted, so that a test never blocks on one.
    /// </summary>
    sealed class FormDriver : IDisposable
    {
        public readonly videoGenerator.Form1 Form;
        public readonly string Folder;
        public int MessageBoxes;
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();

        public FormDriver()
        {
            Folder = Path.Combine(Path.GetTempPath(), "cvideo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable(m.ResourceStrings.atf(1454), Folder);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            closer.Interval = 50;
            closer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    MessageBoxes++;
                    box.Close();
                }
            };
            closer.Start();
            Form = new videoGenerator.Form1();
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string field)
        {
            return (T)typeof(videoGenerator.Form1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(videoGenerator.Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
        }

        /// <summary>
        /// Raises a control's event through its protected On... method, as the toolkit does.
        /// </summary>
        public static void Raise(object control, string onMethod, object args)
        {
            control.GetType().GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new[] { args });
        }

        /// <summary>
        /// A picture file of one colour in the test's folder.
        /// </summary>
        public string Picture(string name, Color colour)
        {
            string path = Path.Combine(Folder, name);
            using (Bitmap bitmap = new Bitmap(32, 18))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(colour);
                }
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// Pumps the window's messages until the condition holds or the time runs out.
        /// </summary>
        public bool PumpUntil(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
            closer.Dispose();
            Form.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
