/*
 * Manages named entries in DcCustom, grouped by Type under the ApTaoZhuang categories and ordered
 * by Rank. The first load checks the role, binds the categories to rblType, wires each item to the
 * client getDetail function, and binds the selected category's entries to Box. The AjaxPro methods
 * reload a list and add, rename, delete or reorder entries, and each method that changes data
 * calls CheckAjaxPurview first.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MyDll;
using System.Data;
using AjaxPro;

public partial class Setting_CustomSet : BasePage
{
    /// <summary>
    /// AjaxPro registration runs on every request, while the role check, the binding and the
    /// onclick wiring run only on the first GET.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Setting_CustomSet));
        if (!Page.IsPostBack)
        {
            CheckPurview("Purpose/ApTaoZhuang"); /*角色验证*/
            UnitList(); /*ListControl分类列表*/
            for (int k = 0; k < rblType.Items.Count; k++)
            {
                // An item whose value is 7 gets onclick getDetail(7), so the value is placed into
                // the script unquoted.
                rblType.Items[k].Attributes.Add("onclick", "getDetail(" + rblType.Items[k].Value + ")");
            }
            Edge(); /*获取listbox数据*/
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void UnitList()
    {
        // No ORDER BY is given, so the item positions that Edge uses as indexes follow whatever
        // order the database returns.
        string strsql = "select ID,Name from ApTaoZhuang";
        DataTable UnitListDT = Func.GetDataTable(strsql);
        rblType.DataSource = UnitListDT;
        rblType.DataBind();
    }
    /*取链接的Edge的值and+id*/
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Edge()
    {
        // The edge query value is a position in rblType, not a category ID: edge=2 selects the
        // third item and loads the entries whose Type is that item's value. Without it, the first
        // item is used.
        string i = rblType.Items[0].Value;
        rblType.Items[0].Selected = true;
        if (Request["edge"] != null)
        {
            int tid = Convert.ToInt32(Request["edge"]);
            rblType.Items[tid].Selected = true;
            i = rblType.Items[tid].Value;
        }
        Box.DataSource = GetDetail(Convert.ToInt32(i));
        Box.DataBind();
    }
    /*获取类型下一级栏目的最大排序数*/
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private int GetRank(string Edge)
    {
        // The unaliased max(Rank) is read as Column1. For a Type with no entries, max is NULL,
        // which reads as an empty string and keeps Rank at 1; ranks 1, 2 and 5 give 6.
        string sqltext = "select max(Rank) from DcCustom where Type=" + Edge + "";
        DataTable dt = Func.GetDataTable(sqltext);
        int Rank = 1;
        if (dt.Rows[0]["Column1"].ToString() != "")
        {
            Rank = Convert.ToInt32(dt.Rows[0]["Column1"].ToString()) + 1;
        }
        return Rank;
    }
    /*得到listbox数据*/
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [AjaxMethod()]
    public DataTable GetDetail(int id)
    {
        string sqltext = @"select ID,Name,Type from DcCustom where Type="+id.ToString()+" order by Rank";
        DataTable dt = Func.GetDataTable(sqltext);
        return dt;
    }
    #region Add
    /*添加链接*/
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [AjaxMethod()]
    public string Add(string type, string name)
    {
        CheckAjaxPurview("Purpose/ApTaoZhuang");
        int typeId;
        // A type that does not parse becomes 0, and the entry is still inserted under Type 0,
        // after the last Rank of that Type.
        int.TryParse(type, out typeId);
        string Inerstsql = "insert into DcCustom(Type,Name,Rank) values (" + typeId.ToString() + ",'" + BaseBN.Format(name) + "'," + GetRank(typeId.ToString()).ToString() + ")";
        if (Func.RunSql(Inerstsql) > 0)
        { /*得到刚加入的ID（另开的连接读不到本次的@@identity），返回ajax*/
            // The newest row with this Type and Name is taken as the one just inserted, and its ID
            // goes back to the browser; a failed insert returns Error instead.
            string getidsqltext = "select max(ID) as ID from DcCustom where Type=" + typeId.ToString() + " and Name='" + BaseBN.Format(name) + "'";
            DataTable dt = Func.GetDataTable(getidsqltext);
            return dt.Rows[0]["ID"].ToString();
        }
        else
        {
            return "Error";
        }
    }
    #endregion

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    #region Edit
    [AjaxMethod()]
    public string Edit(string id, string name)
    {
        CheckAjaxPurview("Purpose/ApTaoZhuang");
        int editId;
        int.TryParse(id, out editId);
        string editsqltext = "update DcCustom set Name='" + BaseBN.Format(name) + "' where ID=" + editId.ToString();
        return Func.RunSql(editsqltext).ToString();

    }
    #endregion

    /// <summary>
    /// Deleting leaves a gap in the Type's ranks, and ChangeRank still works because it looks for
    /// the nearest rank rather than rank plus one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    #region Del
    [AjaxMethod()]
    public string Del(string id)
    {
        CheckAjaxPurview("Purpose/ApTaoZhuang");
        int delId;
        int.TryParse(id, out delId);
        string delsqltext = "delete from DcCustom where ID=" + delId.ToString();
        return Func.RunSql(delsqltext).ToString();
    }
    #endregion

    /// <summary>
    /// Any type other than Down moves the entry up by finding the largest lower Rank in the same
    /// Type; Down finds the smallest higher Rank. The two ranks are then swapped. With ranks 1, 4
    /// and 6, moving 4 up gives it 1 and gives the other row 4. At either end nothing changes and
    /// TimeOut is returned.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    #region ChangeRank
    [AjaxMethod()]
    public string ChangeRank(string type, string id)
    {
        CheckAjaxPurview("Purpose/ApTaoZhuang");
        string message = "TimeOut";
        string Operator = "<";
        string Paixu = "desc";
        if (type == "Down") {
            Operator = ">";
            Paixu = "asc";
        }
        int rankId;
        int.TryParse(id, out rankId);
        string selectsqltext = "select ID,Name,Rank,Type from DcCustom where ID="+rankId.ToString();
        DataTable dt = Func.GetDataTable(selectsqltext);
        string rankA = dt.Rows[0]["Rank"].ToString();
        string seleSqltext = @"select top 1 Rank,Type,name,ID from DcCustom 
        where Type=" + dt.Rows[0]["Type"].ToString() + " and Rank" + Operator + rankA + " order by Rank " + Paixu;
        DataTable dataTable = Func.GetDataTable(seleSqltext);
        if (dataTable.Rows.Count > 0)
        {
            string rankB = dataTable.Rows[0]["Rank"].ToString();
            string updatesql = "update DcCustom set Rank='" + rankB + "' where ID=" + dt.Rows[0]["ID"].ToString();
            string updatesql2 = "update DcCustom set Rank='" + rankA + "' where ID=" + dataTable.Rows[0]["ID"].ToString()+ "";
            Func.RunSql(updatesql).ToString();
            Func.RunSql(updatesql2).ToString();
            message = "Ok"; /*ajax作判断,移动成功*/
        }
        return message;
    }
    #endregion
}
