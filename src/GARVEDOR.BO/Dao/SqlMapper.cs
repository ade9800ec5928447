/*
 * Runs SQL statements kept as XML under App_Data/sql against MySQL. Command looks a statement up
 * by id in the shared, reloadable cache from Statements and renders its conditional and included
 * parts. It then splices $name$ text, binds #name# values as numbered parameters and may append a
 * limit. Get maps result rows onto T by column name, and Save returns the affected row count; each
 * call opens and disposes its own connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Hosting;
using System.Xml.Linq;
using MySqlConnector;

namespace GARVEDOR.Dao
{
    /// <summary>
    /// App_Data/sql/*.xml 의 statement 를 실행한다. #name# 는 파라미터, $name$ 는 SQL 문자열,
    /// isNotEmpty/isEmpty 는 값이 있을 때/없을 때만 남는다. include refid 는 다른 statement 를 끼워 넣는다. pagenum, pagerowsize 가 있으면 limit 를 붙인다.
    /// </summary>
    public class SqlMapper
    {
        /// <summary>
        /// Shared by every instance and reloaded when any XML file is newer than loaded, the newest
        /// write time seen at the last load.
        /// </summary>
        static Dictionary<string, XElement> statements;
        static DateTime loaded;

        static Dictionary<string, XElement> Statements()
        {
            string dir = HostingEnvironment.MapPath("~/App_Data/sql");
            var files = Directory.GetFiles(dir, "*.xml");
            // Write times are read on every call, before the lock, so a file saved with a newer
            // time is picked up by the next statement run.
            DateTime last = files.Max(f => System.IO.File.GetLastWriteTimeUtc(f));
            lock (typeof(SqlMapper))
            {
                if (statements == null || last > loaded)
                {
                    // Ids must be unique across all files: ToDictionary throws on a duplicate and
                    // on a statement without an id.
                    statements = files.SelectMany(f => XDocument.Load(f).Root.Elements("statement"))
                        .ToDictionary(e => (string)e.Attribute("id"));
                    loaded = last;
                }
                return statements;
            }
        }

        /// <summary>
        /// A scalar parameter is returned for every name, so Get&lt;T&gt;("x", 5) binds 5 to each
        /// #name# in the statement.
        /// </summary>
        static object Value(object param, string name)
        {
            if (param == null) return null;
            if (param is Hashtable) return ((Hashtable)param)[name];
            var t = param.GetType();
            if (t.IsPrimitive || param is string || param is DateTime || param is decimal) return param;
            var p = t.GetProperty(name);
            return p == null ? null : p.GetValue(param);
        }

        static bool Has(object param, string name)
        {
            var v = Value(param, name);
            // Empty strings count as absent, but 0 and false count as present.
            return v != null && v.ToString() != "";
        }

        static void Render(Dictionary<string, XElement> all, XElement e, object param, StringBuilder sb)
        {
            foreach (var n in e.Nodes())
            {
                var x = n as XElement;
                if (x == null) { sb.Append(n is XText ? ((XText)n).Value : ""); continue; }
                if (x.Name == "include") { Render(all, all[(string)x.Attribute("refid")], param, sb); continue; }
                bool has = Has(param, (string)x.Attribute("property"));
                // Any element other than include and isNotEmpty renders only when its property is
                // absent, which is how isEmpty behaves.
                if (x.Name == "isNotEmpty" ? has : !has) Render(all, x, param, sb);
            }
        }

        MySqlCommand Command(MySqlConnection con, string id, object param)
        {
            var sb = new StringBuilder();
            var all = Statements();
            Render(all, all[id], param, sb);
            // $name$ is spliced as raw text before #name# parameters are bound; a missing value
            // becomes an empty string.
            string sql = Regex.Replace(sb.ToString(), @"\$(\w+)\$", m => Convert.ToString(Value(param, m.Groups[1].Value)));
            var cmd = con.CreateCommand();
            int i = 0;
            sql = Regex.Replace(sql, @"#(\w+)#", m =>
            {
                // Placeholders are numbered in order of appearance, so #a# used twice yields @p0
                // and @p1 with the same value; null binds DBNull.
                string pn = "@p" + i++;
                cmd.Parameters.AddWithValue(pn, Value(param, m.Groups[1].Value) ?? DBNull.Value);
                return pn;
            });
            // Only Hashtable parameters get paging: pagenum 3 with pagerowsize 20 appends limit
            // 40,20.
            if (param is Hashtable && Has(param, "pagenum") && Has(param, "pagerowsize"))
            {
                long size = Convert.ToInt64(Value(param, "pagerowsize"));
                sql += " limit " + ((Convert.ToInt64(Value(param, "pagenum")) - 1) * size) + "," + size;
            }
            cmd.CommandText = sql;
            return cmd;
        }

        static MySqlConnection Open()
        {
            var con = new MySqlConnection(ConfigurationManager.ConnectionStrings["garvedor"].ConnectionString);
            con.Open();
            return con;
        }

        public List<T> Get<T>(string id, object param)
        {
            var list = new List<T>();
            using (var con = Open())
            using (var r = Command(con, id, param).ExecuteReader())
            {
                var t = typeof(T);
                bool scalar = t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime);
                while (r.Read())
                {
                    // A scalar T reads only the first column of each row.
                    if (scalar) { list.Add((T)To(r.GetValue(0), t)); continue; }
                    T row = Activator.CreateInstance<T>();
                    for (int c = 0; c < r.FieldCount; c++)
                    {
                        var p = t.GetProperty(r.GetName(c), System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                        // Column names match properties case-insensitively; NULL columns and
                        // columns without a writable property leave the default.
                        if (p != null && p.CanWrite && !r.IsDBNull(c)) p.SetValue(row, To(r.GetValue(c), p.PropertyType));
                    }
                    list.Add(row);
                }
            }
            return list;
        }

        static object To(object v, Type t)
        {
            if (v == null || v is DBNull) return null;
            // Nullable targets convert to their underlying type; ChangeType rounds a decimal 2.5
            // into an int as 2.
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt32(v));
            if (t == typeof(string) && v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss");
            return Convert.ChangeType(v, t);
        }

        public int Save(string id, object param)
        {
            using (var con = Open()) return Command(con, id, param).ExecuteNonQuery();
        }

        public int Save<T>(string id, T row)
        {
            return Save(id, (object)row);
        }
    }
}
