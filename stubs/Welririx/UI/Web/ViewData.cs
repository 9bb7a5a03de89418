// Stand-in for the platform: what the web client keeps of one view of an applet between requests.
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
    /// <summary>
    /// The state of one view (page or .ascx): the properties and values of its controls by client ID,
    /// the grid states, the tab pages and contents added at run time, the names seen at the last render.
    /// It lives in the applet, so it survives redirects and is there when no page of it is running.
    /// </summary>
    internal class ViewData
    {
        public ViewData(string path) { Path = path; NeedsInitialLoad = true; }

        public string Path;
        public string Title;
        public bool NeedsInitialLoad;
        /// <summary>clientId + "|" + property → value.</summary>
        public readonly Dictionary<string, object> Props = new Dictionary<string, object>();
        public readonly Dictionary<string, GridState> Grids = new Dictionary<string, GridState>();
        /// <summary>Raw ID or client ID (without case) → client ID, as seen at the last render.</summary>
        public readonly Dictionary<string, string> Names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Client IDs of the value controls in page order, with their kind (EditBox, CheckBox…).</summary>
        public readonly List<KeyValuePair<string, string>> ValueControls = new List<KeyValuePair<string, string>>();
        /// <summary>Values set by the applet since the last render; Bind does not overwrite them.</summary>
        public readonly HashSet<string> ExplicitSets = new HashSet<string>();
        /// <summary>Tab pages added at run time: pane client ID → their properties.</summary>
        public readonly List<KeyValuePair<string, Dictionary<string, object>>> AddedTabs = new List<KeyValuePair<string, Dictionary<string, object>>>();
        /// <summary>Contents loaded at run time: container client ID → .ascx path.</summary>
        public readonly Dictionary<string, string> Contents = new Dictionary<string, string>();

        public string Resolve(string name)
        {
            if (name == null) return null;
            string id;
            return Names.TryGetValue(name, out id) ? id : null;
        }

        public object GetProp(string clientId, string prop)
        {
            object v;
            return Props.TryGetValue(clientId + "|" + prop, out v) ? v : null;
        }

        public void SetProp(string clientId, string prop, object value) { Props[clientId + "|" + prop] = value; }

        public string KindOf(string clientId)
        {
            foreach (var kv in ValueControls) if (kv.Key == clientId) return kv.Value;
            return null;
        }

        public GridState Grid(string clientId)
        {
            GridState gs;
            if (!Grids.TryGetValue(clientId, out gs)) { gs = new GridState(); Grids[clientId] = gs; }
            return gs;
        }

        /// <summary>The value of a value control: text, "true"/"false" for a check box, the GridState of a grid.</summary>
        public object Value(string clientId)
        {
            string kind = KindOf(clientId);
            if (kind == null) return null;
            if (kind == "Grid") return Grid(clientId);
            object v = GetProp(clientId, "Value");
            if (kind == "CheckBox") return (v is bool && (bool)v) ? "true" : "false";
            return v == null ? "" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        public Hashtable ControlValues()
        {
            var h = new Hashtable();
            foreach (var kv in ValueControls) h[kv.Key] = Value(kv.Key);
            return h;
        }
    }
}
