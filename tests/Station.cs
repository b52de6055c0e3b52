using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace IKstol.Tests
{
    /// <summary>
    /// Starts the program through Program.Main on a UI thread of its own and, since Mono never
    /// raises SerialPort.DataReceived, plays the .NET Framework's event thread: when new bytes have
    /// come to the open port, it calls the form's OnDataReceived, one call at a time.
    /// </summary>
    public sealed class Station : IDisposable
    {
        public static readonly string BoardPort = Environment.GetEnvironmentVariable("BOARD_PORT");
        public readonly FormSTM Form;
        private readonly Thread ui;

        public Station()
        {
            ui = new Thread(() => typeof(FormSTM).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Until(() => Application.OpenForms.Count > 0 && Application.OpenForms[0].IsHandleCreated);
            Form = (FormSTM)Application.OpenForms[0];
            MethodInfo onDataReceived = typeof(FormSTM).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            Task.Run(() =>
            {
                int left = 0;
                while (ui.IsAlive)
                {
                    SerialPort port = Get<SerialPort>("currentPort");
                    try
                    {
                        int waiting = port != null && port.IsOpen ? port.BytesToRead : 0;
                        if (waiting > left) onDataReceived.Invoke(Form, new object[] { port, null });
                        left = waiting > left ? port.BytesToRead : waiting;
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(5);
                }
            });
        }

        public T Get<T>(string field)
        {
            return (T)typeof(FormSTM).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public T Ui<T>(Func<FormSTM, T> read)
        {
            return (T)Form.Invoke(new Func<T>(() => read(Form)));
        }

        public void Click(string button)
        {
            Ui(form => { ((Button)form.Controls[button]).PerformClick(); return 0; });
        }

        public string Text(string control)
        {
            return Ui(form => form.Controls[control].Text);
        }

        /// <summary>Selects the port, listing it first when it is not listed, and presses Connect.</summary>
        public void Connect(string port)
        {
            Ui(form =>
            {
                ComboBox ports = (ComboBox)form.Controls["comboBox1"];
                if (!ports.Items.Contains(port)) ports.Items.Add(port);
                return ports.SelectedItem = port;
            });
            Click("connectButton");
        }

        /// <summary>Connects to the board stand-in and waits for its first idle packet; returns the
        /// count of packets printed before.</summary>
        public int ConnectToBoard()
        {
            int skip = Packets().Length;
            Connect(BoardPort);
            AwaitPacket(skip, p => p == "aa");
            return skip;
        }

        /// <summary>The packets that the board stand-in has printed so far.</summary>
        public static string[] Packets()
        {
            using (var reader = new StreamReader(new FileStream(Environment.GetEnvironmentVariable("BOARD_LOG"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>Waits for the board stand-in to print, after the first skip packets, one that fits.</summary>
        public static string AwaitPacket(int skip, Func<string, bool> fits)
        {
            string packet = null;
            Until(() => (packet = Packets().Skip(skip).FirstOrDefault(fits)) != null);
            return packet;
        }

        /// <summary>Links two pseudo-terminals by socat and hands the test the port for the form and
        /// the other end, on which the test plays a board that says only what it is told.</summary>
        public static void WithLinkedPort(Action<string, FileStream> run)
        {
            string port = Path.GetTempPath() + "ikstol-port", boardEnd = Path.GetTempPath() + "ikstol-board";
            File.Delete(port);
            File.Delete(boardEnd);
            Process socat = Process.Start("socat", $"pty,raw,echo=0,link={port} pty,raw,echo=0,link={boardEnd}");
            try
            {
                Until(() => File.Exists(port) && File.Exists(boardEnd));
                using (var board = new FileStream(boardEnd, FileMode.Open, FileAccess.ReadWrite))
                {
                    run(port, board);
                }
            }
            finally
            {
                socat.Kill();
            }
        }

        public static void Until(Func<bool> condition, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Thread.Sleep(50);
            }
        }

        public void Close()
        {
            if (ui.IsAlive) Form.Invoke(new Action(Form.Close));
            Assert.True(ui.Join(TimeSpan.FromSeconds(30)), "the window did not close");
        }

        public void Dispose()
        {
            Close();
        }
    }
}
