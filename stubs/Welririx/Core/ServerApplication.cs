// Stand-in for the platform: the application object that creates components and reads local strings.
// See stubs/README.md.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Xml;
using Welririx.Core.Security;

namespace Welririx.Core
{
    public static class ServerApplication
    {
        private static readonly ConcurrentDictionary<Type, Type> implementations = new ConcurrentDictionary<Type, Type>();
        private static string appDataPath;

        /// <summary>
        /// The App_Data folder: the value set here if any; else the site's own when hosted; else the
        /// WELRIRIX_APP_DATA environment variable; else App_Data under the current directory.
        /// </summary>
        public static string AppDataPath
        {
            get
            {
                if (appDataPath != null) return appDataPath;
                if (HostingEnvironment.IsHosted) return Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
                string env = Environment.GetEnvironmentVariable("WELRIRIX_APP_DATA");
                return string.IsNullOrEmpty(env) ? Path.Combine(Environment.CurrentDirectory, "App_Data") : env;
            }
            set { appDataPath = value; }
        }

        /// <summary>Finds a loaded type by full name.</summary>
        public static Type FindType(string fullName)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(fullName, false);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>Creates the class whose full name is the moniker; null when it cannot.</summary>
        public static object NewComponent(string moniker)
        {
            var t = moniker == null ? null : FindType(moniker);
            if (t == null || t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) return null;
            return Activator.CreateInstance(t);
        }

        /// <summary>Creates the moniker's class for a user (the stand-in keeps no per-user components).</summary>
        public static object NewComponent(string moniker, User user)
        {
            return NewComponent(moniker);
        }

        /// <summary>Creates the one concrete class that implements T; null when there is none.</summary>
        public static T NewComponent<T>() where T : class
        {
            return CreateInstance(typeof(T)) as T;
        }

        public static T Resolve<T>() where T : class { return NewComponent<T>(); }

        /// <summary>A concrete class itself, or the one class that implements an interface/abstract type; null when none.</summary>
        internal static object CreateInstance(Type type)
        {
            Type impl;
            if (!implementations.TryGetValue(type, out impl))
            {
                impl = FindImplementation(type);
                if (impl == null) return null;
                implementations[type] = impl;
            }
            return Activator.CreateInstance(impl);
        }

        private static Type FindImplementation(Type type)
        {
            if (!type.IsInterface && !type.IsAbstract)
                return type.GetConstructor(Type.EmptyTypes) != null ? type : null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                foreach (var t in types)
                    if (type.IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(Type.EmptyTypes) != null)
                        return t;
            }
            return null;
        }

        /// <summary>
        /// Creates the page extension whose full class name is given, when it is a T; leaves extension
        /// null and returns NoDataFound otherwise.
        /// </summary>
        public static Result GetPageExtension<T>(string className, ref T extension) where T : class
        {
            var t = string.IsNullOrEmpty(className) ? null : FindType(className);
            if (t == null || !typeof(T).IsAssignableFrom(t) || t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null)
                return Result.NoDataFound;
            extension = (T)Activator.CreateInstance(t);
            return Result.Success;
        }

        public static class Strings
        {
            public const long CodeStringNotFound = 9101;
            private static readonly object sync = new object();
            private static XmlDocument doc;
            private static string docFile;
            private static DateTime docTime;

            /// <summary>
            /// Reads the owner's local string "key" into text (args fill {0}, {1}…), looking in
            /// App_Data/Strings.xml under the owner's class, then its base classes. A missing key is an
            /// error result and text is left as it was.
            /// </summary>
            public static Result LoadLocalString(ref string text, object owner, string key, params string[] args)
            {
                Type type = owner as Type ?? (owner == null ? null : owner.GetType());
                for (Type t = type; t != null; t = t.BaseType)
                {
                    string found = Find(t.FullName, key);
                    if (found == null) continue;
                    if (args != null && args.Length > 0)
                    {
                        try { found = string.Format(found, args); }
                        catch (FormatException e)
                        {
                            return new Result(owner, CodeStringNotFound, ResultSeverity.Error, "Local string " + key + " of " + t.FullName + " is not a valid format: " + e.Message);
                        }
                    }
                    text = found;
                    return Result.Success;
                }
                return new Result(owner, CodeStringNotFound, ResultSeverity.Error,
                    "No local string " + key + " for " + (type == null ? "(no owner)" : type.FullName));
            }

            private static string Find(string className, string key)
            {
                XmlDocument strings = Document();
                if (strings == null || strings.DocumentElement == null) return null;
                foreach (XmlElement applet in strings.DocumentElement.SelectNodes("Applet"))
                {
                    if (applet.GetAttribute("Name") != className) continue;
                    foreach (XmlElement s in applet.SelectNodes("String"))
                        if (s.GetAttribute("Key") == key) return s.InnerText;
                }
                return null;
            }

            /// <summary>Strings.xml, read again when the file or AppDataPath changes.</summary>
            private static XmlDocument Document()
            {
                string file = Path.Combine(AppDataPath, "Strings.xml");
                lock (sync)
                {
                    if (!File.Exists(file)) return null;
                    DateTime time = File.GetLastWriteTimeUtc(file);
                    if (doc == null || docFile != file || docTime != time)
                    {
                        var d = new XmlDocument();
                        d.Load(file);
                        doc = d; docFile = file; docTime = time;
                    }
                    return doc;
                }
            }
        }
    }
}
