// Stand-in for the AjaxPro library, which no package registry here serves.
// RegisterTypeForAjax puts a small client script and one proxy per registered type into the page;
// AjaxHandler (mapped to ajaxpro/*.ashx in web.config) serves them and, on a call, creates the type,
// invokes its [AjaxMethod] with the posted JSON arguments and answers {"value": ...} or {"error": "..."}.
// A DataTable comes back as an array of rows.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace AjaxPro
{
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
    }

    public static class Utility
    {
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page == null) return;
            string root = HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/') + "/ajaxpro/";
            // Only core.ashx is included here. AjaxPro itself also emits its prototype and
            // converter scripts before the type proxy.
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "core", root + "core.ashx");
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), type.FullName, root + type.FullName + "," + type.Assembly.GetName().Name + ".ashx");
        }
    }

    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        const string Core = @"var AjaxPro = { call: function (type, method, a) {
  var args = Array.prototype.slice.call(a), cb = null, res = null;
  if (args.length && typeof args[args.length - 1] == 'function') cb = args.pop();
  var x = new XMLHttpRequest();
  x.open('POST', '{root}' + type + '.ashx', cb != null);
  x.setRequestHeader('X-AjaxPro-Method', method);
  x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
  var done = function () { res = x.status == 200 ? JSON.parse(x.responseText) : { error: x.statusText }; if (cb) cb(res); };
  if (cb) x.onload = done;
  x.send(JSON.stringify(args));
  if (!cb) done();
  return res;
} };";

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string name = Path.GetFileNameWithoutExtension(context.Request.FilePath);
            string root = HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/') + "/ajaxpro/";
            if (name == "core")
            {
                context.Response.ContentType = "application/x-javascript";
                context.Response.Write(Core.Replace("{root}", root));
                return;
            }
            string typeName = name.Split(',')[0];
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName, false)).FirstOrDefault(t => t != null);
            if (type == null) throw new HttpException(404, "Not found: " + name);
            MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true)).ToArray();

            if (context.Request.HttpMethod != "POST")
            {
                context.Response.ContentType = "application/x-javascript";
                var js = new StringBuilder("var " + typeName + " = {");
                js.Append(string.Join(",", methods.Select(m => "\n " + m.Name + ": function () { return AjaxPro.call('" + name + "', '" + m.Name + "', arguments); }")));
                context.Response.Write(js.Append("\n};").ToString());
                return;
            }

            var json = new JavaScriptSerializer();
            var answer = new Dictionary<string, object>();
            try
            {
                MethodInfo method = methods.First(m => m.Name == context.Request.Headers["X-AjaxPro-Method"]);
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                object[] posted = body.Trim() == "" ? new object[0] : (object[])json.DeserializeObject(body);
                ParameterInfo[] pars = method.GetParameters();
                var args = new object[pars.Length];
                for (int i = 0; i < pars.Length; i++)
                {
                    object v = i < posted.Length ? posted[i] : null;
                    Type t = pars[i].ParameterType;
                    args[i] = v == null ? (t.IsValueType ? Activator.CreateInstance(t) : null) : Convert.ChangeType(v is string || t != typeof(string) ? v : json.Serialize(v), t);
                }
                object target = method.IsStatic ? null : Activator.CreateInstance(type);
                answer["value"] = Plain(method.Invoke(target, args));
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                answer["error"] = ex.Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(json.Serialize(answer));
        }

        // a DataTable becomes an array of rows
        static object Plain(object value)
        {
            DataTable dt = value as DataTable;
            if (dt == null) return value;
            return dt.Rows.Cast<DataRow>().Select(r => dt.Columns.Cast<DataColumn>()
                .ToDictionary(c => c.ColumnName, c => r[c] == DBNull.Value ? null : r[c])).ToList();
        }
    }
}
