// Stand-in for the game's server: the config tables the client shows (the shipped abcd.bytes), read row by row
// with the game's own beans, so that costs and times are the same on both sides.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;

namespace GameServer
{
    public static class Tables
    {
        static readonly Dictionary<Type, object> loaded = new Dictionary<Type, object>();

        /// <summary>The rows of a table by their t_id, e.g. Tables.Map&lt;t_buildingBean&gt;().</summary>
        public static Dictionary<int, T> Map<T>() where T : new()
        {
            lock (loaded)
            {
                object map;
                if (loaded.TryGetValue(typeof(T), out map)) return (Dictionary<int, T>)map;
                Dictionary<int, T> rows = new Dictionary<int, T>();
                MethodInfo load = typeof(T).GetMethod("LoadData");
                PropertyInfo id = typeof(T).GetProperty("t_id");
                using (ZipFile zip = new ZipFile(Path.Combine(AppContext.BaseDirectory, "ResEx", "Android", "abcd.bytes")))
                {
                    zip.Password = "123456";
                    ZipEntry entry = zip.GetEntry(typeof(T).Name + ".bytes");
                    MemoryStream ms = new MemoryStream();
                    if (entry != null)
                    {
                        using (Stream s = zip.GetInputStream(entry)) s.CopyTo(ms);
                    }
                    ms.Position = 0;
                    DataInputStream dis = new DataInputStream(ms);
                    while (dis.Available() != 0)
                    {
                        T row = new T();
                        load.Invoke(row, new object[] { dis });
                        rows[(int)id.GetValue(row)] = row;
                    }
                }
                loaded[typeof(T)] = rows;
                return rows;
            }
        }

        /// <summary>A t_anything value.</summary>
        public static int Any(int id)
        {
            Data.Beans.t_anythingBean row;
            return Map<Data.Beans.t_anythingBean>().TryGetValue(id, out row) ? row.value : 0;
        }
    }
}
