using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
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
        /// Answers the next requests on a loopback port with the given statuses in turn, a 200 with
        /// the file's bytes, and returns the file's address there.
        /// </summary>
        public static string Serve(string file, params int[] statuses)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread server = new Thread(() =>
            {
                foreach (int status in statuses)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StreamReader request = new StreamReader(stream);
                        while (!string.IsNullOrEmpty(request.ReadLine()))
                        {
                        }
                        byte[] body = status == 200 ? File.ReadAllBytes(file) : new byte[0];
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " Status\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                }
                listener.Stop();
            });
            server.IsBackground = true;
            server.Start();
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/" + Path.GetFileName(file);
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
