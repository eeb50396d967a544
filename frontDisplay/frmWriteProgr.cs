/*
 * Shows the write and verify progress of a configuration on two bars that share one maximum, then
 * reports the result. The caller creates the form with the total, moves the bars through
 * setWritten and setVerified, and calls setFinished. setFinished compares the two counts, shows a
 * message and disposes the form. setLanguage replaces the control captions and the three default
 * English message texts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

namespace frontDisplay
{
    public partial class frmWriteProgr : Form
    {
        /// <summary>
        /// These defaults stay in use until setLanguage overwrites them: M9 is the success text,
        /// M10 the caption and M11 the failure text.
        /// </summary>
        string M9 = "Configuration written and verified";
        string M10 = "Load configuration";
        string M11 = "Some parameter failed";
        public frmWriteProgr(int tot)
        {
            InitializeComponent();
            // Both bars share tot, so their values can be compared directly in setFinished; a
            // ProgressBar throws for values above its Maximum.
            barVerified.Maximum = tot;
            barWritten.Maximum = tot;
        }
        public void setWritten(int w)
        {
            barWritten.Value = w;
        }
        public void setVerified(int v)
        {
            barVerified.Value = v;
        }
        public void setFinished()
        {
            // Equal counts mean that every written item was verified; for example, 12 written and
            // 12 verified gives success, while 12 and 11 shows the failure message.
            if (barWritten.Value == barVerified.Value)
            {
                MessageBox.Show(M9, M10, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(M11, M10, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            this.Dispose();
        }
        public void setLanguage(Hashtable myLang)
        {
            IEnumerable<Button> btns = this.Controls.OfType<Button>().AsEnumerable();
            foreach (Button b in btns)
            {
                if ((String)b.Tag != "" && (String)b.Tag != null && myLang.ContainsKey(b.Tag))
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
            // The table must hold these keys, because the Hashtable indexer returns null for a
            // missing key and ToString would then throw.
            M9 = myLang["#M9"].ToString();
            M10 = myLang["#M10"].ToString();
            M11 = myLang["#M11"].ToString();
        }
    }
}
