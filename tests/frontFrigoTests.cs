/*
 * Drives frontFrigo panels against the test device inherited from deviceFixture through IP and
 * device. start subscribes to opening, closing and alarming the way a host does and records each
 * event, then calls Start with scan on. Most tests then call initPanel and updateData by hand
 * instead of polling, and they read the results from named child controls. Device registers are
 * changed between calls to bring about each case, and language maps every key to itself so that a
 * label's text shows which key it used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using frontDisplay;
using modbus_lib;
using Xunit;

namespace frigoTests
{
    public class frontFrigoTests : deviceFixture
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so these lists and the counter start empty
        /// each time.
        /// </summary>
        private List<string> opened = new List<string>();
        private List<string> closed = new List<string>();
        private int alarms;

        /// <summary>
        /// Every key the controls read, each standing for its own text.
        /// </summary>
        private static Hashtable language()
        {
            Hashtable lang = new Hashtable();
            // The ranges match the keys the example host fills in: #M3 to #M16, #L8 to #L18, #B10
            // to #B12 and #A1 to #A14.
            for (int i = 3; i <= 16; i++) lang["#M" + i] = "#M" + i;
            for (int i = 8; i <= 18; i++) lang["#L" + i] = "#L" + i;
            for (int i = 10; i <= 12; i++) lang["#B" + i] = "#B" + i;
            for (int i = 1; i <= 14; i++) lang["#A" + i] = "#A" + i;
            return lang;
        }

        /// <summary>
        /// A panel as a host joins it: events subscribed, then Start with scan on.
        /// </summary>
        private frontFrigo start(string ip)
        {
            frontFrigo panel = new frontFrigo();
            panel.Name = "panel1";
            panel.opening += name => opened.Add(name);
            panel.closing += name => closed.Add(name);
            panel.alarming += () => alarms++;
            // With the third argument true, a host that is not a refrigerator leaves the panel
            // disposed and raises no opening event.
            panel.Start(ip, 1000, true, language());
            return panel;
        }

        private static Control find(Control panel, string name)
        {
            // Searches all nested children; an absent name makes the [0] index throw, which fails
            // the test that asked for it.
            return panel.Controls.Find(name, true)[0];
        }

        [Fact]
        public void StartOpensAndInitPanelShowsIdentity()
        {
            frontFrigo panel = start(IP);
            Assert.False(panel.IsDisposed);
            // opening carries the IP given to Start, not the Name panel1.
            Assert.Equal(new[] { IP }, opened);

            panel.initPanel();
            Assert.Equal("FR-0042", find(panel, "labSer").Text);
            Assert.Equal("FX-200", find(panel, "labMODEL").Text);
            Assert.Equal("FR-0042", find(panel, "labId").Text);
            Assert.Equal(IP, find(panel, "labIP").Text);
        }

        [Fact]
        public void StartWithScanDisposesWhatIsNotARefrigerator()
        {
            // There are three refusals: the device answers but 0223 reads 0, the address is
            // malformed, and nothing is listening.
            device.set("0223=0");
            Assert.True(start(IP).IsDisposed);
            Assert.True(start("abc").IsDisposed);
            device.stop();
            Assert.True(start(IP).IsDisposed);
            // None of the three refusals raises opening.
            Assert.Empty(opened);
        }

        [Fact]
        public void UpdateDataShowsCelsiusOrFahrenheit()
        {
            frontFrigo panel = start(IP);
            panel.initPanel();
            panel.updateData();
            Assert.Equal("-18.5 °C", find(panel, "labTemp").Text);

            device.set("021F=1");
            panel.updateData();
            // With 021F set to 1 the same reading is converted: -18.5 × 9/5 + 32 = -1.3 °F.
            Assert.Equal("-1.3 °F", find(panel, "labTemp").Text);
        }

        [Fact]
        public void AlarmHoldsUntilDetailsOkClearsIt()
        {
            frontFrigo panel = start(IP);
            panel.initPanel();
            Control labAlm = find(panel, "labAlm");
            Button details = (Button)find(panel, "btnDetails");

            // 5 sets bits 0 and 2, which the dialog later lists as #A1 and #A3; alarming fires
            // once here.
            device.set("0101=5");
            panel.updateData();
            Assert.Equal("#L16", labAlm.Text);
            Assert.Equal(Color.Red, labAlm.BackColor);
            Assert.Equal(1, alarms);

            // No alarm now, but the last one is not acknowledged yet.
            device.set("0101=0");
            panel.updateData();
            Assert.Equal(Color.Orange, labAlm.BackColor);
            Assert.True(details.Enabled);

            // Details is modal: a timer on this thread reads its list and presses Ok.
            object[] listed = null;
            // A Windows Forms Timer ticks through this thread's message loop, which keeps running
            // inside the modal dialog, so the tick reaches the dialog before PerformClick below
            // returns.
            Timer pressOk = new Timer { Interval = 100 };
            pressOk.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.OfType<alarmDetails>().FirstOrDefault();
                if (dialog == null) return;
                // Stopping first keeps a later tick from clicking again.
                pressOk.Stop();
                listed = ((ListBox)find(dialog, "lstAlm")).Items.Cast<object>().ToArray();
                ((Button)find(dialog, "btnOk")).PerformClick();
            };
            pressOk.Start();
            details.PerformClick();

            // PerformClick returns only after the dialog has closed, so listed already holds what
            // it showed.
            Assert.Equal(new object[] { "#A1", "#A3" }, listed);
            panel.updateData();
            // Once the alarm is acknowledged and none is present, the label goes back to the
            // all-clear text and default colour, and Details is disabled.
            Assert.Equal("#L17", labAlm.Text);
            Assert.Equal(SystemColors.Control, labAlm.BackColor);
            Assert.False(details.Enabled);
        }

        [Fact]
        public void ContextMenuRefreshesAndCloses()
        {
            frontFrigo panel = start(IP);
            panel.initPanel();
            ContextMenuStrip menu = find(panel, "front").ContextMenuStrip;

            // Only the register changes here; the label keeps the old serial until Refresh reads
            // the device again.
            device.set("0300=FR-0777");
            menu.Items["refreshToolStripMenuItem"].PerformClick();
            Assert.Equal("FR-0777", find(panel, "labSer").Text);

            menu.Items["closeToolStripMenuItem"].PerformClick();
            // closing carries the panel's Name, and the panel is disposed afterwards.
            Assert.Equal(new[] { "panel1" }, closed);
            Assert.True(panel.IsDisposed);
        }

        [Fact]
        public void CheckConnectionFollowsTheDevice()
        {
            frontFrigo panel = start(IP);
            Assert.True(panel.checkConnection());
            device.stop();
            // The answer follows the device directly: stopping it turns the result false with no
            // other call in between.
            Assert.False(panel.checkConnection());
        }
    }
}
