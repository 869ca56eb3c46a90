// Part of the SQL Server stand-in: rewrites the T-SQL this program sends into MariaDB's dialect.
// Only what the program sends: TOP n -> LIMIT n (inside IN (...) wrapped in a derived table),
// [name] -> `name`, dbo. dropped, isnull -> ifnull, select item alias=(expr) -> (expr) AS alias,
// a bare * that is not the first select item moves first, DELETE t WHERE -> DELETE FROM t WHERE,
// reserved aliases quoted, and unnamed result columns of a statement named Column1, Column2, ...
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
    public static class TSql
    {
        enum Kind { Space, Word, Quoted, Str, Num, Punct, Group }

        class Node
        {
            public Kind Kind;
            public string Text;           // for a Group: "(" ... ")" is implied
            public List<Node> Items;      // for a Group
            public Node(Kind kind, string text) { Kind = kind; Text = text; }
            public bool Is(string word) { return Kind == Kind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
            public override string ToString() { return Kind == Kind.Group ? "(" + Join(Items) + ")" : Text; }
        }

        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "rows", "range", "key", "keys", "index", "order", "group", "desc", "interval", "left", "right", "div", "mod", "match", "read", "row", "over" };

        static readonly HashSet<string> NotAlias = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "end", "null", "from", "as", "and", "or", "not", "is", "else", "then", "when", "case", "distinct", "desc", "asc" };

        public static string Rewrite(string sql)
        {
            int pos = 0;
            List<Node> nodes = Parse(sql, ref pos);
            var statements = new List<List<Node>> { new List<Node>() };
            foreach (Node n in nodes)
            {
                if (n.Kind == Kind.Punct && n.Text == ";") { statements.Add(new List<Node>()); continue; }
                statements[statements.Count - 1].Add(n);
            }
            var sb = new List<string>();
            foreach (List<Node> st in statements)
            {
                Query(st, true);
                sb.Add(Join(st));
            }
            return string.Join(";", sb);
        }

        static string Join(List<Node> items)
        {
            var sb = new StringBuilder();
            foreach (Node n in items) sb.Append(n.ToString());
            return sb.ToString();
        }

        #region tokens
        static List<Node> Parse(string s, ref int i)
        {
            var list = new List<Node>();
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                // A ) with no open ( ends parsing at the top level, so any text after it is
                // dropped; SQL Server would reject such a statement instead.
                if (c == ')') { i++; return list; }
                if (c == '(')
                {
                    i++;
                    list.Add(new Node(Kind.Group, null) { Items = Parse(s, ref i) });
                    continue;
                }
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Node(Kind.Space, s.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    list.Add(new Node(Kind.Space, " "));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '\'' && i + 1 < s.Length && s[i + 1] == '\'') i += 2;
                        else if (s[i] == '\'') { i++; break; }
                        else i++;
                    }
                    // a backslash is plain text in T-SQL strings
                    list.Add(new Node(Kind.Str, s.Substring(start, i - start).Replace("\\", "\\\\")));
                }
                else if (c == '[')
                {
                    // The name ends at the first ], so a ]] inside brackets is not read as an
                    // escaped ] the way T-SQL reads it.
                    int end = s.IndexOf(']', i);
                    if (end < 0) end = s.Length - 1;
                    list.Add(new Node(Kind.Quoted, "`" + s.Substring(i + 1, end - i - 1) + "`"));
                    i = end + 1;
                }
                else if (char.IsDigit(c))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    list.Add(new Node(Kind.Num, s.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    list.Add(new Node(Kind.Word, s.Substring(start, i - start)));
                }
                else
                {
                    i++;
                    if (i < s.Length && "<>!".IndexOf(c) >= 0 && "=>".IndexOf(s[i]) >= 0) i++;
                    list.Add(new Node(Kind.Punct, s.Substring(start, i - start)));
                }
            }
            return list;
        }

        static int Next(List<Node> l, int i)
        {
            for (i++; i < l.Count; i++) if (l[i].Kind != Kind.Space) return i;
            return -1;
        }

        static int First(List<Node> l) { return Next(l, -1); }
        #endregion

        // rewrites one query level (a statement or the inside of a parenthesis) in place;
        // returns true when it got a LIMIT
        static bool Query(List<Node> l, bool statement)
        {
            for (int i = 0; i < l.Count; i++)
            {
                Node n = l[i];
                if (n.Kind == Kind.Group)
                {
                    bool limited = Query(n.Items, false);
                    int p = i - 1;
                    while (p >= 0 && l[p].Kind == Kind.Space) p--;
                    if (limited && p >= 0 && l[p].Is("in"))
                    {
                        // MariaDB refuses LIMIT in an IN subquery: wrap it in a derived table
                        var inner = new Node(Kind.Group, null) { Items = n.Items };
                        n.Items = new List<Node> { new Node(Kind.Word, "select * from "), inner, new Node(Kind.Word, " as t_in" + i) };
                    }
                }
                else if ((n.Is("dbo") || n.Text == "`dbo`") && i + 1 < l.Count && l[i + 1].Text == ".")
                {
                    l.RemoveRange(i, 2);
                    i--;
                }
                else if (n.Is("isnull") && i + 1 < l.Count && l[i + 1].Kind == Kind.Group)
                {
                    // Renamed only when the ( follows with no space between, since a space would
                    // be a Space node; SQL Server also accepts ISNULL (a, b).
                    n.Text = "ifnull";
                }
                else if (n.Is("as"))
                {
                    int a = Next(l, i);
                    if (a > 0 && l[a].Kind == Kind.Word && Reserved.Contains(l[a].Text)) l[a].Text = "`" + l[a].Text + "`";
                }
            }

            int f = First(l);
            if (f < 0) return false;
            if (l[f].Is("delete"))
            {
                int t = Next(l, f);
                if (t > 0 && !l[t].Is("from")) l.Insert(t, new Node(Kind.Word, "from "));
                return false;
            }
            if (!l[f].Is("select")) return false;

            // TOP n
            string limit = null;
            int k = Next(l, f);
            if (k > 0 && (l[k].Is("distinct") || l[k].Is("all"))) k = Next(l, k);
            // For example, select top 5 * from t order by a becomes select * from t order by a
            // limit 5, and TOP (@n) gives limit @n. PERCENT and WITH TIES get no special
            // treatment.
            if (k > 0 && l[k].Is("top"))
            {
                int num = Next(l, k);
                limit = l[num].ToString().Trim('(', ')', ' ');
                l.RemoveRange(k, num - k + 1);
            }

            SelectList(l, f, statement);

            if (limit != null)
            {
                int end = l.Count;
                while (end > 0 && l[end - 1].Kind == Kind.Space) end--;
                l.Insert(end, new Node(Kind.Word, " limit " + limit));
                return true;
            }
            return false;
        }

        static void SelectList(List<Node> l, int select, bool statement)
        {
            int start = Next(l, select);
            if (start > 0 && (l[start].Is("distinct") || l[start].Is("all"))) start = Next(l, start);
            if (start < 0) return;
            int end = start;
            while (end < l.Count && !l[end].Is("from") && !l[end].Is("into")) end++;

            // split into items at commas
            var items = new List<List<Node>> { new List<Node>() };
            for (int i = start; i < end; i++)
            {
                if (l[i].Kind == Kind.Punct && l[i].Text == ",") items.Add(new List<Node>());
                else items[items.Count - 1].Add(l[i]);
            }

            int unnamed = 0;
            for (int j = 0; j < items.Count; j++)
            {
                List<Node> item = items[j];
                List<Node> sig = item.Where(n => n.Kind != Kind.Space).ToList();
                if (sig.Count == 0) continue;
                // alias = expr  ->  (expr) AS alias
                if (sig.Count >= 3 && (sig[0].Kind == Kind.Word || sig[0].Kind == Kind.Quoted || sig[0].Kind == Kind.Str) && sig[1].Text == "=")
                {
                    int eq = item.IndexOf(sig[1]);
                    var expr = new Node(Kind.Group, null) { Items = item.Skip(eq + 1).ToList() };
                    items[j] = new List<Node> { new Node(Kind.Space, " "), expr, new Node(Kind.Word, " AS " + AliasText(sig[0])), new Node(Kind.Space, " ") };
                    continue;
                }
                // Only top-level statement items get names, and the count runs over unnamed items
                // only: select a, 1, x+1 gives a, 1 AS Column1, x+1 AS Column2.
                if (!statement || IsNamed(sig)) continue;
                unnamed++;
                item.Add(new Node(Kind.Word, " AS Column" + unnamed + " "));
            }

            // a bare * that is not the first item moves first
            int star = items.FindIndex(it => it.Count(n => n.Kind != Kind.Space) == 1 && it.Any(n => n.Text == "*"));
            if (star > 0)
            {
                List<Node> s = items[star];
                items.RemoveAt(star);
                items.Insert(0, s);
            }

            var rebuilt = new List<Node>();
            for (int j = 0; j < items.Count; j++)
            {
                if (j > 0) rebuilt.Add(new Node(Kind.Punct, ","));
                rebuilt.AddRange(items[j]);
            }
            rebuilt.Add(new Node(Kind.Space, " "));
            l.RemoveRange(start, end - start);
            l.InsertRange(start, rebuilt);
        }

        static string AliasText(Node n)
        {
            string t = n.Kind == Kind.Str ? "`" + n.Text.Trim('\'') + "`" : n.Text;
            return Reserved.Contains(t) ? "`" + t + "`" : t;
        }

        // a column reference (a, t.a, `a`, *, t.*) or an item with an alias
        static bool IsNamed(List<Node> sig)
        {
            bool path = true;
            for (int i = 0; i < sig.Count; i++)
            {
                bool expectName = i % 2 == 0;
                if (expectName ? !(sig[i].Kind == Kind.Word || sig[i].Kind == Kind.Quoted || sig[i].Text == "*") : sig[i].Text != ".") { path = false; break; }
            }
            if (path && sig.Count % 2 == 1 && !NotAlias.Contains(sig[0].Text)) return true;
            Node last = sig[sig.Count - 1];
            if (sig.Count >= 2 && (last.Kind == Kind.Word || last.Kind == Kind.Quoted || last.Kind == Kind.Str) && !NotAlias.Contains(last.Text))
            {
                Node before = sig[sig.Count - 2];
                if (before.Is("as")) return true;
                return before.Text != "." && before.Kind != Kind.Punct;
            }
            return false;
        }
    }
}
