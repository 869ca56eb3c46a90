public partial class News_NewsView
{
    protected const string LocalID = "新闻 - 查看";
}
