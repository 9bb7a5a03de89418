// Stand-in for the platform: the applet base that every screen derives from.
using System;
using System.Collections.Generic;
using System.Reflection;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Events
{
    /// <summary>Callback a parent applet hands to a child; it gets the child's return values.</summary>
    public delegate Result EventDelegate(params object[] val);
}

namespace Welririx.UI.Web
{
    /// <summary>How much of the page ValidatePageControls checks.</summary>
    public enum PageValidationMode { FullPageRequestValidation, Both }

    /// <summary>The components an applet works on, each under an ID that Bind paths start with.</summary>
    public class ComponentList
    {
        private readonly Dictionary<string, IComponent> comps = new Dictionary<string, IComponent>();
        public void Add(IComponent comp, string id) { comps[id] = comp; }
        /// <summary>Creates the component by moniker and adds it.</summary>
        public void Add(string moniker, string id) { var c = ServerApplication.NewComponent(moniker) as IComponent; if (c != null) comps[id] = c; }
        public object GetByID(string id) { IComponent c; return id != null && comps.TryGetValue(id, out c) ? c : null; }
        public T GetById<T>(string id) where T : class { return GetByID(id) as T; }
    }

    /// <summary>What the current request is about: the control that fired the rule, the view, the posted values.</summary>
    public class ViewContext
    {
        private readonly VisualApplet applet;
        internal ViewContext(VisualApplet applet) { this.applet = applet; }
        /// <summary>Decorated name (client ID) of the control whose event runs the current rule.</summary>
        public string SourceID { get; internal set; }
        /// <summary>The view id the applet is kept under in the session.</summary>
        public string InstanceId { get { return applet.ViewId; } }
        /// <summary>Decorated name of each value control of the view and its value.</summary>
        public System.Collections.IDictionary ControlValues { get { return applet.CurrentView.ControlValues(); } }
    }

    /// <summary>
    /// Base of every screen. The launcher creates it, keeps it in the session under a view id and
    /// calls SetDefaultValues, then the InitView overload that fits its args.
    /// </summary>
    public abstract partial class VisualApplet
    {
        private readonly Dictionary<string, object> state = new Dictionary<string, object>();
        private readonly ComponentList compList = new ComponentList();

        /// <summary>Codes of the errors the framework itself reports.</summary>
        public struct ResultCodesApplet
        {
            public const long FAILEDOperation = 1;
            public const long NOCONTROLFound = 2;
            public const long NULLCompList = 3;
            public const long NORULEFound = 4;
        }

        protected VisualApplet() { VContext = new ViewContext(this); }

        public ComponentList CompList { get { return compList; } }
        public ViewContext VContext { get; private set; }

        public object GetStateValue(string key) { object v; return key != null && state.TryGetValue(key, out v) ? v : null; }
        public T GetStateValue<T>(string key) { object v = GetStateValue(key); return v is T ? (T)v : default(T); }
        public void SaveStateValue(string key, object value) { state[key] = value; }
        public void ClearStateValue(string key) { state.Remove(key); }

        /// <summary>"/" + namespace without "Welririx.", dots as slashes.</summary>
        protected string PagePath { get { string ns = GetType().Namespace ?? ""; if (ns.StartsWith("Welririx.")) ns = ns.Substring(9); return "/" + ns.Replace('.', '/'); } }

        /// <summary>Path from PagePath to the pages of the base applet; none by default.</summary>
        protected virtual string m_APPLETPATH { get { return ""; } }

        /// <summary>The page (or .ascx) the applet shows; by default the view it recorded last.</summary>
        protected virtual string PageUrl { get { return ViewPath; } }

        public T NewComponent<T>() where T : class { return ServerApplication.NewComponent<T>(); }
        public object NewComponent(string moniker) { return ServerApplication.NewComponent(moniker); }
        public object NewComponent(string moniker, object user) { return ServerApplication.NewComponent(moniker); }

        /// <summary>The signed-in user.</summary>
        public Welririx.Core.Security.User CurrentUser { get { return Welririx.Core.Security.User.Current; } }

        public PageValidationMode PageValidationMode { get; set; }
        /// <summary>True when the view holds no unsaved change.</summary>
        public bool IsClean { get; set; }

        protected virtual Result SetDefaultValues() { return Result.Success; }
        public virtual Result InitView() { return Result.Success; }
        /// <summary>Records viewPath (a page or an .ascx) as the applet's view.</summary>
        public virtual Result InitView(string viewPath) { return SetViewPage(viewPath); }
        protected virtual Result InitialLoad() { return Result.Success; }
        protected virtual void SaveStateSettings() { }
        protected virtual Result RetrieveStateSettings() { return Result.Success; }
        protected virtual void CleanUpStateSettings() { }

        internal Result RunSetDefaultValues() { return SetDefaultValues(); }
        internal Result RunInitialLoad() { return InitialLoad(); }
        internal void RunSaveStateSettings() { SaveStateSettings(); }
        internal Result RunRetrieveStateSettings() { return RetrieveStateSettings(); }

        /// <summary>Reads a local string of this applet ("{0}"… take the args).</summary>
        public Result LoadLocalString(ref string text, string id)
        {
            return ServerApplication.Strings.LoadLocalString(ref text, this, id);
        }

        /// <summary>The local string of this applet, or "" when there is none (the error is queued on the page).</summary>
        public string LoadLocalString(string key, string[] args)
        {
            string text = "";
            Result r = ServerApplication.Strings.LoadLocalString(ref text, this, key, args ?? new string[0]);
            if (!r.IsSuccess) { AddResult(r); return ""; }
            return text;
        }

        /// <summary>Calls the public method named rule on this applet; a params object[] method gets args.</summary>
        public Result InvokeRule(string rule, params object[] args)
        {
            if (string.IsNullOrEmpty(rule)) return Result.Success;
            args = args ?? new object[0];
            MethodInfo chosen = null;
            object[] call = null;
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != rule) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType == typeof(object[])) { chosen = m; call = new object[] { args }; break; }
                if (ps.Length == 0 && chosen == null) { chosen = m; call = new object[0]; }
                else if (ps.Length == args.Length && ps.Length > 0 && chosen == null) { chosen = m; call = args; }
            }
            if (chosen == null)
                return new Result(this, ResultCodesApplet.NORULEFound, ResultSeverity.Error, "No rule " + rule + " on " + GetType().FullName + ".");
            try
            {
                return chosen.Invoke(this, call) as Result ?? Result.Success;
            }
            catch (TargetInvocationException e)
            {
                throw new ApplicationException("Rule " + rule + " failed: " + e.InnerException.Message, e.InnerException);
            }
        }
    }
}
