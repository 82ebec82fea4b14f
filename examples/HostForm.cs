/*
 * Builds a window whose results list, progress bar and two labels are handed to a BDPOST instance.
 * Pressing Start copies the non-blank lines of the text box into BDPOST's three name lists and
 * then calls the static readOne to begin the lookup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DllBDPOST;

// A small host: it hands BDPOST its controls and a queue of names, then starts the lookup.
class HostForm : Form
{
    ListView list = new ListView { View = View.Details, CheckBoxes = true, Dock = DockStyle.Fill };
    ProgressBar bar = new ProgressBar { Dock = DockStyle.Bottom };
    Label count = new Label { Dock = DockStyle.Bottom, Text = "0/0" };
    Label state = new Label { Dock = DockStyle.Bottom };
    TextBox names = new TextBox { Multiline = true, Dock = DockStyle.Top, Height = 80, Text = "example.com\r\nfree-name.com" };
    Button start = new Button { Text = "Start", Dock = DockStyle.Top };
    BDPOST bdpost = new BDPOST();

    HostForm()
    {
        Text = "DllBDPOST host";
        Width = 720;
        Height = 420;
        // The headers name the domain, status, expiry date, Baidu and Google index counts, SPR and
        // PR. The eighth header is empty, so that column shows no title.
        foreach (string column in new[] { "域名", "状态", "到期时间", "百度收录", "谷歌收录", "SPR", "PR", "" })
            list.Columns.Add(column, 85);
        Controls.AddRange(new Control[] { list, start, names, bar, count, state });
        // The static readOne and the lookup code work with the controls and lists assigned through
        // this instance.
        bdpost.ListView = list;
        bdpost.P_bar = bar;
        bdpost.Pro_num = count;
        bdpost.L_state = state;
        BDPOST.url = "http://localhost/";
        start.Click += Start;
    }

    void Start(object sender, EventArgs e)
    {
        var queue = new List<string>(names.Lines);
        // Blank lines, such as the one left by a trailing newline, are dropped before queuing.
        queue.RemoveAll(string.IsNullOrWhiteSpace);
        // Each list gets its own copy: lookups remove names from PROKeyList as they go, and that
        // must not empty KEYList or ALLKeyList.
        bdpost.KEYList = new List<string>(queue);
        bdpost.PROKeyList = new List<string>(queue);
        bdpost.ALLKeyList = new List<string>(queue);
        BDPOST.readOne();
    }

    [STAThread]
    static void Main()
    {
        Application.Run(new HostForm());
    }
}
