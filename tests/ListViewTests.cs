/*
 * Tests BDPOST's static ListView helpers on lists built by Rows, which have a name column and a
 * status column. It also tests SetText across threads and the refusal path of readOne.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DllBDPOST;
using Xunit;

public class ListViewTests
{
    static ListView Rows(params string[][] rows)
    {
        var list = new ListView();
        list.Columns.Add("域名");
        list.Columns.Add("状态");
        foreach (var row in rows)
            list.Items.Add(new ListViewItem(row));
        return list;
    }

    static string[] Names(ListView list)
    {
        return list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
    }

    [Fact]
    public void CheckItemChecksOnlyUnregisteredRows()
    {
        var list = Rows(new[] { "a.com", "未注册" }, new[] { "b.com", "已注册" }, new[] { "c.com", "已注册" });
        // This row is already checked before the call, which shows that CheckItem does not uncheck
        // registered rows.
        list.Items[1].Checked = true;
        BDPOST.CheckItem(list);
        Assert.Equal(new[] { true, true, false }, list.Items.Cast<ListViewItem>().Select(item => item.Checked));
    }

    [Fact]
    public void ClearZoreRemovesEveryRegisteredRow()
    {
        // The adjacent registered rows a.com and b.com check that removing one row does not skip
        // the row that slides into its index.
        var list = Rows(new[] { "a.com", "已注册" }, new[] { "b.com", "已注册" }, new[] { "c.com", "未注册" },
            new[] { "d.com", "已注册" }, new[] { "e.com", "未注册" });
        BDPOST.ClearZore(list);
        Assert.Equal(new[] { "c.com", "e.com" }, Names(list));
    }

    [Fact]
    public void ListView2TextPutsCommasInCsvOnlyAndKeepsCheckedRows()
    {
        var list = Rows(new[] { "a.com", "未注册" }, new[] { "b.com", "已注册" });
        list.Items[0].Checked = true;
        string csv = Path.Combine(Path.GetTempPath(), "bdpost-test.csv");
        string txt = Path.ChangeExtension(csv, ".txt");
        BDPOST.ListView2Text(list, false, csv, Encoding.UTF8);
        BDPOST.ListView2Text(list, true, txt, Encoding.UTF8);
        // With false, every row is written and a comma follows each cell before the tab or line
        // end.
        Assert.Equal(new[] { "域名,\t状态,", "a.com,\t未注册,", "b.com,\t已注册," }, File.ReadAllLines(csv, Encoding.UTF8));
        // With true, only the header and the checked rows are written, and cells are separated by
        // tabs alone.
        Assert.Equal(new[] { "域名\t状态", "a.com\t未注册" }, File.ReadAllLines(txt, Encoding.UTF8));
        File.Delete(csv);
        File.Delete(txt);
    }

    [Fact]
    public void SetTextEndsWithCrlfAndReachesTheControlFromAWorker()
    {
        var box = new TextBox();
        var label = new Label();
        // Reading Handle creates it, so the worker's calls must go through Invoke.
        var handles = new[] { box.Handle, label.Handle };
        var worker = new Thread(() => { BDPOST.SetText(box, "box"); BDPOST.SetText(label, "label"); });
        worker.Start();
        // The UI thread pumps messages while the worker runs, so the worker's Invoke calls can
        // complete instead of blocking.
        while (worker.IsAlive)
            Application.DoEvents();
        Assert.Equal("box\r\n", box.Text);
        Assert.Equal("label\r\n", label.Text);
    }

    [Fact]
    public void ReadOneRefusesACopyThatIsNotGenuine()
    {
        var bdpost = LookupTests.Host("a.com", "b.com");
        BDPOST.readOne();
        Assert.Equal("[此程序不是正版程序，请至官网下载]\r\n", bdpost.L_state.Text);
        Assert.Empty(bdpost.ListView.Items);
        // After the refusal no rows are added and the queue is left untouched.
        Assert.Equal(new[] { "a.com", "b.com" }, bdpost.PROKeyList);
    }
}
