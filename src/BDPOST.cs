/*
 * Looks up a queue of domain names one at a time on background threads and adds one result row per
 * name to a WinForms ListView. readOne hands the head of ProKeyList to a new thread running
 * ReadIndex. ReadIndex checks the name's form, reads a whois page and, when a known state is
 * found, Baidu and Google site-result counts through GetHtml. It then adds a row through the
 * thread-marshalling SetText overloads, removes the name and calls readOne again, so the chain
 * continues until the queue is empty. All state is static, including cookies, lists, flags and
 * controls, so every instance's properties reach the same values, and the controls and lists must
 * be assigned before readOne runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Threading;

namespace DllBDPOST
{
    public class BDPOST
    {
        /// <summary>
        /// Attached to every GetHtml request, so cookies a site sets in one response are sent back
        /// on later requests to that site.
        /// </summary>
        static CookieContainer myCookieContainer = new CookieContainer();
        /// <summary>
        /// Names still to look up. readOne always gives item 0 to the next worker, and ReadIndex
        /// removes that name once it has been handled.
        /// </summary>
        private static List<string> ProKeyList = new List<string>();//用于保存请求列表
        /// <summary>
        /// Its Count is the divisor for the "rows/total" counter and the progress bar in
        /// SetText(string[]).
        /// </summary>
        private static List<string> KeyList = new List<string>();//用于保存请求列表
        private static List<string> AllKeyList = new List<string>();//用于保存请求列表
        /// <summary>
        /// Both flags are read only inside readOne, when it prepares the next worker thread.
        /// </summary>
        private static bool isStop = false; //线程暂停状态
        private static bool isAllStop = false; //线程退出状态
        private static ProgressBar p_bar;
        private static ListView listView1;
        private static Label pro_num;
        /// <summary>
        /// readOne checks this value before any lookup is started.
        /// </summary>
        private static string Url;
        private static Label l_state;
        /// <summary>
        /// When not empty, ReadIndex skips the whois step, so state stays empty, the search counts
        /// are skipped too, and the row holds little more than the name.
        /// </summary>
        private static string Key = "";

        public Label Pro_num
        {
            get { return pro_num; }
            set { pro_num = value; }
        }
        public static string url
        {
            get { return Url; }
            set { Url = value; }
        }
        public ProgressBar P_bar
        {
            get { return p_bar; }
            set { p_bar = value; }
        }
        public ListView ListView
        {
            get { return listView1; }
            set { listView1 = value; }
        }
        public Label L_state
        {
            get { return l_state; }
            set { l_state = value; }
        }
        public List<string> KEYList
        {
            get { return KeyList; }
            set { KeyList = value; }
        }
        public List<string> ALLKeyList
        {
            get { return AllKeyList; }
            set { AllKeyList = value; }
        }
        public static bool IsStop
        {
            get { return isStop; }
            set { isStop = value; }
        }
        public string KEY
        {
            get { return Key; }
            set { Key = value; }
        }
        public bool IsAllStop
        {
            get { return isAllStop; }
            set { isAllStop = value; }
        }
        public List<string> PROKeyList
        {
            get { return ProKeyList; }
            set { ProKeyList = value; }
        }
        public CookieContainer mYCookieContainer
        {
            get { return myCookieContainer; }
            set { myCookieContainer = value; }
        }
        /// <summary>
        /// 生成MD5加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetMD5(string str)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "md5");
        }
        /// <summary>
        /// 生成随机
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string getFiveNum(int n)
        {
            // The digits are built one at a time; n of zero or less returns an empty string.
            string temp = string.Empty;
            ulong randomValue = 0;
            char c;
            Random random = new Random();
            for (int i = 0; i < n; i++)
            {
                randomValue = (ulong)random.Next();
                // Each digit is the last decimal digit of a fresh random.Next(), e.g. 1234567
                // gives '7'.
                c = (char)('0' + randomValue % 10);
                temp += c;
            }
            return temp;
        }
        /// <summary>
        ///  根据URL返回代码类
        /// </summary>
        /// <param name="URL"></param>
        /// <returns></returns>
        public static string GetHtml(string URL, string encode)
        {
            HttpWebRequest Http = (HttpWebRequest)WebRequest.Create(URL);
            Http.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 2.0.50727)";
            // Redirects are followed automatically, so the returned text is the final page's body.
            Http.MaximumAutomaticRedirections = 9999;
            Http.Method = "GET";
            Http.AllowAutoRedirect = true;
            // The shared myCookieContainer goes with every request, so cookies carry over between
            // calls.
            Http.CookieContainer = myCookieContainer;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)Http.GetResponse();
            }
            catch (WebException e)
            {
                // A WebException that carries a response, such as an error page, is still read as
                // if it had succeeded.
                response = (HttpWebResponse)e.Response;
            }

            // A null response happens when no reply arrived at all; callers then receive an empty
            // string.
            if (response != null)
            {
                // The body is decoded with the named encoding ("utf-8" or "gb2312" from
                // ReadIndex); a name Encoding does not know throws here.
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encode));
                string result = sr.ReadToEnd();
                response.Close();
                return result;
            }
            return "";
        }
        /// <summary>
        /// 读取每个域名的信息
        /// </summary>
        public static void readOne()
        {
            // Unless Url contains a fixed host name, no lookup runs: the state label shows a
            // message and the system opens a web page instead.
            if (url.Contains("www.zaltaza.com"))
            {
                // An empty queue ends the chain, and the state label reports that all data has
                // been read.
                if (ProKeyList.Count > 0)
                {
                    // A new thread is made on every call; because ReadIndex ends by calling
                    // readOne, each finished name starts the worker for the next one.
                    Thread thread = new Thread(ReadIndex);
                    thread.IsBackground = true; //等于true后,当创建的线程全部是后台线程时.进程正常退出 
                    if (isStop)
                    {
                        if (thread.ThreadState == System.Threading.ThreadState.Running)
                        {
                            thread.Suspend();//暂停线程
                        }
                    }
                    else if (thread.ThreadState == System.Threading.ThreadState.Suspended)
                    {
                        thread.Resume();
                    }
                    else
                    { thread.Start(ProKeyList[0]); }
                    // Checked after the start, so a set flag aborts the thread just started and is
                    // cleared, letting a later readOne call run normally.
                    if (isAllStop)
                    {
                        thread.Abort();
                        isAllStop = false;
                    }
                }
                else
                    SetText(l_state, "全部数据获取完成");
            }
            else
            {
                SetText(l_state, "[此程序不是正版程序，请至官网下载]");
                System.Diagnostics.Process.Start("http://www.zaltaza.com");
            }
        }
        /// <summary>
        /// 判断是否是域名
        /// </summary>
        /// <param name="domainName"></param>
        /// <returns></returns>
        public static bool IsDomainName(string domainName)
        {
            // Both patterns need at least one dot and a final label, checked case by case below.
            if (string.IsNullOrEmpty(domainName)) return false;
            // ASCII names with a 2 to 4 letter ending, e.g. "a-b.com" passes, "-a.com" fails the
            // first character, and "example.museum" fails the length.
            if (Regex.IsMatch(domainName, @"^[A-Za-z0-9]([A-Za-z0-9-]*\.)+[A-Za-z]{2,4}$"))
            {
                return HasValidLabels(domainName);
            }
            // Same shape, but labels may also hold characters from U+4E00 to U+9FA5, and the
            // ending may be exactly two such characters.
            if (Regex.IsMatch(domainName, @"^[\u4e00-\u9fa5A-Za-z0-9]([\u4e00-\u9fa5A-Za-z0-9-]*\.)+([\u4e00-\u9fa5]{2}|[A-Za-z]{2,4})$"))
            {
                return HasValidLabels(domainName);
            }
            return false;
        }

        private static bool HasValidLabels(string domainName)
        {
            // Rejects any label that starts or ends with '-', e.g. "a-.com" matches the first
            // regex but fails here on "a-".
            var ss = domainName.Split(new[] { '.' });
            if (ss.Length <= 1) return false;
            for (int i = 0; i < ss.Length; i++)
            {
                if (ss[i].StartsWith("-") || ss[i].EndsWith("-"))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 读取一次全部
        /// </summary>
        /// <param name="Keyw"></param>
        private static void ReadIndex(object Keyw)
        {
            // Keyw must be a string; anything else makes kw null and the ToString call below
            // throws.
            string kw = Keyw as string;
            string state = "";
            string optime = "";
            SetText(l_state, "正在读取:" + kw.ToString());
            if (Key.Equals(""))
            {
                // Names that fail the check are dropped without adding a row, and the queue moves
                // on.
                if (!IsDomainName(kw))
                {
                    ProKeyList.Remove(kw);
                    Thread.Sleep(10);
                    readOne();
                    return;
                }
                string html = GetHtml("http://www.who.is/whois/" + kw + "/", "utf-8");
                // An empty page also comes back when no response arrived. The name is then
                // dropped like an unreadable one, so the queue moves on.
                if (html.Equals(""))
                {
                    ProKeyList.Remove(kw);
                    Thread.Sleep(10);
                    readOne();
                    return;
                }
                // Only the page body is kept, with tags stripped by GetRegValue, before the text
                // markers are searched.
                string whoisData = GetRegValue("<body>([\\s\\S]*?)</body>", html);
                // Three markers are recognised: "available" sets unregistered, an input error
                // drops the name like an invalid one, and an expiration line sets registered. Any
                // other page leaves state empty.
                if (whoisData.Contains("appears to be available")) //没有注册！
                {
                    state = "未注册";
                }
                else if (whoisData.Contains("Please double check your input"))
                {
                    ProKeyList.Remove(kw);
                    Thread.Sleep(10);
                    readOne();
                    return;
                }
                else if (whoisData.Contains("Expiration Date: ")) //已经被注册.
                {
                    state = "已注册";
                    // GetRegValue returns the whole match, so the prefix is removed on the next
                    // line and only the text after it remains.
                    optime = GetRegValue("Expiration Date: ([\\s\\S]*?)\n", whoisData);
                    optime = optime.Replace("Expiration Date: ", "");
                }
            }
            string SPR = "";
            string PR = "";
            string BAIDU = "";
            string GOOGLE = "";
            // Search counts are requested only when whois gave a known state; otherwise BAIDU and
            // GOOGLE stay empty instead of "0".
            if (!state.Equals(""))
            {
                BAIDU = GetHtml("http://www.baidu.com/s?wd=site:" + kw, "gb2312");
                // A page holding "找到相关结果数12个" yields the whole match, and the two Replace calls
                // reduce it to "12".
                BAIDU = GetRegValue("找到相关结果数(.+?)个", BAIDU);
                BAIDU = BAIDU.Replace("找到相关结果数", "");
                BAIDU = BAIDU.Replace("个", "");
                GOOGLE = GetHtml("http://www.google.com.hk/search?hl=zh-CN&newwindow=1&q=site%3A" + kw + "&aq=f&oq=", "utf-8");
                GOOGLE = GetRegValue("找到约 (.+?) 条结果", GOOGLE);
                GOOGLE = GOOGLE.Replace("找到约 ", "");
                GOOGLE = GOOGLE.Replace(" 条结果", "");
                // No match means no count was found, and it is shown as "0".
                if (BAIDU.Equals(""))
                    BAIDU = "0";
                if (GOOGLE.Equals(""))
                    GOOGLE = "0";
            }
            // Row layout: name, state, expiry, Baidu count, Google count, then SPR and PR, which
            // stay empty here, and a blank cell. ClearZore and CheckItem read the state from index
            // 1.
            string[] list = new string[] { kw, state, optime, BAIDU, GOOGLE, SPR, PR, "" };
            SetText(list);
            // The name leaves the queue only after its row is added, so readOne then picks the
            // next name at index 0.
            ProKeyList.Remove(kw);
            Thread.Sleep(10);
            readOne();
        }
        private delegate void SetTextDelegate(TextBox tb, string txt);
        /// <summary>
        /// 设置文本内容
        /// </summary>
        /// <param name="tb">文本控件</param>
        /// <param name="txt">文本内容</param>
        public static void SetText(TextBox tb, string txt)
        {
            // From a worker thread the call re-enters itself through Invoke on the control's UI
            // thread, where the else branch runs.
            if (tb.InvokeRequired)
            {
                SetTextDelegate mii = new SetTextDelegate(SetText);
                tb.Invoke(mii, new object[] { tb, txt });
            }
            else
            {
                // Replaces the text, not appends, and always ends it with a line break.
                tb.Text = txt + "\r\n";
            }
        }
        private delegate void SetLabDelegate(Label tb, string txt);
        /// <summary>
        /// 设置文本内容
        /// </summary>
        /// <param name="tb">文本控件</param>
        /// <param name="txt">文本内容</param>
        public static void SetText(Label tb, string txt)
        {
            // Same marshalling as the TextBox overload, for the status and counter labels.
            if (tb.InvokeRequired)
            {
                SetLabDelegate mii = new SetLabDelegate(SetText);
                tb.Invoke(mii, new object[] { tb, txt });
            }
            else
            {
                tb.Text = txt + "\r\n";
            }
        }
        private delegate void SetTextGridCallBack(string[] str);

        //线程间操作无效: 从不是创建控件“listView1”的线程访问它
        //这样就可以实现在非创建控件的线程上使用控件了
        public static void SetText(string[] str)
        {
            try
            {
                // Worker threads reach this through ReadIndex, so the row is added on the list's
                // UI thread via Invoke.
                if (listView1.InvokeRequired)
                {
                    SetTextGridCallBack stcb = new SetTextGridCallBack(SetText);
                    listView1.Invoke(stcb, new object[] { str });
                }
                else
                {
                    listView1.Items.Add(new ListViewItem(str));
                    pro_num.Text = listView1.Items.Count.ToString() + "/" + KeyList.Count;
                    // Percentage of rows against KeyList, e.g. 3 rows of 12 gives 3*100/12 = 25;
                    // an empty KeyList throws here after the row is already added.
                    p_bar.Value = listView1.Items.Count * 100 / KeyList.Count;
                    listView1.Columns[0].Text = "域名(共:" + listView1.Items.Count.ToString() + "条)";
                }
            }
            catch (Exception ex)
            {
                // Any exception in this update, including one from the UI thread, is shown in a
                // message box and not rethrown.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 返回指定长度的左子串
        /// </summary>
        /// <param name="sSource">源字符串</param>
        /// <param name="iLength">长度</param>
        /// <returns>子串</returns>
        public static string Left(string sSource, int iLength)
        {   //截取指定长度的字符串
            // Lengths past the end are clamped, e.g. Left("abcdef", 3) is "abc" and Left("abcdef",
            // 10) is "abcdef"; a negative length throws.
            return sSource.Substring(0, (iLength > sSource.Length ? sSource.Length : iLength));
        }
        /// <summary>
        /// 返回指定长度右子串
        /// </summary>
        /// <param name="sSource">源字符串</param>
        /// <param name="iLength">长度</param>
        /// <returns>子串</returns>
        public static string Right(string sSource, int iLength)
        {   //从右边开始截取指定长度的字符串
            // E.g. Right("abcdef", 2) is "ef"; a length longer than the string returns all of it.
            return sSource.Substring(iLength > sSource.Length ? 0 : sSource.Length - iLength);
        }
        /// <summary>
        /// 返回中间子串
        /// </summary>
        /// <param name="sSource">源字符串</param>
        /// <param name="iStart">起始位置</param>
        /// <param name="iLength">截取长度</param>
        /// <returns></returns>
        public static string Mid(string sSource, int iStart, int iLength)
        {
            //从指定位置，截取指定长度的字符串
            int iPos = (iStart > sSource.Length ? sSource.Length : iStart);
            // Start and length are both clamped, e.g. Mid("abcdef", 4, 5) is "ef" and
            // Mid("abcdef", 10, 2) is "".
            return sSource.Substring(iPos, (iPos + iLength > sSource.Length ? sSource.Length - iPos : iLength));
        }
        /// <summary>
        /// 解密t值
        /// </summary>
        /// <param name="t"></param>
        /// <param name="k"></param>
        /// <returns></returns>
        protected static string dec(string t, string k)
        {
            // a collects the decimal ASCII codes of k's characters.
            string a = "";
            for (int j = 0; j < k.Length; j++)
            {
                // E.g. k = "AB" gives "6566".
                a += Convert.ToString(Encoding.ASCII.GetBytes(k.Substring(j, 1))[0]);
            }

            // t must be at least 13 characters long and end in 13 characters that parse as an
            // Int64, or the steps below throw.
            string f = Right(t, 13);
            string c = "00000101111101011101110100010111";
            // The decimal tail is written in binary, and only its lowest 32 digits are kept.
            string g = Convert.ToString(Convert.ToInt64(f), 2);
            g = Right(g, 32);
            c = ToShijin(Encode(g, c)).ToString();
            // What remains of t is read as two hex digits per output character.
            t = Left(t, t.Length - 13);
            a += f;
            string tc = "";
            // E.g. pair "41" is 65 (1000001); key digit '6' is 110, padded to 0000110; the XOR
            // gives 1000111, which is 71, so 'G'.
            for (int j = 0; j < t.Length; j += 2)
            {
                string s = Mid(t, j, 2);
                int K = Convert.ToInt32(s, 16);
                int i = (j / 2) % a.Length;
                string d = Mid(a, i, 1);
                s = EncodeE(Convert.ToString(K, 2), Convert.ToString(Convert.ToInt32(d), 2));
                int ids = ToShijin(s);
                tc += (char)ids;
            }
            return tc;
        }
        /// <summary>
        /// 正则获取值
        /// </summary>
        /// <param name="RegexString"></param>
        /// <param name="RemoteStr"></param>
        /// <returns></returns>
        public static string GetRegValue(string RegexString, string RemoteStr)
        {
            // Every match is joined with "|", and the whole match is used rather than its group,
            // which is why callers strip the surrounding literal text afterwards.
            string MatchValue = "";
            string separator = "";
            foreach (Match ma in Regex.Matches(RemoteStr, RegexString))
            {
                MatchValue += (separator + ma.Value);
                separator = "|";
            }
            // Anything shaped like an HTML tag is removed from the joined result.
            MatchValue = Regex.Replace(MatchValue, "<(.[^>]*)>", "");
            return MatchValue;
        }

        /// <summary>
        /// JS UnEscape实现
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string UnEscape(string str)
        {
            // Null gives an empty string; otherwise each %XX escape becomes one character and all
            // other characters are copied.
            if (str == null) return string.Empty;
            StringBuilder sbuilder = new StringBuilder();
            int len = str.Length;
            int i = 0;
            while (i != len)
            {
                // E.g. "a%20b" gives "a b"; HexUnescape also moves i past the three characters it
                // reads.
                if (System.Uri.IsHexEncoding(str, i))
                    sbuilder.Append(System.Uri.HexUnescape(str, ref i));
                else
                    sbuilder.Append(str[i++]);
            }
            return sbuilder.ToString();
        }
        /// <summary>
        /// 简单异或加密
        /// </summary>
        /// <param name="value"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string Encode(string value, string code)
        {
            // The result is built from the decimal value of each character XOR, so for two strings
            // of '0'/'1' digits it is again a string of binary digits.
            string result = "";
            char[] chs = value.ToCharArray();
            char[] codes = code.ToCharArray();
            int codeFlag = 0;//密钥码的位置指标
            for (int i = 0; i < chs.Length; i++)
            {
                // E.g. Encode("0110", "0101") gives "0011"; a shorter code repeats from its start,
                // and an empty code throws.
                int m = chs[i] ^ codes[codeFlag];
                result += m.ToString();
                //对密钥码进行递增指向，如果超出这个长度则重头开始
                codeFlag += 1;
                if (codeFlag == codes.Length)
                    codeFlag = 0;
            }
            return result;
        }
        /// <summary>
        /// 替换异或加密
        /// </summary>
        /// <param name="value"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string EncodeE(string value, string code)
        {
            string result = "";
            string sh = "";
            string sc = "";
            // The shorter input is padded with leading zeros so both align on the right, e.g.
            // EncodeE("101", "11") XORs with "011" to give "110".
            if (code.Length > value.Length)
            {
                for (int i = 0; i < (code.Length - value.Length); i++)
                    sh = "0" + sh;
            }
            if (code.Length < value.Length)
            {
                for (int i = 0; i < (value.Length - code.Length); i++)
                    sc = "0" + sc;
            }
            value = sh + value;
            code = sc + code;

            char[] chs = value.ToCharArray();
            char[] codes = code.ToCharArray();
            int codeFlag = 0;//密钥码的位置指标
            for (int i = 0; i < chs.Length; i++)
            {
                int m = chs[i] ^ codes[codeFlag];
                result += m.ToString();
                //对密钥码进行递增指向，如果超出这个长度则重头开始
                codeFlag += 1;
                if (codeFlag == codes.Length)
                    codeFlag = 0;
            }
            return result;
        }
        /// <summary>
        /// 触底转2进制
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToErJin(long value)
        {
            // A value of 0 gives "0", because the loop body runs once before temval is tested.
            string bits = "";
            long temval = 1;
            // Each remainder is put in front of the digits found so far. For example, 6 gives
            // "110".
            while (temval != 0)
            {
                temval = value / 2;
                long valt = (value % 2); //余数
                value = temval;
                bits = valt + bits;
            }
            return bits;
        }
        /// <summary> 
        /// 二进制转十进制
        /// </summary> 
        /// <param name="value">2进制数</param> 
        /// <returns>十进制数</returns> 
        public static long ToShijin2(long value)
        {
            // Each decimal digit of value is treated as one bit, e.g. 1011 gives 11; digits above
            // 1 are still weighted, so 12 gives 1*2 + 2 = 4.
            long result = 0;                //转换后的十进制格式
            long temp = value;              //保存源数值, 因为value为值传递     
            long i = 0;
            while (temp != 0)
            {
                long t = temp % 10;
                temp = temp / 10;
                result = result + t * (long)(Math.Pow(2, i));   //求和
                i++;
            }
            return result;
        }
        /// <summary>
        /// 二进制转10进制
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int ToShijin(string value)
        {
            int arrLength = value.Length;
            int result = 0;
            for (int i = 0; i < arrLength; i++)
            {
                // E.g. "110" gives 4 + 2 + 0 = 6; a character that is not a digit makes int.Parse
                // throw.
                result += int.Parse(value[i].ToString()) * (int)Math.Pow(2, arrLength - 1 - i);
            }
            return result;
        }
        #region   ListView列表数据导出   <ListView>
        /******************************************* ******
        * 函数名称:ListView2Text
        * 功能描述: 将一个ListView的内容写到一个文件里面
        * 参数说明: @listview :被操作的Listview控件
        *           @isSelected:输入true则只输出选中行
        *           @filename  :输出的文件文件名
        *           @encoding  :输出的文件编码
        *******************************************/
        public static void ListView2Text(ListView listview, bool isSelected, string filename, Encoding encoding)
        {
            // A header line with the column texts is always written, followed by one line per
            // exported row.
            bool IsUseCSV = false;
            // A ".csv" name sets the flag, which appends a comma after every cell. Any other name
            // writes plain cells, and cells are always separated by tabs.
            if(filename.EndsWith(".csv"))
                IsUseCSV = true;
            // An existing file with this name is overwritten.
            StreamWriter file = new StreamWriter(filename, false, encoding);
            try
            {
                bool first = true;
                foreach (ColumnHeader ch in listview.Columns)
                {
                    if (!first)
                        file.Write('\t');
                    if (!IsUseCSV)
                    {
                        file.Write(ch.Text.Trim());
                    }
                    else
                    {
                        file.Write(ch.Text.Trim() + ",");
                    }
                    first = false;
                }
                file.WriteLine();
                foreach (ListViewItem item in listview.Items)
                {
                    first = true;
                    // "Selected" means checked rows, as set by CheckItem, not highlighted ones.
                    if (isSelected && !item.Checked)
                        continue;
                    foreach (ListViewItem.ListViewSubItem subitem in item.SubItems)
                    {
                        if (!first)
                            file.Write('\t');
                        if (!IsUseCSV)
                        {
                            file.Write(subitem.Text.Trim());
                        }
                        else
                        {
                            file.Write(subitem.Text.Trim() + ",");
                        }
                        first = false;
                    }
                    file.WriteLine();
                }
            }
            finally
            {
                // Disposing flushes the written text and closes the file, even when a write
                // throws.
                if (file != null)
                    file.Dispose();
            }
        }
        //清理无价值域名
        public static void ClearZore(ListView listview)
        {
            // Rows whose state column reads "已注册" are removed. The walk runs over a copy of
            // Items, so removing a row skips none of the rows after it.
            foreach (ListViewItem item in new System.Collections.ArrayList(listview.Items))
            {
                //这里这种判断不一定人人适用哪位考研若还想用这个方法得自己去判断一下是否合适
                if (item.SubItems[1].Text.Equals("已注册"))
                    item.Remove();
            }
        }
        //选中未注册的域名
        public static void CheckItem(ListView listview)
        {
            // Rows whose state reads "未注册" are checked, and other rows keep their check state, so
            // ListView2Text with isSelected true then exports just the checked rows.
            foreach (ListViewItem item in listview.Items)
            {
                //这里这种判断不一定人人适用哪位考研若还想用这个方法得自己去判断一下是否合适
                if (item.SubItems[1].Text.Equals("未注册"))
                    item.Checked = true;
            }
        }
        #endregion
    }
}
