/*
 * Shows one refrigerator's live status (serial, model, ID, temperature, alarm) as a WinForms user
 * control, reading every value through a frigobus connection. Start opens the bus and confirms the
 * device by a non-zero type register; setTime and startPolling then drive pollTimer, whose ticks
 * call updateData to refresh the temperature and alarm labels and count failed reads. Alarm state
 * is shared between isAlarmActive, the details dialog and initPanel through FF_ALM_MASK and
 * FF_almSeen. Loading a configuration file pauses polling, sends the file over the bus while the
 * bus's progress events drive a progress window, and then refreshes the panel. A language
 * Hashtable replaces the English defaults and any panel control text whose Tag is a key in it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.IO;

using modbus_lib;

namespace frontDisplay
{
public partial class frontFrigo : UserControl
{
    /// <summary>
    /// Bus connection created by Start; every device read and the configuration upload go through
    /// it, so Start must run before any other public method.
    /// </summary>
    private frigobus       FF_currentBus;
    private string         FF_localIP;
    private int            FF_refreshTime;
    /// <summary>
    /// Result of the connection attempt; ACK is the only value that lets Start go on to identify
    /// the device.
    /// </summary>
    private FRIGOBUS_CONNECTION_RESULT FF_Connected;
    /// <summary>
    /// Last successfully read unit setting, reused by isFahreneitTemp when the unit read fails.
    /// </summary>
    private bool           FF_usingF;
    /// <summary>
    /// Last computed alarm status, returned by isAlarmActive when the alarm read fails.
    /// </summary>
    private FRIGOBUS_ALM_STATUS FF_almAct;
    /// <summary>
    /// Set false when an active alarm is read and set true again only by clearAlarms; while false,
    /// a clean alarm reading reports ALARM_TAMPER instead of NO_ALARM.
    /// </summary>
    private bool           FF_almSeen;
    /// <summary>
    /// OR of every alarm bit read since the last acknowledged clean state; cleared only by a
    /// NO_ALARM result or by initPanel(true).
    /// </summary>
    private FRIGOBUS_AA_TYPE FF_ALM_MASK;
    /// <summary>
    /// Consecutive failed temperature reads tolerated; updateData uses a strict greater-than, so a
    /// limit of 3 warns on the fourth failure in a row.
    /// </summary>
    private byte           FF_pktLostAllowd = 255;
    /// <summary>
    /// Consecutive failed temperature reads, reset to 0 on any successful read and after the
    /// warning.
    /// </summary>
    private byte           pktCnt = 0;
    /// <summary>
    /// Progress window created in loadConf; the four bus progress handlers write to it.
    /// </summary>
    private frmWriteProgr  confWrite;
    /// <summary>
    /// Kept so the alarm details and progress dialogs can be translated with the same table.
    /// </summary>
    private Hashtable      Lang;

    // LANGUAGE STRINGS: Default in English
    private string M12 = "Do you want to close this panel?";
    private string M13 = "Close panel";
    private string M14 = "Connection error";
    private string M15 = "Right click on the panel and choose \"Refresh\" to retry.";
    private string M16 = "Device is not communicating anymore";
    private string M3  = "Invalid IP address";
    private string M4  = "IP Entry Error";
    private string M5  = "IP address already in use";
    private string M6  = "Host is not a valid refrigerator!";
    private string M7  = "Device Error";
    private string M8  = "Host unreacheable!";
    private string L15 = "Errors:";
    private string L16 = "ALARM!";
    private string L17 = "All OK";

    /// <summary>
    /// closing carries the control Name just before it disposes itself, alarming fires on every
    /// poll that reads an active alarm, and opening carries the IP once the device is confirmed.
    /// </summary>
    public delegate void ClosingHandler(string name);
    public event ClosingHandler closing;
    public delegate void AlarmHandler();
    public event AlarmHandler alarming;
    public delegate void OpeningHandler(string name);
    public event OpeningHandler opening;

    public frontFrigo()
    {
        InitializeComponent();
    }

    public void Start(string ip, int connTimeout, bool scan, Hashtable myLang)
    {
        FF_currentBus = new frigobus(ip, connTimeout);
        FF_Connected  = FF_currentBus.getConnectionResult();
        // Stays 0 until setTime is called.
        FF_refreshTime = 0;
        FF_localIP    = ip;
        FF_almAct     = FRIGOBUS_ALM_STATUS.NO_ALARM;
        // Starts as acknowledged so the first clean reading reports NO_ALARM rather than
        // ALARM_TAMPER.
        FF_almSeen    = true;

        // Applied before any message box below so error texts are already translated.
        setLanguage(myLang);

        if (FF_Connected == FRIGOBUS_CONNECTION_RESULT.ACK)
        {
            UInt16 tipoFrigo = 0;
            frigoReadData resData0 = FF_currentBus.ReadData(FRIGOBUS_ID.MISC_T06_TIPO_FRIGO, 2);
            if (resData0.getValid())
                tipoFrigo = (UInt16)resData0.getData();

            // A failed read leaves tipoFrigo at 0, so an unreadable type register is treated the
            // same as a host that is not a refrigerator.
            if (tipoFrigo != 0)
            {
                opening(ip);
                // Progress handlers are attached only for a confirmed device; they assume
                // confWrite exists, which loadConf ensures before sending.
                FF_currentBus.setVerifiedAmount   += FF_currentBus_setVerifiedAmount;
                FF_currentBus.setWriteAmount      += FF_currentBus_setWriteAmount;
                FF_currentBus.setWriteCount       += FF_currentBus_setWriteCount;
                FF_currentBus.setFinished         += FF_currentBus_setFinished;
            }
            else
            {
                if(!scan)
                    MessageBox.Show(M6, M7, MessageBoxButtons.OK, MessageBoxIcon.Error );

                // The control disposes itself; getConnectionResult still returns ACK in this case
                // because only the type check failed.
                Dispose();
            }
        }
        else
        {
            if (!scan)
                MessageBox.Show(M8, M4, MessageBoxButtons.OK, MessageBoxIcon.Error);

            Dispose();
        }
    }

    public FRIGOBUS_CONNECTION_RESULT getConnectionResult()
    {
        return FF_Connected;
    }

    public void setTime(int refreshTime)
    {
        FF_refreshTime = refreshTime;
        // Seconds to milliseconds, e.g. 5 gives 5000; a value of 0 gives an interval the WinForms
        // Timer rejects.
        pollTimer.Interval = FF_refreshTime * 1000;
    }

    public void startPolling()
    {
        pollTimer.Start();
    }

    public void stopPolling()
    {
        pollTimer.Stop();
    }

    public void disconnect()
    {
        // The timer is stopped first so no tick reads from the bus after it is disconnected.
        pollTimer.Stop();
        FF_currentBus.disconnectFrigo();
    }

    public void setPktLost(byte pktLstAlwd)
    {
        FF_pktLostAllowd = pktLstAlwd;
    }

    /// <summary>
    /// With blank true the measured fields, alarm mask and details button are reset; refreshPanel
    /// passes false to keep them, while the identity labels are reread on every call.
    /// </summary>
    public void initPanel(bool blank = true)
    {
        if (blank)
        {
            labTemp.Text  = "- - -";
            labAlm.Text    = "No Info";
            labUpd.Text   = "- - -";
            FF_ALM_MASK    = FRIGOBUS_AA_TYPE.AA_OK_NO_ALM;
            btnDetails.Enabled = false;
        }
        // Get Serial Number/Easy Name
        labSer.Text   = getDeviceSerial();
        labIP.Text    = FF_localIP;
        labMODEL.Text = getDEVICEMODEL();
        // getDeviceSerial and getDeviceId both read STR_DEVICE_ID, so labSer and labId show the
        // same text.
        labId.Text    = getDeviceId();
    }

    public bool checkConnection()
    {
        bool ret = true;

        // Same register Start uses to identify the device, but here only a valid reply matters,
        // not a non-zero value.
        frigoReadData resData0 = FF_currentBus.ReadData(FRIGOBUS_ID.MISC_T06_TIPO_FRIGO,2);
        if (!resData0.getValid())
        {
            ret = false;
        }
        return ret;
    }

    public FRIGOBUS_AA_TYPE getAlarmType()
    {
        return FF_ALM_MASK;
    }

    /// <summary>
    /// Reads temperature first, then alarms, then checks the lost-read limit, so the warning
    /// reflects the failure counted on this same tick.
    /// </summary>
    public void updateData()
    {
        bool fAct;
        FRIGOBUS_ALM_STATUS actAlarm;
        string tempord = "";

        System.Windows.Forms.Application.DoEvents();  // permette di resettare l'allarme

        // Lettura temperatura
        fAct  = isFahreneitTemp();
        tempord = getTEMP(FRIGOBUS_ID.NUM_S1TEMP_DC, fAct);
        // An empty string is getTEMP's signal that the read failed.
        if (tempord != "")
        {
            labTemp.Text = tempord;
            labUpd.Text = DateTime.Now.TimeOfDay.ToString("hh\\:mm\\:ss");
            pktCnt = 0;
            // Restores the normal background after the dark colour set by the lost-read warning.
            front.BackColor = System.Drawing.SystemColors.Control;
        }
        else
        {
            pktCnt += 1;
            // The prefix and count are joined with no space, e.g. "Errors:" and 3 give "Errors:3";
            // the label keeps this text after later successful reads.
            labErr.Text = L15 + pktCnt.ToString();
        }

        // Check allarmi
        actAlarm = isAlarmActive();
        if (actAlarm == FRIGOBUS_ALM_STATUS.ALARM_ACTIVE)
        {
            // Qualcosa e' in allarme
            labAlm.Text  = L16;
            labAlm.BackColor = System.Drawing.Color.Red;
            labAlm.ForeColor = System.Drawing.Color.RosyBrown;
            btnDetails.Enabled = true;
            // Raised on every tick while the alarm stays active, not only when it starts.
            alarming();
        }
        else if (actAlarm == FRIGOBUS_ALM_STATUS.NO_ALARM)
        {
            labAlm.Text  = L17;
            labAlm.BackColor = System.Drawing.SystemColors.Control;
            labAlm.ForeColor = System.Drawing.SystemColors.ControlText;
            btnDetails.Enabled = false;
        }
        else
        {
            labAlm.Text  = L17;
            labAlm.BackColor = System.Drawing.Color.Orange ;
            labAlm.ForeColor = System.Drawing.Color.LightYellow;
            btnDetails.Enabled = true;
        }

        if (pktCnt > FF_pktLostAllowd)
        {
            // Polling stays stopped after the warning until refreshPanel or loadConf restarts it.
            pollTimer.Stop();
            MessageBox.Show(M16 + "\r\n " + M15, M14, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            front.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            pktCnt = 0;
        }
    }

    /// <summary>
    /// Panel buttons and labels are translated only when their Tag is a key present in the table;
    /// the class strings below are read unconditionally, so every one of those keys must be present
    /// or ToString throws on the null a Hashtable returns.
    /// </summary>
    private void setLanguage(Hashtable myLang)
    {
        Lang = myLang;

        // CONTROL TEXT
        var butt = from a in front.Controls.OfType<Button>().AsEnumerable()
                   select a;

        foreach (Button b in butt)
        {
            if ((string)b.Tag != "" && (string)b.Tag != null)
            {
                if (myLang.ContainsKey(b.Tag))
                    b.Text = myLang[b.Tag].ToString();
            }
        }

        var lab = from a in front.Controls.OfType<Label>().AsEnumerable()
                  select a;

        foreach (Label f in lab)
        {
            if ((string)f.Tag != null && (string)f.Tag != "")
            {
                if (myLang.ContainsKey(f.Tag))
                    f.Text = myLang[f.Tag].ToString();
            }
        }

        // CLASS STRINGS
        M12 = myLang["#M12"].ToString();
        M13 = myLang["#M13"].ToString();
        M14 = myLang["#M14"].ToString();
        M15 = myLang["#M15"].ToString();
        M16 = myLang["#M16"].ToString();

        L15 = myLang["#L15"].ToString();
        L16 = myLang["#L16"].ToString();
        L17 = myLang["#L17"].ToString();

        M3  = myLang["#M3"].ToString();
        M4  = myLang["#M4"].ToString();
        M5  = myLang["#M5"].ToString();
        M6  = myLang["#M6"].ToString();
        M7  = myLang["#M7"].ToString();
        M8  = myLang["#M8"].ToString();
        // Translated captions can change updLab's auto-sized width, so labUpd is moved to sit 5
        // pixels past it.
        labUpd.Left = updLab.Right + 5;
    }

    void FF_currentBus_setFinished()
    {
        // The four handlers only forward bus progress to confWrite; both the write-count and
        // write-amount events update the same written counter.
        confWrite.setFinished();
    }

    void FF_currentBus_setWriteCount(int tot)
    {
        confWrite.setWritten(tot);
    }


    void FF_currentBus_setWriteAmount(int tot)
    {
        confWrite.setWritten(tot);
    }

    void FF_currentBus_setVerifiedAmount(int tot)
    {
        confWrite.setVerified(tot);
    }

    private bool isFahreneitTemp()
    {
        bool ret = false;

        frigoReadData resData0 = FF_currentBus.ReadData(FRIGOBUS_ID.MISC_T02_CELSIUS_FAHRENEIT );
        if (resData0.getValid())
        {
            UInt16 resOut = (UInt16)resData0.getData();
            FRIGOBUS_TEMP_UNIT answerUnit = (FRIGOBUS_TEMP_UNIT)resOut;
            if (answerUnit == FRIGOBUS_TEMP_UNIT.UNIT_FAHRENEIT)
                ret = true;
            else
                ret = false;
            // Cached so a later failed read keeps the last known unit instead of switching to
            // Celsius.
            FF_usingF = ret;
        }
        else
            ret = FF_usingF;

        return ret;
    }

    private string getS1CONDSVC()
    {
        string ret = "";

        frigoReadData resData0 = FF_currentBus.ReadData(FRIGOBUS_ID.NUM_S1CONDSVC_MIN );
        if (resData0.getValid())
        {
            UInt32 resOut = (UInt32)resData0.getData();
            ret = resOut.ToString();
        }
        return ret;
    }

    // Check allarmi
    private FRIGOBUS_ALM_STATUS isAlarmActive()
    {
        FRIGOBUS_ALM_STATUS ret;
        FRIGOBUS_AA_TYPE answSt;

        // A failed read leaves FF_almAct and FF_ALM_MASK unchanged, so a lost link does not alter
        // the alarm display.
        frigoReadData resData0 = FF_currentBus.ReadData(FRIGOBUS_ID.NUM_ALARM);
        if (resData0.getValid())
        {
            UInt16 resOut = (UInt16)resData0.getData();
            answSt = (FRIGOBUS_AA_TYPE)resOut;
            if (answSt == FRIGOBUS_AA_TYPE.AA_OK_NO_ALM)
            {
                // No allarme attivo
                if (FF_almSeen == false)
                {
                    // Ultimo allarme non letto
                    ret = FRIGOBUS_ALM_STATUS.ALARM_TAMPER;
                }
                else
                {
                    ret = FRIGOBUS_ALM_STATUS.NO_ALARM;
                    FF_ALM_MASK = FRIGOBUS_AA_TYPE.AA_OK_NO_ALM;
                }
            }
            else
            {
                // Allarme attivo
                ret = FRIGOBUS_ALM_STATUS.ALARM_ACTIVE;
                // Bits accumulate across polls: an alarm A followed by a different alarm B leaves
                // the mask holding A|B even after A clears.
                FF_ALM_MASK = FF_ALM_MASK | answSt;
                FF_almSeen = false;
            }
            FF_almAct = ret;
        }
        else
        {
            ret = FF_almAct;
        }
        return ret;
    }

    // Lettura temperatura
    private string getTEMP(FRIGOBUS_ID cmd, bool fUnit = false)
    {
        string ret = "";
        double tempExp;
        string unit = "";

        frigoReadData resData0 = FF_currentBus.ReadData(cmd);
        if (resData0.getValid())
        {
            // The raw value is tenths of a degree Celsius: 235 shows as 23.5 °C, while Fahrenheit
            // computes 0.18*235+32 = 74.3, scales to 743, rounds, and divides back to 74.3 °F,
            // keeping one decimal.
            Int16 tempDC = (Int16)resData0.getData();

            if (fUnit == false) // Celsius
            {
                tempExp = tempDC;
                unit = " °C";
            }
            else
            {
                tempExp = (0.18 * tempDC + 32);          // temperatura in fahreneit
                tempExp = tempExp * 10;
                tempExp = Math.Round(tempExp);
                unit = " °F";
            }

            tempExp = tempExp / 10;
            // ToString uses the current culture, so the decimal separator follows the system
            // settings.
            ret = tempExp.ToString() + unit;
        }
        else
            ret = "";

        return ret;
    }

    private string getDeviceSerial()
    {
        string ret = "";

        frigoReadData resData0 = FF_currentBus.ReadData(FRIGOBUS_ID.STR_DEVICE_ID );
        if (resData0.getValid())
        {
            ret = (string)resData0.getData();
        }
        return ret.Trim();
    }

    private string getDeviceId()
    {
        string ret = "";

        frigoReadData resData0 = FF_currentBus.ReadData(FRIGOBUS_ID.STR_DEVICE_ID);
        if (resData0.getValid())
        {
            ret = (string)resData0.getData();
        }
        return ret.Trim();
    }

    private string getDEVICEMODEL()
    {
        string ret = "";

        frigoReadData resData0 = FF_currentBus.ReadData(FRIGOBUS_ID.STR_DEVICE_MODEL);
        if (resData0.getValid())
        {
            ret = (string)resData0.getData();
        }
        return ret.Trim();
    }

    #region EVENT HANDLERS

    private void pollTimer_Tick(object sender, EventArgs e)
    {
        updateData();
    }

    private void btnDetails_Click(object sender, EventArgs e)
    {
        // The dialog is modal and shows the accumulated mask; its clearAlarms event marks the
        // alarm as seen.
        alarmDetails dlgAlarm = new alarmDetails();
        dlgAlarm.clearAlarms += new alarmDetails.AlarmsHandler(clearAlarms);
        dlgAlarm.setLanguage(Lang);
        dlgAlarm.loadList(FF_ALM_MASK);
        dlgAlarm.ShowDialog();
    }

    private void clearAlarms()
    {
        // The next clean reading will then report NO_ALARM and clear FF_ALM_MASK.
        FF_almSeen = true;
    }

    private void refreshPanel()
    {
        initPanel(false);
        updateData();
        // Restarts polling even if the lost-read warning had stopped it.
        pollTimer.Start();
    }

    private void loadConf()
    {
        OpenFileDialog open = new OpenFileDialog();
        // Cancelling leaves FileName empty, so nothing is sent, but the panel is still refreshed
        // below.
        open.ShowDialog();
        if (open.FileName != "")
        {
            FileInfo confFile = new FileInfo(open.FileName);
            cfgFile cfgL = new cfgFile(confFile);
            cfgL.read();

            // Created before the validity check so the bus progress handlers always have a window,
            // though it is shown only for a valid file.
            confWrite = new frmWriteProgr(cfgL.getConf().Count);
            confWrite.setLanguage(Lang);

            if (cfgL.isValid())
            {
                // Polling pauses so no timer read competes with the configuration transfer.
                pollTimer.Stop();

                confWrite.Show();

                // Lets the progress window paint before the transfer starts.
                System.Windows.Forms.Application.DoEvents();
                FF_currentBus.sendConf(cfgL);

                pollTimer.Start();
            }
        }
        refreshPanel();
    }
    #endregion

    #region CONTEXT MENUS HANDLER

    private void closeToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // closing is raised before Dispose so the owner can drop its reference by Name; this menu
        // path closes without the confirmation the X button asks for.
        closing(this.Name);
        Dispose();
    }

    private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
    {
        refreshPanel();
    }

    private void loadToolStripMenuItem_Click(object sender, EventArgs e)
    {
        loadConf();
    }
    #endregion

    #region BUTTON CLICK HANDLER

    private void btnLoad_Click(object sender, EventArgs e)
    {
        loadConf();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        // Only a Yes answer closes; any other answer leaves the panel and polling untouched.
        DialogResult ret = MessageBox.Show(M12, M13, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
        if (ret == System.Windows.Forms.DialogResult.Yes)
        {
            closing(this.Name);
            Dispose();
        }
    }
    #endregion
}
}
