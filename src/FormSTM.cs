/*
 * Drives a board over a serial port. UI handlers and a profile task only store one-character top
 * and bottom commands and set points in fields, and one send loop on a worker thread turns them
 * into packets. The loop and the port's DataReceived handler take turns through EnableReadPort:
 * the loop sends a packet and clears it, and the handler clears it on arrival, shows the reply's
 * temperatures and sets it again, which lets the next packet out. Connect must run before the loop
 * can open the port. A failing loop sets EnableReconnect, which the ReConnect button needs.
 * Closing the form queues final commands, then clears ComPortC to end the loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace IKstol
{
    public partial class FormSTM : Form
    {
        /// <summary>
        /// Chooses what the Connect button does; it is set as soon as a connect is tried, before
        /// the port is opened.
        /// </summary>
        private bool isConnected = false;
        /// <summary>
        /// Created by Connect or ReConnect and opened by the send loop; Disconnect, a failed open
        /// or the end of the loop set it back to null.
        /// </summary>
        private SerialPort currentPort = null;
        /// <summary>
        /// Keeps the send loop running; the form's closing clears it and ReConnect sets it again.
        /// </summary>
        private bool ComPortC = true;
        /// <summary>
        /// Gate between the loop and the reply handler: true lets the loop send its next packet,
        /// false means a packet is out or a reply is being read.
        /// </summary>
        private bool EnableReadPort = true;
        private bool EnableReconnect = false;
        /// <summary>
        /// Top command, sent as the packet's first character; the loop restores the idle value 'a'
        /// after every send, so each command goes out once.
        /// </summary>
        private char command_toAr = 'a';
        /// <summary>
        /// Bottom command, sent as the packet's second character and reset to 'a' after each send
        /// like the top one.
        /// </summary>
        private char command_toArb = 'a';
        /// <summary>
        /// Top set point, written as three digits after a top 'A' or 'N', e.g. 25 becomes "025".
        /// </summary>
        private int sendCurrentTemp = 0;
        /// <summary>
        /// Bottom set point, written only after a bottom 'G' or 'M' when the top command is neither
        /// 'A' nor 'N'.
        /// </summary>
        private int sendCurrentTempb = 0;
        private long Ttop = 0L;
        private long Tbottom = 0L;
        private int corrTtop = 0;
        private int corrTbottom = 0;
        /// <summary>
        /// True while a profile run may go on; the manual top buttons and form closing clear it,
        /// which stops the run at its next one-second check.
        /// </summary>
        private bool ProfileTop = true;
        private bool LinearTop = true;
        private bool LinearBottom = true;
        private bool EnablePaint = true;

        public FormSTM()
        {
            InitializeComponent();
            SetupGraphLabels();
            // Must follow InitializeComponent, because it fills comboBox1.
            SetupPort();
        }

        private void buttonPbplus_Click(object sender, EventArgs e)
        {
            // Pairs of (second, degrees) with rising seconds; the run lasts 230 seconds and the
            // last value sent before switching off is 215.
            RunProfile(new[,] { { 0, 25 }, { 60, 150 }, { 150, 180 }, { 200, 215 }, { 230, 215 } });
        }

        private void buttonPbmin_Click(object sender, EventArgs e)
        {
            // Same timing as Pb+, with higher set points after 60 seconds, ending at 245.
            RunProfile(new[,] { { 0, 25 }, { 60, 150 }, { 150, 200 }, { 200, 245 }, { 230, 245 } });
        }

        /// <summary>
        /// Runs the top heater along a profile of (second, degrees) points: each second the set point
        /// for that second, linear between the points, is sent after 'A'. At the last point the top
        /// heater is switched off. Clearing ProfileTop stops the run.
        /// </summary>
        private void RunProfile(int[,] points)
        {
            ProfileTop = true;
            // Runs on the thread pool so the one-second sleeps do not block the UI; it only writes
            // the shared command fields, which the send loop reads.
            Task.Run(() =>
            {
                int last = points.GetLength(0) - 1;
                // Stops before the last point's second, so with Pb+ the seconds 0 to 229 are sent.
                for (int second = 0; second < points[last, 0] && ProfileTop; second++)
                {
                    // Needs at least two points with rising seconds; it scans to the first point
                    // whose second is not below the current one, and the loop bound keeps i inside
                    // the array.
                    int i = 1;
                    while (points[i, 0] < second) i++;
                    // Integer interpolation with the multiply before the divide: for Pb+ at second
                    // 90, i is 2 and 150 + 30*30/90 = 160.
                    sendCurrentTemp = points[i - 1, 1] + (points[i, 1] - points[i - 1, 1])
                        * (second - points[i - 1, 0]) / (points[i, 0] - points[i - 1, 0]);
                    // Set again each second because the send loop resets the command to 'a' after
                    // one packet, so only one packet per second carries the set point.
                    command_toAr = 'A';
                    Thread.Sleep(1000);
                }
                // Skipped when a button or closing cleared ProfileTop, so their own command is not
                // overwritten with 'N'.
                if (ProfileTop)
                {
                    // 'N' carries the last set point, so with Pb+ and an idle bottom the packet is
                    // "Na215".
                    command_toAr = 'N';
                    ProfileTop = false;
                }
            });
        }

        public void SetupGraphLabels()
        {
            scottPlotUC1.fig.labelTitle = "Графики нагрева поверхностей";
            scottPlotUC1.fig.labelX = "Время (c)";
            scottPlotUC1.fig.labelY = "Температура (гр)";
            scottPlotUC1.fig.xAxis.min = 10d;
            scottPlotUC1.fig.xAxis.max = 600d;
            scottPlotUC1.fig.yAxis.min = 100d;
            scottPlotUC1.fig.yAxis.max = 400d;
            scottPlotUC1.fig.xAxis.pixelsPerTick = 40d;
            scottPlotUC1.fig.yAxis.pixelsPerTick = 25d;
            scottPlotUC1.fig.Zoom(0.9, 0.6);
            // The x range 0 to 230 matches the 230-second length of both profiles.
            scottPlotUC1.fig.AxisSet(0d, 230d, 0d, 250d);
            scottPlotUC1.SizeUpdate();
        }

        /// <summary>
        /// Lists the serial ports into comboBox1 and selects the first; with none found it shows a
        /// message and leaves the list empty.
        /// </summary>
        private void SetupPort()
        {
            comboBox1.Items.Clear();
            string[] ports = SerialPort.GetPortNames();
            if (ports.Length == 0)
            {
                MessageBox.Show("COM PORT not found");
            }
            foreach (string port in ports)
            {
                comboBox1.Items.Add(port);
                Console.WriteLine(ports.Length);
                if (ports[0] != null)
                {
                    comboBox1.SelectedItem = ports[0];
                }
            }
        }

        /// <summary>
        /// Only creates the port and starts the send loop; the loop opens the port and, on failure,
        /// hands the cleanup back to the UI thread through disconnectFromSTM.
        /// </summary>
        private void connectToSTM()
        {
            isConnected = true;
            string portName = comboBox1.GetItemText(comboBox1.SelectedItem);
            // With a port already present only isConnected changes, so the next click runs
            // Disconnect.
            if (currentPort != null) return;
            currentPort = new SerialPort(portName, 256000);
            connectButton.Text = "Disconnect";
            currentPort.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
            Task.Run(() => CicleReadPort());
            EnableReconnect = false;
        }

        /// <summary>
        /// Closes the port if it is open and lets go of it even if it never opened.
        /// </summary>
        private void disconnectFromSTM()
        {
            if (currentPort.IsOpen)
            {
                currentPort.Close();
            }
            // ComPortC stays set, so a running send loop goes on until its next write on the
            // released port throws into its catch, which sets EnableReconnect.
            isConnected = false;
            currentPort.Dispose();
            currentPort = null;
            connectButton.Text = "Connect";
        }

        private void connectButton_Click(object sender, EventArgs e)
        {
            if (!isConnected)
            {
                connectToSTM();
            }
            else
            {
                disconnectFromSTM();
            }
        }

        /// <summary>
        /// Restarts the send loop once it has ended on an error (EnableReconnect).
        /// </summary>
        private void Reconnectbutton_Click(object sender, EventArgs e)
        {
            if (!EnableReconnect) return;
            // Recreates the port when a failed loop or Disconnect has released it; the new loop
            // opens it.
            if (currentPort == null)
            {
                string portName = comboBox1.GetItemText(comboBox1.SelectedItem);
                currentPort = new SerialPort(portName, 256000);
                currentPort.DataReceived += new SerialDataReceivedEventHandler(OnDataReceived);
            }
            ComPortC = true;
            EnablePaint = true;
            Task.Run(() => CicleReadPort());
        }

        /// <summary>
        /// Same listing as SetupPort, run on demand to pick up ports that appeared later.
        /// </summary>
        private void comportBut_Click(object sender, EventArgs e)
        {
            comboBox1.Items.Clear();
            string[] ports = SerialPort.GetPortNames();
            if (ports.Length == 0)
            {
                MessageBox.Show("COM PORT not found");
            }
            foreach (string port in ports)
            {
                comboBox1.Items.Add(port);
                Console.WriteLine(ports.Length);
                if (ports[0] != null)
                {
                    comboBox1.SelectedItem = ports[0];
                }
            }
        }

        private void CicleReadPort()
        {
            try
            {
                // Nothing to open when Disconnect or a failed loop has already released the port.
                if (currentPort == null) return;
                currentPort.Open();
                if (!currentPort.IsOpen)
                {
                    currentPort.Dispose();
                    currentPort = null;
                    return;
                }
            }
            catch
            {
                try
                {
                    // A port that failed to open is let go of on the UI thread, as by Disconnect.
                    if (!currentPort.IsOpen)
                    {
                        connectButton.BeginInvoke(new Action(disconnectFromSTM));
                        return;
                    }
                }
                catch
                {
                    // Reached when currentPort has become null in the meantime.
                    return;
                }
            }
            try
            {
                DateTime waitStart = DateTime.Now;
                while (ComPortC)
                {
                    // Restarted for each packet, so the 10-second allowance counts from the latest
                    // send.
                    waitStart = DateTime.Now;
                    // Waits while a reply is being handled. After 10 seconds with no reply it
                    // allows the next send anyway, so a silent board cannot stall the loop. Once
                    // ComPortC is cleared, the packet queued by then is sent as the last one.
                    while (!EnableReadPort)
                    {
                        Application.DoEvents();
                        Thread.Sleep(5);
                        if (!ComPortC) break;
                        if (DateTime.Now - waitStart > TimeSpan.FromSeconds(10d))
                        {
                            EnableReadPort = true;
                        }
                    }
                    // Top commands 'A' and 'N' carry the top set point; e.g. 'A' with 150 and an
                    // idle bottom writes "Aa150".
                    if (command_toAr == 'N')
                    {
                        currentPort.Write(command_toAr.ToString());
                        currentPort.Write(command_toArb.ToString());
                        currentPort.Write(sendCurrentTemp.ToString("000"));
                    }
                    else if (command_toAr == 'A')
                    {
                        currentPort.Write(command_toAr.ToString());
                        currentPort.Write(command_toArb.ToString());
                        currentPort.Write(sendCurrentTemp.ToString("000"));
                    }
                    else
                    {
                        // Other top commands send two characters, plus the bottom set point only
                        // for a bottom 'G' or 'M'; the closing commands 'f' and 'g' go out as
                        // "fg".
                        currentPort.Write(command_toAr.ToString());
                        currentPort.Write(command_toArb.ToString());
                        if (command_toArb == 'G')
                        {
                            currentPort.Write(sendCurrentTempb.ToString("000"));
                        }
                        else if (command_toArb == 'M')
                        {
                            currentPort.Write(sendCurrentTempb.ToString("000"));
                        }
                    }
                    // Resetting both to 'a' makes every command a single shot; later packets are
                    // "aa" until a new command is stored.
                    command_toAr = 'a';
                    command_toArb = 'a';
                    // Holds the next send until OnDataReceived finishes a reply or 10 seconds
                    // pass.
                    EnableReadPort = false;
                    // Red marks a packet waiting for its reply and OnDataReceived turns it dark
                    // blue; BeginInvoke is needed because this runs on a worker thread.
                    Connectlabel.BeginInvoke(new Action(() =>
                    {
                        Connectlabel.BackColor = Color.Red;
                    }));
                }
                // A new delegate for the same method and instance compares equal, so this detaches
                // the handler added at connect time.
                currentPort.DataReceived -= new SerialDataReceivedEventHandler(OnDataReceived);
                if (currentPort.IsOpen)
                {
                    currentPort.Close();
                    currentPort.Dispose();
                    currentPort = null;
                }
            }
            catch
            {
                // Leaves the gate open so a restarted loop sends at once, and lets the ReConnect
                // button act.
                EnableReadPort = true;
                EnableReconnect = true;
            }
        }

        /// <summary>
        /// Runs on the SerialPort event thread. Controls are updated only through BeginInvoke, so
        /// that closing the port on the UI thread, which waits for this thread, cannot hang.
        /// </summary>
        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Blocks the send loop at once, so no packet goes out while this reply is read.
                EnableReadPort = false;
                bool hasData = false;
                List<string> lines = new List<string>();
                long res = 0L;
                // About 120 ms of waiting lets the rest of a multi-line reply arrive before the
                // bytes are counted.
                for (int i = 0; i < 12; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                int bytesCount = currentPort.BytesToRead;
                Connectlabel.BeginInvoke(new Action(() =>
                {
                    Connectlabel.BackColor = Color.DarkBlue;
                }));
                // Replies of five bytes or fewer are not read: they stay buffered and come in with
                // the next reply, while the text box is cleared.
                if (bytesCount > 5)
                {
                    hasData = true;
                    // Trim drops '\r' only at both ends; inner lines keep a trailing '\r', which
                    // long.TryParse accepts as trailing white space.
                    string received = currentPort.ReadExisting().Trim('\r');
                    string[] parts = received.Split('\n');
                    // The second line is the top temperature, shown with at least three digits,
                    // e.g. 7 becomes "007"; a reply with no '\n' throws here into the outer catch,
                    // which skips reopening the gate, so the loop waits its 10 seconds.
                    if (long.TryParse(parts[1], out res))
                    {
                        string top = res.ToString("000");
                        TopClabel.BeginInvoke(new Action(() =>
                        {
                            TopClabel.Text = top;
                        }));
                    }
                    try
                    {
                        // The sixth line is the bottom temperature; with fewer than six lines the
                        // inner catch leaves the bottom label unchanged and the rest still runs.
                        if (long.TryParse(parts[5], out res))
                        {
                            string bottom = res.ToString("000");
                            BottomClabel.BeginInvoke(new Action(() =>
                            {
                                BottomClabel.Text = bottom;
                            }));
                        }
                    }
                    catch
                    {
                    }
                    // The text box shows every line of the reply, including the two parsed ones.
                    foreach (string part in parts)
                    {
                        lines.Add(part);
                    }
                }
                if (hasData && bytesCount > 5)
                {
                    textBoxOut.BeginInvoke(new Action(() =>
                    {
                        textBoxOut.Lines = lines.ToArray();
                    }));
                }
                else
                {
                    textBoxOut.BeginInvoke(new Action(() =>
                    {
                        textBoxOut.Text = "";
                    }));
                }
                // Reopens the gate, letting the loop send its next packet.
                EnableReadPort = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Before the loop stops, this queues a top command 'f' and a bottom command 'g'. Short
        /// DoEvents pauses between the steps give the loop a chance to send them; what is still
        /// queued when ComPortC is cleared goes out as the loop's last packet.
        /// </summary>
        private void FormSTM_FormClosing(object sender, FormClosingEventArgs e)
        {
            // ProfileTop is cleared before the commands are queued, so the profile task stops
            // storing 'A' or 'N' at its next check.
            EnablePaint = false;
            ProfileTop = false;
            LinearTop = false;
            LinearBottom = false;
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
            command_toAr = 'f';
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
            command_toArb = 'g';
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
            // Ends the send loop after the packet it is waiting to send; the loop then detaches
            // its handler and closes the port.
            ComPortC = false;
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
            // The loop may already have closed the port and set it to null, and the empty catch
            // absorbs the exception that follows.
            try
            {
                if (currentPort.IsOpen)
                {
                    currentPort.Close();
                    currentPort.Dispose();
                    currentPort = null;
                }
            }
            catch
            {
            }
        }

        private void TopOnbutton_Click(object sender, EventArgs e)
        {
            // Clearing ProfileTop first keeps a running profile from replacing this command at its
            // next second.
            ProfileTop = false;
            LinearTop = false;
            // 'A' goes out with whatever sendCurrentTemp holds, such as the last profile value.
            command_toAr = 'A';
        }

        private void TopOffbutton_Click(object sender, EventArgs e)
        {
            ProfileTop = false;
            LinearTop = false;
            command_toAr = 'N';
        }

        private void BottomOnbutton_Click(object sender, EventArgs e)
        {
            // Bottom commands 'b' and 'B' go out without a set point, e.g. "ab" with an idle top.
            command_toArb = 'b';
        }

        private void BottomOffbutton_Click(object sender, EventArgs e)
        {
            command_toArb = 'B';
        }
    }
}
