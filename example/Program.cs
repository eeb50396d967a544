/*
 * Builds one window that stacks a frigo panel for each IP address on the command line, and gives
 * every panel the same English text table. Each panel is created and wired to add itself to the
 * layout when it opens and remove itself when it closes. It is then started. Only a panel that
 * Start leaves undisposed goes on to setTime, setPktLost, initPanel and startPolling, in that
 * order. Alarms are printed to the console with the time and the IP.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using frontDisplay;
using modbus_lib;

namespace example
{
    /// <summary>
    /// Host di esempio: un pannello frontFrigo per ogni IP passato sulla riga di comando.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles must be enabled before the first control is created, so this call
            // stays ahead of every Form and panel below.
            Application.EnableVisualStyles();

            // English text for every key the controls read.
            Hashtable lang = new Hashtable();
            lang["#M3"] = "Invalid IP address";
            lang["#M4"] = "IP Entry Error";
            lang["#M5"] = "IP address already in use";
            lang["#M6"] = "Host is not a valid refrigerator!";
            lang["#M7"] = "Device Error";
            lang["#M8"] = "Host unreacheable!";
            lang["#M9"] = "Configuration written and verified";
            lang["#M10"] = "Load configuration";
            lang["#M11"] = "Some parameter failed";
            lang["#M12"] = "Do you want to close this panel?";
            lang["#M13"] = "Close panel";
            lang["#M14"] = "Connection error";
            lang["#M15"] = "Right click on the panel and choose \"Refresh\" to retry.";
            lang["#M16"] = "Device is not communicating anymore";
            lang["#L8"] = "Active alarms:";
            lang["#L9"] = "Written";
            lang["#L10"] = "Verified";
            lang["#L11"] = "Serial:";
            lang["#L12"] = "MODEL:";
            lang["#L13"] = "Temperature:";
            lang["#L14"] = "Last update:";
            lang["#L15"] = "Errors:";
            lang["#L16"] = "ALARM!";
            lang["#L17"] = "All OK";
            lang["#L18"] = "ID:";
            lang["#B10"] = "Ok";
            lang["#B11"] = "Load...";
            lang["#B12"] = "Details";
            // Bit i-1 of the alarm register is #Ai.
            for (int i = 1; i < 15; i++)
                lang["#A" + i] = Enum.GetName(typeof(FRIGOBUS_AA_TYPE), i);

            Form form = new Form();
            form.Text = "Refrigerators";
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FlowLayoutPanel panels = new FlowLayoutPanel();
            panels.AutoSize = true;
            form.Controls.Add(panels);

            // foreach gives each pass its own ip and frigo, so every handler below refers to its
            // own panel and address.
            foreach (string ip in args)
            {
                frontFrigo frigo = new frontFrigo();
                // closing passes the control's Name, and RemoveByKey finds controls by Name, so
                // naming the panel after its IP is what lets it be removed.
                frigo.Name = ip;
                // The panel joins the layout only when Start raises opening, so a host that is
                // turned away never appears.
                frigo.opening += name => panels.Controls.Add(frigo);
                frigo.closing += name => panels.Controls.RemoveByKey(name);
                frigo.alarming += () => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " alarm on " + ip);

                frigo.Start(ip, 1000, false, lang);
                // Start can dispose the panel when it rejects the host, and the remaining calls
                // only apply to a live panel.
                if (!frigo.IsDisposed)
                {
                    frigo.setTime(2);
                    frigo.setPktLost(3);
                    frigo.initPanel();
                    frigo.startPolling();
                }
            }
            Application.Run(form);
        }
    }
}
