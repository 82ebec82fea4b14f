/*
 * Runs the lookup and fetch code against a local Python stub. SitesFixture starts the stub once
 * for the class and installs it as the process-wide proxy, so requests to the search and whois
 * hosts reach it. ReadIndex is private and is called through reflection, one name per call, on a
 * BDPOST built by Host. The GetHtml tests cover decoding, missing responses, repeated calls and
 * the shared cookie container.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DllBDPOST;
using Xunit;

// Starts stubs/sites.py and makes it the proxy; loopback addresses bypass it.
public class SitesFixture : IDisposable
{
    readonly Process sites;

    public SitesFixture()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // The search climbs parent directories from the test binaries until it finds the stubs
        // folder.
        while (!File.Exists(Path.Combine(dir, "stubs", "sites.py")))
            dir = Path.GetDirectoryName(dir);
        int port = FreePort();
        sites = Process.Start(new ProcessStartInfo("python3", "sites.py " + port)
        {
            WorkingDirectory = Path.Combine(dir, "stubs"),
            UseShellExecute = false
        });
        // The second argument bypasses the proxy for local addresses, so loopback servers are
        // reached directly.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port, true);
        // The loop polls for up to about ten seconds, 100 tries 100 ms apart. If the stub never
        // accepts a connection, the constructor returns anyway.
        for (int i = 0; i < 100; i++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
    }

    public static int FreePort()
    {
        // Binding to port 0 lets the OS choose a free port, which is read back before the listener
        // is stopped.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        sites.Kill();
    }
}

public class LookupTests : IClassFixture<SitesFixture>
{
    /// <summary>
    /// ReadIndex is private static, so it is fetched by reflection and invoked with a null target.
    /// </summary>
    static readonly MethodInfo ReadIndex = typeof(BDPOST).GetMethod("ReadIndex", BindingFlags.NonPublic | BindingFlags.Static);

    // A host as the example hands its controls over; url is not the official site.
    internal static BDPOST Host(params string[] names)
    {
        var list = new ListView();
        list.Columns.Add("域名");
        BDPOST.url = "http://localhost/";
        return new BDPOST
        {
            ListView = list, P_bar = new ProgressBar(), Pro_num = new Label(), L_state = new Label(),
            KEY = "", KEYList = names.ToList(), PROKeyList = names.ToList()
        };
    }

    static string[][] Rows(BDPOST bdpost)
    {
        return bdpost.ListView.Items.Cast<ListViewItem>()
            .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray()).ToArray();
    }

    [Fact]
    public void ReadIndexFillsARowForEachRegisteredOrAvailableName()
    {
        string[] names = { "example.com", "-bad.com", "free-name.com", "free.xyz", "百度.中国" };
        var bdpost = Host(names);
        foreach (string name in names)
            ReadIndex.Invoke(null, new object[] { name });
        // "-bad.com" and "free.xyz" add no row. The expiry cell keeps its trailing newline.
        Assert.Equal(new[]
        {
            new[] { "example.com", "已注册", "2027-08-13\n", "3", "3", "", "", "" },
            new[] { "free-name.com", "未注册", "", "1", "1", "", "", "" },
            new[] { "百度.中国", "已注册", "2028-01-05\n", "0", "0", "", "", "" },
        }, Rows(bdpost));
        // Each call removes its name from PROKeyList, so all five are gone after five calls.
        Assert.Empty(bdpost.PROKeyList);
        Assert.Equal("3/5", bdpost.Pro_num.Text);
        // Three rows out of five queued names give 3 × 100 / 5 = 60.
        Assert.Equal(60, bdpost.P_bar.Value);
        Assert.Equal("域名(共:3条)", bdpost.ListView.Columns[0].Text);
        Assert.Equal("[此程序不是正版程序，请至官网下载]\r\n", bdpost.L_state.Text);
    }

    [Fact]
    public void ReadIndexWithAKeyAsksNoSite()
    {
        var bdpost = Host("example.com");
        bdpost.KEY = "key";
        ReadIndex.Invoke(null, new object[] { "example.com" });
        // KEY is shared state, so it is reset for the tests that follow.
        bdpost.KEY = "";
        Assert.Equal(new[] { new[] { "example.com", "", "", "", "", "", "", "" } }, Rows(bdpost));
    }

    [Fact]
    public void GetHtmlDecodesErrorPagesAndGivesEmptyWithoutAResponse()
    {
        Assert.Contains("找到相关结果数3个", BDPOST.GetHtml("http://www.baidu.com/s?wd=site:example.com", "gb2312"));
        Assert.Equal("<html><body>404 Not Found</body></html>", BDPOST.GetHtml("http://www.baidu.com/none", "utf-8"));
        // Nothing listens on a freshly freed port, so the connection fails and GetHtml returns an
        // empty string.
        Assert.Equal("", BDPOST.GetHtml("http://127.0.0.1:" + SitesFixture.FreePort() + "/", "utf-8"));
    }

    [Fact]
    public void GetHtmlAnswersManyCallsToOneServer()
    {
        for (int i = 0; i < 4; i++)
            Assert.Contains("Expiration Date: 2027-08-13", BDPOST.GetHtml("http://www.who.is/whois/example.com/", "utf-8"));
    }

    [Fact]
    public void GetHtmlSendsAndKeepsTheSharedCookies()
    {
        string address = "http://127.0.0.1:" + SitesFixture.FreePort() + "/";
        var server = new HttpListener();
        server.Prefixes.Add(address);
        server.Start();
        new Thread(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                var context = server.GetContext();
                byte[] body = Encoding.UTF8.GetBytes(context.Request.Headers["Cookie"] ?? "");
                context.Response.AppendHeader("Set-Cookie", "site=2; path=/");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        var bdpost = new BDPOST { mYCookieContainer = new CookieContainer() };
        bdpost.mYCookieContainer.Add(new Uri(address), new Cookie("host", "1"));
        Assert.Equal("host=1", BDPOST.GetHtml(address, "utf-8"));
        // The second request also carries the cookie set by the first reply, which shows that
        // GetHtml stores received cookies in the shared container.
        Assert.Equal("host=1; site=2", BDPOST.GetHtml(address, "utf-8"));
        server.Stop();
    }
}
