/*
 * Shared page helpers for department trees in gk_sys_dept, user and department lookups in
 * gk_sys_user, the next reviewer of a workflow request, relative-day labels and script-attribute
 * encoding. Every query is built by string concatenation, with ids passed through SqlNumber or
 * SqlNumberList and table names through SqlName before reaching MyDll.Func.GetDataTable. The
 * recursive tree methods issue one query per node visited.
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
using System.Text.RegularExpressions;


/// <summary>
///工具类
/// </summary>
public class BaseTool
{
    /// <summary>
    /// Name of the cookie that holds the encrypted user id read by BasePage.
    /// </summary>
    public const string CK_User = "sapZh1b";
    public const string ID = "id";
    public const string TAG_UploadFile = "/upload/";
    public const string TAG_Main = "/Platform/FirstShow.aspx";
    public const string TAG_ImageRest = "/images/review.gif";

    /// <summary>
    /// 检测部门是否有下级，下级id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetDeptChild(string id)
    {
        // Depth-first list of the department and all descendants: a department 1 with children 2
        // and 3, where 2 has child 4, gives "1,2,4,3" when the sort order returns 2 before 3.
        string sreturn = id;
        string sql = "select id from gk_sys_dept where sid=" + SqlNumber(id) + " order by sort desc";
        DataTable dt = MyDll.Func.GetDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                sreturn = sreturn + "," + GetDeptChild(dt.Rows[i]["id"].ToString());
            }
        }
        return sreturn;
    }
    /// <summary>
    /// 部门[id]每个上级重复一次缩进indent
    /// </summary>
    /// <param name="indent"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetPStrLast(string indent, string id)
    {
        // GetPStr yields one "|" per ancestor, and each is replaced by indent; a department with
        // no parent returns an empty string.
        string str = GetPStr("gk_sys_dept", id);
        if (str.Length > 0)
        {
            string strLast = "";
            for (int i = 0; i < str.Length; i++)
            {
                strLast = strLast + indent;
            }
            str = strLast;
        }
        return str;
    }
    public string GetPStr(string tablename, string id)
    {
        string strP = "";
        string sql = "select id,topid from " + SqlName(tablename) + " where id=" + SqlNumber(id);
        DataTable dt = MyDll.Func.GetDataTable(sql);
        // Recursion stops at a row whose topid is "0" or at an id with no row; for a department
        // whose parent has a root grandparent, the result is "||".
        if (dt.Rows.Count > 0 && dt.Rows[0]["topid"].ToString() != "0")
        {
            strP += "|";
            strP += GetPStr(tablename, dt.Rows[0]["topid"].ToString());
        }
        return strP;
    }
    /// <summary>
    /// 获取某部门名
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetDeptName(string id)
    {
        string sreturn = "";
        string sql = "select dname from gk_sys_dept where id =" + SqlNumber(id);
        DataTable dt = MyDll.Func.GetDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            sreturn = dt.Rows[0]["dname"].ToString();
        }
        return sreturn;
    }
    /// <summary>
    /// 通过id获得部门id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetDeptIdByUid(string id)
    {
        string sreturn = "";
        string sql = "select dept from gk_sys_user where uid =" + SqlNumber(id);
        DataTable dt = MyDll.Func.GetDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            sreturn = dt.Rows[0]["dept"].ToString();
        }
        return sreturn;
    }
    /// <summary>
    /// 获取某用户名
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetUserName(string id)
    {
        string sreturn = "";
        string sql = "select uname from gk_sys_user where uid =" + SqlNumber(id);
        DataTable dt = MyDll.Func.GetDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            sreturn = dt.Rows[0]["uname"].ToString();
        }
        return sreturn;
    }
    /// <summary>
    /// 根据1,2,3获取部门用户名
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetUserNameArr(string id)
    {
        string sreturn = "";
        // An empty string or "0" means no users and skips the query.
        if (id != "" && id != "0")
        {
            string sql = "select uname from gk_sys_user where uid in (" + SqlNumberList(id) + ")";
            DataTable dt = MyDll.Func.GetDataTable(sql);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sreturn += dt.Rows[i]["uname"].ToString() + ",";
            }
            if (sreturn != "")
            {
                // Drops the trailing comma, so names "a" and "b" give "a,b".
                sreturn = sreturn.Substring(0, sreturn.Length - 1);
            }
        }
        return sreturn;
    }
    /// <summary>
    /// 返回lastId的值
    /// </summary>
    /// <param name="tablename"></param>
    /// <returns></returns>
    public string GetLastId(string tablename)
    {
        // "-1" is returned for an empty table; otherwise the highest id, read with SQL Server's
        // top syntax.
        string strLastId = "-1";
        string strSql = "select top 1 [id] from " + SqlName(tablename) + " order by id desc";
        DataTable dt = MyDll.Func.GetDataTable(strSql);
        if (dt.Rows.Count > 0)
        {
            strLastId = dt.Rows[0]["id"].ToString();
        }
        return strLastId;
    }


    /// <summary>
    /// 时间转换
    /// </summary>
    /// <param name="datestr"></param>
    /// <returns></returns>
    public string GetDateDescribe(string datestr)
    {
        TimeSpan ts;
        // Both sides are truncated to midnight, so only the whole-day difference counts; offsets
        // from -2 to 2 get a label and anything else returns empty, while an unparsable datestr
        // throws.
        DateTime dt = DateTime.Parse(datestr).Date;
        ts = new TimeSpan(dt.Ticks);
        dt = DateTime.Now;
        dt = dt.Date;
        TimeSpan ts2 = new TimeSpan(dt.Ticks);
        TimeSpan tsch = ts.Subtract(ts2);
        switch (tsch.Days)
        {
            case -2:
                return "前天";
            case -1:
                return "昨天";
            case 0:
                return "今天";
            case 1:
                return "明天";
            case 2:
                return "后天";
            default:
                return "";
        }
    }


    /// <summary>
    /// 部门[depid]以及下级部门是否有用户[userid]
    /// </summary>
    /// <param name="depid"></param>
    /// <param name="userid"></param>
    /// <returns></returns>
    public bool DepHasUser(string depid, string userid)
    {
        bool sreturn = false;
        // Commas wrap both sides so department "1" does not match inside "12"; an unknown user
        // gives ",," and finds no match.
        string uarr = "," + GetDeptChild(depid) + ",";
        //用户所在部门
        string depid2 = "," + GetDeptIdByUid(userid) + ",";
        if (uarr.IndexOf(depid2) > -1) sreturn = true;
        return sreturn;
    }

    /// <summary>
    /// 获取wfid的下一个审批人
    /// </summary>
    /// <param name="wfid"></param>
    /// <returns></returns>
    public string GetReviewUserName(string wfid)
    {
        string sreturn = "";
        string sql = "select review_user from gk_wf_req where req_id=" + SqlNumber(wfid);
        DataTable dt = MyDll.Func.GetDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            sreturn = GetUserName(dt.Rows[0]["review_user"].ToString());
        }
        return sreturn;
    }

    //文本作为脚本的 '...' 参数写入页面属性（onclick、href="Javascript:..."）
    public static string JsAttr(string value)
    {
        // JavaScript-escapes the text, turns "%" into \x25 so a javascript: href cannot
        // percent-decode it back into script, then HTML-encodes the result for the attribute.
        return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value).Replace("%", "\\x25"));
    }

    //只允许数字进入SQL
    private static string SqlNumber(string value)
    {
        long number;
        // Anything that does not parse as a long becomes "0".
        return long.TryParse(value, out number) ? number.ToString() : "0";
    }

    //逗号分开的数字列表
    private static string SqlNumberList(string value)
    {
        if (value == null) return "0";
        string[] parts = value.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            // Each item is trimmed and normalized, so "1, x,3" becomes "1,0,3"; null gives "0".
            parts[i] = SqlNumber(parts[i].Trim());
        }
        return string.Join(",", parts);
    }

    //表名只允许字母、数字、下划线和点
    private static string SqlName(string value)
    {
        // Strips every character except word characters and dots; null gives an empty name.
        return Regex.Replace(value ?? "", @"[^\w\.]", "");
    }
}
