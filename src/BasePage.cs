/*
 * Runs on every page init: unless the host is localhost, it validates the license stored in
 * ~/license.xml, then loads the current user's role permissions for the CheckPurview methods.
 * ChkLic reads the cdkey, htmid and ageTime elements and passes them to ReturnTF. ReturnTF
 * decrypts the key and machine code, checks trial expiry, and matches them against this machine's
 * disk model and network MAC. When a check fails, InvalidateLicense rewrites the cdkey element and
 * the request is redirected to the registration page. An encrypted day stamp in ageTime decides
 * whether the online LicService check runs again.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Management;
using System.Security.Cryptography;
using LicS;

/// <summary>
///面页基类，用于判断授权等
/// </summary>
public class BasePage : System.Web.UI.Page
{
    /// <summary>
    /// Comma-separated permission codes of the current user's role; stays empty when no role row is
    /// found, so every check with a non-empty code fails.
    /// </summary>
    private string myPurview="";//当前用户角色权限(逗号分开)


    public string MyPurview
    {
        get { return this.myPurview; }
        set { this.myPurview = value; }
    }

    /// <summary>
    /// The license check runs before permissions are loaded because a failing check ends the
    /// response with a redirect.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        //本机访问不检查授权
        if (!Request.Url.DnsSafeHost.Equals("localhost"))
        {
            ChkLic();//检查授权文件
        }
        SetMyPurview();
    }
    //检查授权文件是否存在
    protected void ChkLic()
    {
        // Elements absent from the file leave these empty, and an empty cdkey or htmid makes
        // ReturnTF return false.
        string cdKey = "", htmid = "", cdageTime = "";
        string filename = Server.MapPath("~/license.xml");

        XmlDocument xd = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the file are not fetched.
        xd.XmlResolver = null;
        xd.Load(filename);
        //得到xml节点目录

        XmlNodeList xnl = xd.DocumentElement.ChildNodes;

        // Only direct children of the root are read; if a name repeats, the last element's text
        // wins.
        foreach (XmlElement xn in xnl)
        {

            if (xn.Name == "cdkey")
            {
                cdKey = xn.InnerText;
            }
            else if (xn.Name == "htmid")
            {
                htmid = xn.InnerText;
            }
            else if (xn.Name == "ageTime")
            {
                cdageTime = xn.InnerText;
            }
        }

        if (!ReturnTF(cdKey, htmid, cdageTime))
        {
            var url = "/Setting/Reg.aspx";
            Response.Redirect(url, true);
        }
    }

    /// <summary>
    /// 检查软件授权是否正确
    /// </summary> 
    /// <param  name="cdkey">产品授权码</param > 
    /// <param name="regcode">授权机器码</param> 
    /// <param name="mt">上次验证时间</param>
    /// <returns></returns> 
    protected bool ReturnTF(string cdkey, string regcode, string mt)
    {
        // Empty input fails without touching the file; any later exception, such as a decrypted
        // string too short for a Substring or an unparsable date, also yields false through the
        // outer catch.
        if (cdkey=="" || regcode=="") return false;
        try
        {
            string cdkeycontent = BaseBN.Decrypt(cdkey, "sadqsffdGTVVGvg");
            string machinecode = BaseBN.Decrypt(regcode, "solmebexLottery");

            // The decrypted key must start with "s" and the machine code with "m"; key character 1
            // "t" marks a trial whose characters 2-3 hold a day count, with "00" treated as
            // invalid.
            if (cdkeycontent.Substring(0,1)!="s" || machinecode.Substring(0,1)!="m") return false;
            if (cdkeycontent.Substring(1, 1) == "t")//如果为试用
            {
                if (cdkeycontent.Substring(2, 2) == "00")//试用到永久
                {
                    InvalidateLicense(machinecode);
                    return false;
                }
                else
                {
                    //检查有效期
                    string yxq = cdkeycontent.Substring(4, 4) + "-" + cdkeycontent.Substring(8, 2) + "-" +
                                 cdkeycontent.Substring(10, 2) + " " + cdkeycontent.Substring(12, 2) + ":" +
                                 cdkeycontent.Substring(14, 2) + ":" + cdkeycontent.Substring(16, 2);
                    // Key characters 4-17 are read as year, month, day, hour, minute and second;
                    // the day count is then added, so "30" adds 30 days and "07" trims to "7"
                    // days.
                    DateTime tryDate = Convert.ToDateTime(yxq);
                    tryDate = tryDate.AddDays(Convert.ToDouble(cdkeycontent.Substring(2, 2).TrimStart('0')));
                    // Expired when the computed deadline is earlier than now.
                    if (tryDate.CompareTo(DateTime.Now) < 0)
                    {
                        InvalidateLicense(machinecode);
                        return false;
                    }//截至日期小于当前日期 超过期限 
                }
            }
            //离线验证
            if ((GetHDid() + GetMoAddress()) != machinecode.Substring(7,machinecode.Length-7))
            {
                //授权码中的机器信息无法与运行授权码的机器匹配
                InvalidateLicense(machinecode);
                return false;
            }
            // Key characters 12-17 must equal machine-code characters 1-6; the machine code from
            // index 7 onward was already required to equal the disk model followed by the MAC.
            if (cdkeycontent.Substring(12, 6) != machinecode.Substring(1, 6))
            {
                InvalidateLicense(machinecode);
                return false;
            }

            // Month and day are appended without zero padding, so month 3 and day 5 add "35" after
            // the year.
            string mtstring = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
            // The stamp is saved before the online call, so later requests on the same day take
            // the else branch even if the call below throws.
            if (mt!= BaseBN.Encrypt(mtstring, "timestamp"))//是不是和上次验证时间相同 
            {
                //记录时间 防止篡改时间
                SaveCheckTime(mtstring);

                //在线验证开始
                try
                {
                    LicService server = new LicService();
                    // Only an explicit false from CB invalidates the license; a service exception
                    // is swallowed and the method returns true.
                    if (!server.CB(BaseBN.Encrypt("sysLic", "cdSdkey"), "sysLic", cdkey, regcode))
                    {
                        //在线验证不通过
                        InvalidateLicense(machinecode);
                        return false;
                    }
                }
                catch (Exception webex)
                {
                    webex.ToString(); //不做处理
                }
                return true;
            }
            else
            {
                return true;
            }
        }
        catch (Exception x)
        {
           x.ToString();
            return false;
        }
    }

    //获取硬盘ID
    protected string GetHDid()
    {
        // Keeps the Model of the last disk WMI enumerates, or an empty string when there is none.
        string HDid = "";
        using (ManagementClass cimobject1 = new ManagementClass("Win32_DiskDrive"))
        {
            ManagementObjectCollection moc1 = cimobject1.GetInstances();
            foreach (ManagementObject mo1 in moc1)
            {
                HDid = (string)mo1.Properties["Model"].Value;
            }   
        }
        return HDid.ToString();
    }

    //获取机器网卡mac
    protected string GetMoAddress()
    {
        // Each IP-enabled adapter overwrites the value, so the last one enumerated supplies the
        // MAC.
        string movalue = "";
        using (ManagementClass cimobject = new ManagementClass("Win32_NetworkAdapterConfiguration"))
        {
            ManagementObjectCollection moc = cimobject.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if ((bool)mo["IPEnabled"])
                    movalue = mo["MacAddress"].ToString();
            }   
        }
        return movalue.ToString();
    }

    //设置权限
    protected void SetMyPurview()
    {
        long uid;
        // The user id is the decrypted value of the same cookie named by BaseTool.CK_User; a
        // missing or unparsable cookie leaves uid at 0, and only this number reaches the SQL text.
        long.TryParse(BaseBN.Decrypt(Context.Request.Cookies.Get("sapZh1b")?.Value), out uid);
        string strSql = "select * from Sys_Role where ";
        strSql = strSql + " id=(select  rid from Sys_Member where id=" +
                 uid + ")";

        DataTable dt = MyDll.Func.GetDataTable(strSql);
        if (dt.Rows.Count > 0)
        {
            MyPurview = (dt.Rows[0]["purview"]).ToString();
        }
    }

    //检查权限
    protected void CheckPurview(string pur)
    {
        // This is a substring test, so code "1" also passes when the list holds only "12".
        if (!MyPurview.Contains(pur))
        {
            Response.Redirect("/Refuse.aspx", true);//无权限
        }
    }

    //检查权限（Ajax方法不经过OnInit：先读取权限，无权限时抛出异常）
    protected void CheckAjaxPurview(string pur)
    {
        // Ajax calls skip OnInit, so permissions are loaded here and a failure throws instead of
        // redirecting.
        SetMyPurview();
        if (!MyPurview.Contains(pur))
        {
            throw new UnauthorizedAccessException("无权限");
        }
    }

    //检查权限（数字权限码）
    protected void CheckPurview(int pur)
    {
        CheckPurview(pur.ToString());
    }

    /// <summary>
    /// Overwrites the cdkey element with an encrypted value built from a fixed prefix plus the
    /// machine code minus its first character, then saves the file; other elements are kept.
    /// </summary>
    private void InvalidateLicense(string mac)
    {
        string filename = Server.MapPath("~/license.xml");
        XmlDocument xd = new XmlDocument();
        xd.XmlResolver = null;
        xd.Load(filename);
        XmlNodeList xnl = xd.DocumentElement.ChildNodes;

        foreach (XmlElement xn in xnl)
        {
            if (xn.Name == "cdkey")
            {
                string strcode = "XCis7ZoqjUtzOXVvYDadZH"+mac.Substring(1, mac.Length - 1);
                string mc = BaseBN.Encrypt(strcode, "cs001");
                xn.InnerText = mc;
            }
        }
        xd.Save(filename);
    }

    /// <summary>
    /// Stores the encrypted day stamp in ageTime, which ReturnTF compares with the current day on
    /// later requests.
    /// </summary>
    private void SaveCheckTime(string ss)
    {
        string filename = Server.MapPath("~/license.xml");
        XmlDocument xd = new XmlDocument();
        xd.XmlResolver = null;
        xd.Load(filename);
        XmlNodeList xnl = xd.DocumentElement.ChildNodes;

        foreach (XmlElement xn in xnl)
        {
            if (xn.Name == "ageTime")
            {
                string mc = BaseBN.Encrypt(ss, "timestamp");
                xn.InnerText = mc;
            }
        }
        xd.Save(filename);
    }
}
