/*
 * Registers a license for this server. Two AjaxPro methods read the processor ID and a network
 * adapter's MAC address through WMI. The save handler joins them into one hardware string and
 * fetches a time string over HTTP. It sends these, with the formatted name, to the license
 * service's RA call. When the returned text is longer than 45 characters, the name and license are
 * written into the App_Data license XML file. In both outcomes the script written back resets the
 * parent dialog's button to reopen Reg.aspx and alerts a message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Management;
using System.Net;

public partial class Setting_Reg : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(Setting_Reg));
    }
   
    [AjaxPro.AjaxMethod]
    public string GetHDid()
    {
        //获取CPU序列号代码 
        string cpuInfo = "";//cpu序列号 
        using (ManagementClass cimobject = new ManagementClass("Win32_Processor"))
        {
            ManagementObjectCollection moc = cimobject.GetInstances();
            // When several processors are listed, the last one's ProcessorId wins; with none, the
            // empty string is returned.
            foreach (ManagementObject mo in moc)
            {
                cpuInfo = (string)mo.Properties["ProcessorId"].Value;
                mo.Dispose();
            }

        }
        return cpuInfo.ToString();
    }

    [AjaxPro.AjaxMethod]
    public string GetMoAddress()
    {
        string MoAddress = "";
        using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
        {
            ManagementObjectCollection moc2 = mc.GetInstances();
            foreach (ManagementObject mo in moc2)
            {
                // Only adapters with IP enabled count, and the last such adapter overrides earlier
                // ones.
                if ((bool)mo["IPEnabled"] == true)
                    MoAddress = mo["MacAddress"].ToString();
                mo.Dispose();
            }
        }
        return MoAddress.ToString();
    }
    #region 获取服务器注册时间
    private string Web_Page_Content()   
    {
        using (WebClient webClient = new WebClient())
        {
            // Uses the LicS.getTime app setting when present, else a built-in service address; a
            // failed download throws out of the save handler.
            return webClient.DownloadString(System.Configuration.ConfigurationManager.AppSettings["LicS.getTime"] ?? "https://license.example/homepagemanageservice/service.asmx/getTime");
        }
    }
    #endregion
    protected void btnSave_Click(object sender, ImageClickEventArgs e)
    {
            //加密 
            string strName = BaseBN.Format(tbName.Text.Trim());
            LicS.LicService Lic = new LicS.LicService();
            // The hardware string is the processor ID followed directly by the MAC address, with
            // no separator.
            string strHD = GetHDid() + GetMoAddress();
            string lic = Lic.RA(BaseBN.Encrypt("#Password#", "YOUR_ENCRYPTION_KEY"), "YOUR_ENCRYPTED_FLAG", strName,strHD,Web_Page_Content());
            // Text longer than 45 characters is taken as a generated license; anything shorter is
            // treated as a message from the service and alerted as-is.
            if (lic.Length>45)
            {
                //写号码进App_Data 
                string fullName = Server.MapPath("/App_Data/_Lize.ci");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fullName);
                XmlNodeList listNodes1 = xmlDoc.DocumentElement.ChildNodes;
                foreach (XmlElement node in listNodes1)
                {
                    if (node.Name == "Name")
                    {
                        node.InnerText = strName;
                    }
                    else if (node.Name == "User")
                    {
                        node.InnerText = lic;
                    }
                }
                xmlDoc.Save(fullName);
                lic = "License生成成功！";
                Response.Write("<script>parent.$.dialog.get(\"dialogSetting_Lic\").button({name: '确定',callback: function () {OpenPage('Reg.aspx');}});parent.$.dialog.ac=false;alert('" + lic + "')</script>");
            }
            else
            {
                Response.Write("<script>parent.$.dialog.get(\"dialogSetting_Lic\").button({name: '确定',callback: function () {OpenPage('Reg.aspx');}});parent.$.dialog.ac=false;alert('" + lic + "');</script>");
            }
    }
}
