/*
 * Lists the active alarms named in a bit mask, translating each through a language table, and on
 * OK raises clearAlarms and disposes itself. The constructor builds the map from alarm number to
 * text key. setLanguage stores the table and retitles tagged controls. loadList reads both the map
 * and the table, so setLanguage has to run before loadList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using modbus_lib;
using System.Linq;

namespace frontDisplay
{
    public partial class alarmDetails : Form
    {
        public delegate void AlarmsHandler();

        public event AlarmsHandler clearAlarms;

        Hashtable AlarmList;
        Hashtable Lang;

        public alarmDetails()
        {
            InitializeComponent();
            // Keys are boxed bytes, so lookups must also use a byte to match; numbers 1 to 14 map
            // to "#A1" through "#A14".
            this.AlarmList = new Hashtable();
            for (byte i=1; i<15; i++)
            {
                this.AlarmList.Add(i, "#A" + i.ToString());
            }
        }

        public void setLanguage(Hashtable myLang)
        {
            this.Lang = myLang;
            IEnumerable<Button> btns = this.Controls.OfType<Button>().AsEnumerable();
            foreach (Button b in btns)
            {
                if ((String)b.Tag != "" && myLang.ContainsKey(b.Tag))
                {
                    b.Text = myLang[b.Tag].ToString();
                }
            }
            IEnumerable<Label> lbls = this.Controls.OfType<Label>().AsEnumerable();
            foreach (Label l in lbls)
            {
                if (((String)l.Tag != null) && ((String)l.Tag != "" && myLang.ContainsKey(l.Tag)))
                {
                    l.Text = myLang[l.Tag].ToString();
                }
            }
        }

        public void loadList(FRIGOBUS_AA_TYPE mask)
        {
            for (byte i = 1; i < 15; i++)
            {
                // Alarm i is bit i-1 of the mask; for example, a mask of 5 has bits 0 and 2 set,
                // which adds the texts for "#A1" and "#A3".
                int t = 1 << (i-1);
                if ((t & (int)mask) == t)
                {
                    string tag = AlarmList[i].ToString();
                    lstAlm.Items.Add(this.Lang[tag]);
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The event is raised before Dispose, so its handlers run while the form still exists.
            this.clearAlarms();
            this.Dispose();
        }
    }
}
