// Stand-in for the platform: the data store, one XML file of tables (App_Data/Store.xml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Welririx.Core.Business;

namespace Welririx.Core.Data
{
    /// <summary>
    /// Tables of rows, one table per component class (Name = full class name), kept in
    /// ServerApplication.AppDataPath + "/Store.xml": &lt;Store&gt;&lt;Table Name="…"&gt;&lt;Row Col="value" …/&gt;.
    /// Read on first use (again when AppDataPath changes or after Reset) and written back after each change.
    /// </summary>
    public static class Store
    {
        public const long CodeRowNotFound = 9001;
        public const long CodeDuplicateKey = 9002;
        public const long CodeBadValue = 9003;
        public const long CodeNotComponent = 9004;
        public const long CodeNoSuchProperty = 9005;

        /// <summary>Held for every read and change; callers may hold it to make several steps one.</summary>
        public static readonly object SyncRoot = new object();

        private static List<KeyValuePair<string, List<Dictionary<string, string>>>> tables;
        private static string loadedFile;

        public static string FilePath { get { return Path.Combine(ServerApplication.AppDataPath, "Store.xml"); } }

        /// <summary>Forgets what was read; the next call reads the file again.</summary>
        public static void Reset()
        {
            lock (SyncRoot) { tables = null; loadedFile = null; }
        }

        /// <summary>Copies of the rows of a table, in file order (empty when there is no such table).</summary>
        public static IList<IDictionary<string, string>> GetRows(string table)
        {
            lock (SyncRoot)
                return Rows(table, false).Select(r => (IDictionary<string, string>)new Dictionary<string, string>(r)).ToList();
        }

        /// <summary>A copy of the first row whose column equals the value (loosely: 5 equals "5"); null when none.</summary>
        public static IDictionary<string, string> FindRow(string table, string column, object value)
        {
            lock (SyncRoot)
            {
                var row = Find(table, column, value);
                return row == null ? null : new Dictionary<string, string>(row);
            }
        }

        /// <summary>One more than the largest integer in the column (1 for an empty table).</summary>
        public static long NextKey(string table, string column)
        {
            lock (SyncRoot)
            {
                long max = 0;
                foreach (var row in Rows(table, false))
                {
                    string s; long n;
                    if (row.TryGetValue(column, out s) && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) && n > max) max = n;
                }
                return max + 1;
            }
        }

        public static void Insert(string table, IDictionary<string, string> row)
        {
            lock (SyncRoot)
            {
                Rows(table, true).Add(new Dictionary<string, string>(row));
                Write();
            }
        }

        /// <summary>Overwrites the given columns of the row whose key column equals key; false when there is none.</summary>
        public static bool UpdateRow(string table, string keyColumn, object key, IDictionary<string, string> values)
        {
            lock (SyncRoot)
            {
                var row = Find(table, keyColumn, key);
                if (row == null) return false;
                foreach (var kv in values) row[kv.Key] = kv.Value;
                Write();
                return true;
            }
        }

        /// <summary>Removes the row whose key column equals key; false when there is none.</summary>
        public static bool DeleteRow(string table, string keyColumn, object key)
        {
            lock (SyncRoot)
            {
                var row = Find(table, keyColumn, key);
                if (row == null) return false;
                Rows(table, false).Remove(row);
                Write();
                return true;
            }
        }

        /// <summary>
        /// Every component of the moniker's class whose row, loaded, matches all the operatives
        /// (a null or empty collection keeps all). Empty when the moniker is not a business component.
        /// </summary>
        public static IList<IComponent> Search(string moniker, DBOperativeCollection where)
        {
            var found = new List<IComponent>();
            var probe = ServerApplication.NewComponent(moniker) as BusinessComponent;
            if (probe == null) return found;
            foreach (var row in GetRows(probe.Table))
            {
                var comp = (BusinessComponent)ServerApplication.NewComponent(moniker);
                string key;
                row.TryGetValue(probe.KeyColumn, out key);
                comp.KeyValue = key;
                if (!comp.LoadByKey().IsSuccess) continue;
                if (where == null || where.Matches(comp)) found.Add(comp);
            }
            return found;
        }

        /// <summary>The stored text of a value: dates yyyy-MM-ddTHH:mm:ss (no date is ""), enums by name, booleans true/false, a component by its key.</summary>
        public static string Format(object value)
        {
            var comp = value as IComponent;
            if (comp != null) value = comp.KeyValue;
            if (value is DateTime && (DateTime)value == NullDefault.DateTimeDefault) return "";
            return Converter.CastToString(value);
        }

        private static Dictionary<string, string> Find(string table, string column, object value)
        {
            foreach (var row in Rows(table, false))
            {
                string s;
                row.TryGetValue(column, out s);
                if (ValueComparer.AreEqual(s, value)) return row;
            }
            return null;
        }

        private static List<Dictionary<string, string>> Rows(string table, bool create)
        {
            string file = FilePath;
            if (tables == null || loadedFile != file) Read(file);
            foreach (var t in tables)
                if (t.Key == table) return t.Value;
            var rows = new List<Dictionary<string, string>>();
            if (create) tables.Add(new KeyValuePair<string, List<Dictionary<string, string>>>(table, rows));
            return rows;
        }

        private static void Read(string file)
        {
            var read = new List<KeyValuePair<string, List<Dictionary<string, string>>>>();
            if (File.Exists(file))
            {
                var doc = new XmlDocument();
                doc.Load(file);
                foreach (XmlElement t in doc.DocumentElement.SelectNodes("Table"))
                {
                    var rows = new List<Dictionary<string, string>>();
                    foreach (XmlElement r in t.SelectNodes("Row"))
                    {
                        var row = new Dictionary<string, string>();
                        foreach (XmlAttribute a in r.Attributes) row[a.Name] = a.Value;
                        rows.Add(row);
                    }
                    read.Add(new KeyValuePair<string, List<Dictionary<string, string>>>(t.GetAttribute("Name"), rows));
                }
            }
            tables = read;
            loadedFile = file;
        }

        private static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFile));
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("Store"));
            foreach (var t in tables)
            {
                var table = (XmlElement)root.AppendChild(doc.CreateElement("Table"));
                table.SetAttribute("Name", t.Key);
                foreach (var row in t.Value)
                {
                    var r = (XmlElement)table.AppendChild(doc.CreateElement("Row"));
                    foreach (var kv in row) r.SetAttribute(kv.Key, kv.Value);
                }
            }
            string temp = loadedFile + ".tmp";
            doc.Save(temp);
            if (File.Exists(loadedFile)) File.Delete(loadedFile);
            File.Move(temp, loadedFile);
        }
    }
}
