// Stand-in for the Ajax.NET library (Ajax.Utility.RegisterTypeForAjax and [Ajax.AjaxMethod]), which no registry serves.
// RegisterTypeForAjax(typeof(T)) puts on the page a script object T with one function per [AjaxMethod] of T:
// T.Method(arg1, .., callback) POSTs the arguments as a JSON array to ajax.axd?type=T&method=Method; AjaxHandler
// (registered in web.config) calls that method on a new T, the arguments converted to its parameter types, and
// answers the string it returns as text; the callback gets { value: that string } ({ value: null, error: ".." } on failure).
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace Ajax
{
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
    }

    public static class Utility
    {
        const string call = "function ajaxMethodCall(url, args, callback) {\n" +
            "    var x = new XMLHttpRequest();\n" +
            "    x.open('POST', url, true);\n" +
            "    x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');\n" +
            "    x.onreadystatechange = function () {\n" +
            "        if (x.readyState == 4 && callback)\n" +
            "            callback(x.status == 200 ? { value: x.responseText } : { value: null, error: x.status + ' ' + x.statusText });\n" +
            "    };\n" +
            "    x.send(JSON.stringify(args));\n" +
            "}\n";

        public static void RegisterTypeForAjax(Type type)
        {
            Page page = (Page)HttpContext.Current.Handler;
            string url = VirtualPathUtility.ToAbsolute("~/ajax.axd") + "?type=" + HttpUtility.UrlEncode(type.FullName) + "&method=";
            StringBuilder sb = new StringBuilder("var " + type.Name + " = {};\n");
            foreach (MethodInfo m in type.GetMethods())
            {
                if (!m.IsDefined(typeof(AjaxMethodAttribute), true))
                    continue;
                string args = "";
                foreach (ParameterInfo p in m.GetParameters())
                    args += (args == "" ? "" : ", ") + p.Name;
                sb.Append(type.Name + "." + m.Name + " = function (" + args + (args == "" ? "" : ", ") + "callback) {\n" +
                    "    ajaxMethodCall('" + url + m.Name + "', [" + args + "], callback);\n};\n");
            }
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "ajaxMethodCall", call, true);
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), type.FullName, sb.ToString(), true);
        }
    }

    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            Type type = Type.GetType(context.Request.QueryString["type"] ?? "");
            MethodInfo m = type == null ? null : type.GetMethod(context.Request.QueryString["method"] ?? "");
            if (m == null || !m.IsDefined(typeof(AjaxMethodAttribute), true))
                throw new HttpException(404, "no [AjaxMethod] of that name");
            object[] args = new JavaScriptSerializer().Deserialize<object[]>(new StreamReader(context.Request.InputStream).ReadToEnd());
            ParameterInfo[] ps = m.GetParameters();
            if (args == null || args.Length != ps.Length)
                throw new HttpException(400, m.Name + " takes " + ps.Length + " arguments");
            for (int i = 0; i < ps.Length; i++)
                args[i] = Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
            context.Response.ContentType = "text/plain";
            context.Response.Write(Convert.ToString(m.Invoke(Activator.CreateInstance(type), args)));
        }
    }
}
