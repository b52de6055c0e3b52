using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IKstol.Tests
{
    public class FormSTMTests
    {
        [Fact]
        public void Window_SetsUpTheHeatingGraph()
        {
            using (var station = new Station())
            {
                ScottPlot.ScottPlotUC plot = station.Get<ScottPlot.ScottPlotUC>("scottPlotUC1");
                ScottPlot.Figure fig = plot.fig;
                Assert.Equal("Графики нагрева поверхностей", fig.labelTitle);
                Assert.Equal("Время (c)", fig.labelX);
                Assert.Equal("Температура (гр)", fig.labelY);
                // The four limits are compared in the order x min, x max, y min, y max.
                Assert.Equal(new[] { 0d, 230d, 0d, 250d }, new[] { fig.xAxis.min, fig.xAxis.max, fig.yAxis.min, fig.yAxis.max });
                // SizeUpdate is the only code shown that sets BackgroundImage, so a non-null image
                // shows that the figure was drawn at least once.
                Assert.NotNull(plot.BackgroundImage);
            }
        }

        [Fact]
        public void PortList_HoldsTheBoard_AtStartAndAfterGetCom()
        {
            using (var station = new Station())
            {
                Func<bool> listed = () => station.Ui(form => ((ComboBox)form.Controls["comboBox1"]).Items.Contains(Station.BoardPort));
                Assert.True(listed());
                // Emptying the list first means the second check passes only if comportBut fills
                // it again; the lambda returns 0 because Ui needs a result.
                station.Ui(form => { ((ComboBox)form.Controls["comboBox1"]).Items.Clear(); return 0; });
                station.Click("comportBut");
                Assert.True(listed());
            }
        }

        [Fact]
        public void Connect_SendsIdlePackets_AndDisconnect_ClosesThePort()
        {
            using (var station = new Station())
            {
                station.ConnectToBoard();
                Assert.Equal("Disconnect", station.Text("connectButton"));
                // The port object is kept so that it can still be checked after Disconnect.
                SerialPort port = station.Get<SerialPort>("currentPort");
                Assert.True(port.IsOpen);
                station.Click("connectButton");
                Assert.Equal("Connect", station.Text("connectButton"));
                Assert.False(port.IsOpen);
            }
        }

        [Fact]
        public void HeaterButtons_ReachTheBoard()
        {
            using (var station = new Station())
            {
                // Every await below scans from this same skip, which works only because the four
                // expected packets are distinct strings.
                int skip = station.ConnectToBoard();
                station.Click("TopOnbutton");
                Station.AwaitPacket(skip, p => p == "Aa000");
                station.Click("TopOffbutton");
                Station.AwaitPacket(skip, p => p == "Na000");
                station.Click("BottomOnbutton");
                Station.AwaitPacket(skip, p => p == "ab");
                station.Click("BottomOffbutton");
                Station.AwaitPacket(skip, p => p == "aB");
            }
        }

        [Fact]
        public void Closing_EndsTheSendLoop_AndClosesThePort()
        {
            // No using block here: Close is called directly so that the port and the packet log
            // can be checked after the window has gone.
            var station = new Station();
            station.Connect(Station.BoardPort);
            Station.Until(() => station.Get<SerialPort>("currentPort").IsOpen);
            SerialPort port = station.Get<SerialPort>("currentPort");
            station.Close();
            Assert.False(port.IsOpen);
            int skip = Station.Packets().Length;
            Thread.Sleep(2000);
            // An unchanged packet count two seconds after closing shows that nothing was sent once
            // the window closed.
            Assert.Equal(skip, Station.Packets().Length);
        }

        [Fact]
        public void Closing_SwitchesTheHeatersOff_WhileAReplyIsAwaited()
        {
            Station.WithLinkedPort((port, board) =>
            {
                var station = new Station();
                station.Connect(port);
                Thread.Sleep(500);
                station.Close();
                Thread.Sleep(500);
                // Read returns only the bytes that have arrived, so the string holds everything
                // the form wrote while connected and while closing, with no reply from the board.
                byte[] sent = new byte[16];
                Assert.Equal("aafg", Encoding.ASCII.GetString(sent, 0, board.Read(sent, 0, sent.Length)));
            });
        }

        [Fact]
        public void Labels_ShowTheBoardsTopAndBottomTemperatures()
        {
            using (var station = new Station())
            {
                station.Connect(Station.BoardPort);
                station.Click("TopOnbutton");
                station.Click("BottomOnbutton");
                Station.Until(() => station.Ui(form =>
                {
                    string[] lines = ((TextBox)form.Controls["textBoxOut"]).Lines;
                    string top = form.Controls["TopClabel"].Text, bottom = form.Controls["BottomClabel"].Text;
                    return lines.Length > 5 && top != bottom
                        && top == long.Parse(lines[1]).ToString("000") && bottom == long.Parse(lines[5]).ToString("000");
                }));
            }
        }

        [Fact]
        public void Reply_InTwoPieces_IsShown_AndAShortReply_EmptiesTheOutput()
        {
            Station.WithLinkedPort((port, board) =>
            {
                using (var station = new Station())
                {
                    // Each char is written as one byte and flushed, so the form sees the text at
                    // once.
                    Action<string> send = text => { board.Write(text.Select(c => (byte)c).ToArray(), 0, text.Length); board.Flush(); };
                    Func<string> shown = () => station.Text("TopClabel") + " " + station.Text("BottomClabel") + " " + station.Text("textBoxOut").Replace("\r", "").Replace('\n', '|').TrimEnd('|');
                    station.Connect(port);
                    Station.Until(() => station.Get<SerialPort>("currentPort").IsOpen);
                    // The reply is split inside its first line ending, with a 30 ms gap, to check
                    // that the form joins the pieces.
                    send("TOP\r");
                    Thread.Sleep(30);
                    send("\n123\r\nSET\r\n0\r\nBOTTOM\r\n45\r\n");
                    Station.Until(() => shown() == "123 045 TOP|123|SET|0|BOTTOM|45");
                    send("7\r\n");
                    // A one-line reply leaves the labels as they were but empties the output box.
                    Station.Until(() => shown() == "123 045 ");
                }
            });
        }

        [Fact]
        public void ReConnect_RestartsTheSendLoop_AfterDisconnect()
        {
            using (var station = new Station())
            {
                station.ConnectToBoard();
                station.Click("connectButton");
                // Reconnect is pressed only after the form has set its EnableReconnect field after
                // Disconnect.
                Station.Until(() => station.Get<bool>("EnableReconnect"));
                int skip = Station.Packets().Length;
                station.Click("Reconnectbutton");
                // A fresh idle packet after the skip shows that the send loop started again.
                Station.AwaitPacket(skip, p => p == "aa");
            }
        }

        [Fact]
        public void Connect_LetsGoOfAPortThatFailsToOpen()
        {
            using (var station = new Station())
            {
                station.Connect("/dev/ttyACM-gone");
                // The form must drop the failed port and restore the button within 5 seconds; the
                // ConnectToBoard call after it shows that a later connect still works.
                Station.Until(() => station.Get<SerialPort>("currentPort") == null && station.Text("connectButton") == "Connect", 5);
                station.ConnectToBoard();
            }
        }

        [Fact]
        public void ProfilePbMinus_RaisesTheTopSetPoint_UntilTopOff()
        {
            using (var station = new Station())
            {
                int skip = Station.Packets().Length;
                station.Connect(Station.BoardPort);
                station.Click("buttonPbmin");
                Station.Until(() => Station.Packets().Skip(skip).Count(p => p[0] == 'A') >= 3);
                // The set-point is the number after the first two chars, so "Aa026" gives 26.
                int[] setPoints = Station.Packets().Skip(skip).Where(p => p[0] == 'A').Select(p => int.Parse(p.Substring(2))).ToArray();
                Assert.InRange(setPoints[0], 25, 27);
                Assert.True(setPoints[1] > setPoints[0] && setPoints[2] > setPoints[1], string.Join(",", setPoints));
                station.Click("TopOffbutton");
                Station.AwaitPacket(skip, p => p[0] == 'N');
                Thread.Sleep(2500);
                string[] packets = Station.Packets().Skip(skip).ToArray();
                // Once the first packet starting with N has been sent, no packet starting with A
                // may follow during the 2.5 s wait.
                Assert.DoesNotContain(packets.Skip(Array.FindIndex(packets, p => p[0] == 'N')), p => p[0] == 'A');
            }
        }
    }
}
