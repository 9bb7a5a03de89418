using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    /// <summary>
    /// A browser for the job tests: launches a screen on the started site, keeps the session cookie,
    /// and posts the page's form back the way a user's click does.
    /// </summary>
    public class SiteClient : IDisposable
    {
        public static readonly string BaseUrl = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080");

        private readonly HttpClient http;
        public string Html { get; private set; }
        public Uri Url { get; private set; }

        public SiteClient()
        {
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
            http.Timeout = TimeSpan.FromSeconds(60);
        }

        public string Launch(string applet, string args)
        {
            return Get("/Welririx/Launch.aspx?applet=" + Uri.EscapeDataString(applet) + "&args=" + Uri.EscapeDataString(args ?? ""));
        }

        public string Get(string pathAndQuery)
        {
            return Read(http.GetAsync(new Uri(new Uri(BaseUrl), pathAndQuery)).Result);
        }

        /// <summary>The form's current fields: inputs, checked boxes, selected options and text areas.</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
                if (name == null || type == "submit" || type == "button" || type == "image") continue;
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, @"\bchecked\b", RegexOptions.IgnoreCase)) continue;
                fields[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                var sel = Regex.Match(m.Groups[2].Value, @"<option\b[^>]*\bselected\b[^>]*>", RegexOptions.IgnoreCase);
                if (!sel.Success) sel = Regex.Match(m.Groups[2].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase);
                if (name != null && sel.Success) fields[name] = WebUtility.HtmlDecode(Attr(sel.Value, "value") ?? "");
            }
            foreach (Match m in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name != null) fields[name] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            return fields;
        }

        /// <summary>The full name of the one field whose name is the control ID or ends with "_" + ID.</summary>
        public string NameOf(string id)
        {
            return Single(Regex.Matches(Html, @"\bname=""([^""]+)""", RegexOptions.IgnoreCase), id);
        }

        /// <summary>The client ID of the one element whose id is the control ID or ends with "_" + ID.</summary>
        public string ClientIdOf(string id)
        {
            return Single(Regex.Matches(Html, @"\bid=""([^""]+)""", RegexOptions.IgnoreCase), id);
        }

        private string Single(MatchCollection matches, string id)
        {
            var names = matches.Cast<Match>().Select(m => m.Groups[1].Value).Distinct()
                .Where(n => n == id || n.EndsWith("_" + id) || n.EndsWith("$" + id)).ToList();
            if (names.Count != 1) throw new InvalidOperationException("control '" + id + "' found " + names.Count + " times in " + Url);
            return names[0];
        }

        /// <summary>
        /// Posts the form back. Values are keyed by control ID (a null value drops the field); the
        /// control that fires the rule is sent as __WXEVENT "clientId|arg", as the page's buttons do.
        /// </summary>
        public string Post(IDictionary<string, string> values = null, string control = null, string arg = "")
        {
            var fields = Fields();
            fields.Remove("__WXEVENT");
            if (values != null)
                foreach (var kv in values)
                {
                    string name = NameOf(kv.Key);
                    if (kv.Value == null) fields.Remove(name); else fields[name] = kv.Value;
                }
            if (control != null) fields["__WXEVENT"] = ClientIdOf(control) + "|" + arg;
            var form = Regex.Match(Html, @"<form\b[^>]*>", RegexOptions.IgnoreCase);
            string action = form.Success ? WebUtility.HtmlDecode(Attr(form.Value, "action") ?? "") : "";
            var target = string.IsNullOrEmpty(action) ? Url : new Uri(Url, action);
            return Read(http.PostAsync(target, new FormUrlEncodedContent(fields)).Result);
        }

        /// <summary>Posts grid's add with the new row's cells, given as column ID, value, column ID, value...</summary>
        public string AddRow(string grid, params string[] cells)
        {
            var values = new Dictionary<string, string>();
            for (int i = 0; i + 1 < cells.Length; i += 2) values[grid + "$_EDITOR_RECORD_$" + cells[i]] = cells[i + 1];
            return Post(values, grid, "add");
        }

        private string Read(HttpResponseMessage response)
        {
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            if (response.StatusCode != HttpStatusCode.OK)
                throw new InvalidOperationException((int)response.StatusCode + " from " + Url + "\n" + Html);
            return Html;
        }

        private static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        /// <summary>The row of the started site's store (site/App_Data/Store.xml) in table (full class name) whose column is value; null if none.</summary>
        public static System.Xml.Linq.XElement StoreRow(string table, string column, object value)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir, "site", "App_Data", "Store.xml"))) dir = System.IO.Path.GetDirectoryName(dir.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            return System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(dir, "site", "App_Data", "Store.xml")).Root.Elements("Table")
                .Where(t => (string)t.Attribute("Name") == table).SelectMany(t => t.Elements("Row"))
                .FirstOrDefault(r => (string)r.Attribute(column) == Convert.ToString(value));
        }

        public void Dispose() { http.Dispose(); }
    }
}
