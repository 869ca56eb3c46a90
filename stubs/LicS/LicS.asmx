<%@ WebService Language="C#" Class="LicS.LicService" %>
// Stand-in for the product's licence server (LicS.LicService, the web service src/LicS/Reference.cs calls,
// and its getTime address). It issues no licence: RA refuses every registration, CB fails every online
// check, getTime answers this machine's time.
using System;
using System.Web.Services;

namespace LicS
{
    [WebService(Namespace = "http://www.priravio.com/")]
    [WebServiceBinding(Name = "LicServiceSoap")]
    public class LicService : WebService
    {
        // 注册：一律拒绝（返回的说明不足 46 个字符，Reg.aspx 据此显示失败）
        [WebMethod]
        public string RA(string key, string type, string cdkey, string mccode, string ip)
        {
            return "授权失败：授权服务器拒绝注册";
        }

        // 在线验证：一律不通过
        [WebMethod]
        public bool CB(string key, string type, string cdkey, string regcode)
        {
            return false;
        }

        // 服务器时间
        [WebMethod]
        public string getTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
