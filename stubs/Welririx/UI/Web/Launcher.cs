// Stand-in for the platform: the launcher that opens applets, keeps them in the session, and its pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web
{
    /// <summary>
    /// Opens applets: creates the class, keeps it under a new view id (in the session when hosted,
    /// else in this process), calls SetDefaultValues, then the public InitView overload that fits the args.
    /// </summary>
    public static class Launcher
    {
        public const string HomePage = "/Welririx/Launch.aspx";
        public const string HostPage = "/Welririx/View.aspx";
        private const string SessionPrefix = "wx.view.";
        private static readonly Dictionary<string, VisualApplet> local = new Dictionary<string, VisualApplet>();
        private static int nextLocalId;

        /// <summary>Each comma-separated value: an int where it parses, a bool for true/false, else the string.</summary>
        public static object[] ParseArgs(string args)
        {
            if (args == null) return new object[0];
            var list = new List<object>();
            foreach (string s in args.Split(','))
            {
                int i;
                if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) list.Add(i);
                else if (s == "true" || s == "false") list.Add(s == "true");
                else list.Add(s);
            }
            return list.ToArray();
        }

        /// <summary>A new instance of the applet class; null when there is no such applet class.</summary>
        public static VisualApplet Create(string appletClass)
        {
            Type t = string.IsNullOrEmpty(appletClass) ? null : ServerApplication.FindType(appletClass);
            if (t == null || t.IsAbstract || !typeof(VisualApplet).IsAssignableFrom(t)) return null;
            return (VisualApplet)Activator.CreateInstance(t, true);
        }

        public static Result Launch(string appletClass, string args, out VisualApplet applet)
        {
            return Launch(appletClass, ParseArgs(args), out applet);
        }

        /// <summary>Creates and registers the applet, then SetDefaultValues and the InitView that fits args.</summary>
        public static Result Launch(string appletClass, object[] args, out VisualApplet applet)
        {
            applet = Create(appletClass);
            if (applet == null)
                return new Result(null, VisualApplet.ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No applet class " + appletClass + ".");
            Register(applet);
            Result r = applet.RunSetDefaultValues();
            object[] call;
            MethodInfo init = ChooseInitView(applet.GetType(), args ?? new object[0], out call);
            if (init == null)
                return r + new Result(applet, VisualApplet.ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "No InitView of " + appletClass + " takes (" + Describe(args) + ").");
            try
            {
                r += init.Invoke(applet, call) as Result ?? Result.Success;
                // The launch is a request of its own: the applet keeps its settings for the next one.
                applet.RunSaveStateSettings();
            }
            catch (TargetInvocationException e)
            {
                throw new ApplicationException(appletClass + ".InitView failed: " + e.InnerException.Message, e.InnerException);
            }
            return r;
        }

        private static string Describe(object[] args)
        {
            var parts = new List<string>();
            foreach (object a in args ?? new object[0]) parts.Add(a == null ? "null" : a.GetType().Name);
            return string.Join(", ", parts.ToArray());
        }

        /// <summary>
        /// The InitView that fits best: exact types before assignable (object) before convertible
        /// (e.g. 5 for a string); fixed parameters before params object[]; the framework's own
        /// overloads (VisualApplet, SearchApplet) last.
        /// </summary>
        internal static MethodInfo ChooseInitView(Type type, object[] args, out object[] call)
        {
            MethodInfo best = null;
            call = null;
            int bestScore = int.MinValue;
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (m.Name != "InitView") continue;
                ParameterInfo[] ps = m.GetParameters();
                bool isParams = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
                int fixedCount = isParams ? ps.Length - 1 : ps.Length;
                if (isParams ? args.Length < fixedCount : args.Length != fixedCount) continue;
                var values = new object[ps.Length];
                int score = 0;
                bool fits = true;
                for (int i = 0; i < fixedCount && fits; i++)
                {
                    int s;
                    fits = Fit(args[i], ps[i].ParameterType, out values[i], out s);
                    score += s;
                }
                if (!fits) continue;
                if (isParams)
                {
                    Type et = ps[ps.Length - 1].ParameterType.GetElementType();
                    Array rest = Array.CreateInstance(et, args.Length - fixedCount);
                    for (int i = fixedCount; i < args.Length && fits; i++)
                    {
                        object v; int s;
                        fits = Fit(args[i], et, out v, out s);
                        if (fits) rest.SetValue(v, i - fixedCount);
                    }
                    if (!fits) continue;
                    values[ps.Length - 1] = rest;
                }
                else score += 1;
                Type decl = m.DeclaringType;
                if (decl == typeof(VisualApplet) || decl == typeof(SearchApplet)) score -= 100;
                if (score > bestScore) { best = m; bestScore = score; call = values; }
            }
            return best;
        }

        private static bool Fit(object arg, Type p, out object value, out int score)
        {
            value = arg;
            score = 0;
            if (arg == null) { score = 4; return !p.IsValueType; }
            if (arg.GetType() == p) { score = 6; return true; }
            // A base class or interface fits better than object.
            if (p.IsInstanceOfType(arg)) { score = p == typeof(object) ? 4 : 5; return true; }
            if (p != typeof(string) && p != typeof(int) && p != typeof(bool) && p != typeof(long) && p != typeof(double)) return false;
            try { value = Converter.ChangeType(arg, p); score = 2; return true; }
            catch (FormatException) { return false; }
            catch (InvalidCastException) { return false; }
            catch (OverflowException) { return false; }
        }

        internal static void Register(VisualApplet applet)
        {
            var session = HttpContext.Current == null ? null : HttpContext.Current.Session;
            if (session != null)
            {
                int id = (session["wx.nextid"] as int? ?? 0) + 1;
                session["wx.nextid"] = id;
                applet.ViewId = id.ToString(CultureInfo.InvariantCulture);
                session[SessionPrefix + applet.ViewId] = applet;
            }
            else
            {
                lock (local)
                {
                    applet.ViewId = (++nextLocalId).ToString(CultureInfo.InvariantCulture);
                    local[applet.ViewId] = applet;
                }
            }
        }

        /// <summary>The open applet kept under view id; null if none.</summary>
        public static VisualApplet Find(string viewId)
        {
            if (string.IsNullOrEmpty(viewId)) return null;
            var session = HttpContext.Current == null ? null : HttpContext.Current.Session;
            if (session != null) return session[SessionPrefix + viewId] as VisualApplet;
            lock (local) { VisualApplet a; return local.TryGetValue(viewId, out a) ? a : null; }
        }

        internal static void Forget(VisualApplet applet)
        {
            if (applet.ViewId == null) return;
            var session = HttpContext.Current == null ? null : HttpContext.Current.Session;
            if (session != null) session.Remove(SessionPrefix + applet.ViewId);
            else lock (local) local.Remove(applet.ViewId);
        }

        /// <summary>The applet shown after this one acted: a child it opened, or the parent of a closed one; null for home.</summary>
        public static VisualApplet Next(VisualApplet a)
        {
            while (a != null)
            {
                if (a.OpenedChild != null) { VisualApplet c = a.OpenedChild; a.OpenedChild = null; a = c; continue; }
                if (a.IsClosed) { a = a.ParentApplet; continue; }
                return a;
            }
            return null;
        }

        /// <summary>URL of the applet's view: the page with ?view=id, or the host page for an .ascx.</summary>
        public static string ViewUrl(VisualApplet a)
        {
            if (a == null || a.ViewPath == null) return HomePage;
            string page = a.ViewPath.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase) ? HostPage : a.ViewPath;
            return page + "?view=" + a.ViewId;
        }

        /// <summary>A site path: leading "/", "~" dropped, "." and ".." segments resolved.</summary>
        public static string NormalizePath(string path)
        {
            if (path == null) return null;
            path = path.Replace('\\', '/').TrimStart('~');
            var parts = new List<string>();
            foreach (string s in path.Split('/'))
            {
                if (s.Length == 0 || s == ".") continue;
                if (s == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); continue; }
                parts.Add(s);
            }
            return "/" + string.Join("/", parts.ToArray());
        }
    }

    /// <summary>Code of /Welririx/Launch.aspx: ?applet=&lt;class&gt;&amp;args=&lt;values&gt; opens an applet; without applet it is the home page.</summary>
    public class LaunchPage : System.Web.UI.Page
    {
        private readonly StringBuilder body = new StringBuilder();
        private bool redirected;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string cls = Request.QueryString["applet"];
            if (string.IsNullOrEmpty(cls))
            {
                body.Append("<p id=\"home\">No view is open.</p>");
                return;
            }
            VisualApplet applet;
            Result r = Launcher.Launch(cls, Request.QueryString["args"], out applet);
            if (r.IsSuccess && applet != null && applet.ViewPath != null && !applet.IsClosed)
            {
                redirected = true;
                Response.Redirect(Launcher.ViewUrl(Launcher.Next(applet)), false);
                Context.ApplicationInstance.CompleteRequest();
                return;
            }
            body.Append("<div id=\"messages\">");
            // The errors and commands (e.g. a message box) that InitView queued show here, as no view shows them.
            var results = new List<Result> { r };
            var commands = new List<Welririx.UI.Web.Controls.PageCommand>();
            if (applet != null)
            {
                Launcher.Forget(applet);
                results.AddRange(applet.TakeResults());
                commands = applet.TakeCommands();
            }
            foreach (Result q in results)
                foreach (Result err in q.Errors)
                    body.Append("<div class=\"wx-error\" data-code=\"" + err.Code + "\">Error " + err.Code + ": " + HttpUtility.HtmlEncode(err.Message) + "</div>");
            foreach (var c in commands)
                body.Append("<div class=\"wx-" + c.Kind + "\">" + HttpUtility.HtmlEncode(c.Text) + "</div>");
            if (r.IsSuccess) body.Append("<div class=\"wx-error\">" + HttpUtility.HtmlEncode(cls) + " opened no view.</div>");
            body.Append("</div>");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (redirected) return;
            writer.Write("<!DOCTYPE html><html><head><title>Launch</title></head><body>" + body + "</body></html>");
        }
    }

    /// <summary>Code of /Welririx/View.aspx: shows an applet's .ascx view (loaded with ID "_ctl0") in its form.</summary>
    public class ViewHostPage : Welririx.UI.Web.Controls.Page
    {
        protected override string OwnViewPath
        {
            get { return Applet != null && Applet.ViewPath != null && Applet.ViewPath.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase) ? Applet.ViewPath : Launcher.HostPage; }
        }

        protected override void LoadViewContent()
        {
            if (Applet.ViewPath == null || !Applet.ViewPath.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase)) return;
            Control host = FindControl("host") ?? (Control)Form ?? this;
            Control view = LoadControl(Applet.ViewPath);
            view.ID = "_ctl0";
            host.Controls.Add(view);
        }
    }
}
