/*
 * Loads the t_buildBean rows from the config archive and keeps them both in file order and by
 * t_id. loadDataFromBin must run before getList or getMap return anything. Both getters hand back
 * the live collections, not copies.
 */
using System;
using System.Collections.Generic;
using Data.Beans;

namespace Data.Containers
{
    public class t_buildContainer
    {
        /** bean列表 **/
        private List<t_buildBean> list = new List<t_buildBean>();
        /** 以配置id为索引对象bean map **/
        private Dictionary<int, t_buildBean> map = new Dictionary<int, t_buildBean>();

        public List<t_buildBean> getList()
        {
            return list;
        }

        public Dictionary<int, t_buildBean> getMap()
        {
            return map;
        }

        /// <summary>
        /// 从二进制文件载入
        /// </summary>
        public void loadDataFromBin()
        {
            // Clearing first makes a reload replace the previous rows instead of adding to them.
            list.Clear();
            map.Clear();

            System.IO.Stream stream = SingletonTemplate<ConfLoader>.Singleton.getStreamByteName(typeof(t_buildBean).Name + ".bytes");
            if (stream != null)
            {
                DataInputStream dis = new DataInputStream(stream);
                try
                {
                    // Rows are read until the stream is exhausted. A row cut short throws
                    // EndOfStreamException, which is caught below, and the rows read before it are
                    // kept.
                    while (dis.Available() != 0)
                    {
                        t_buildBean p = new t_buildBean();
                        p.LoadData(dis);
                        list.Add(p);
                        map.Add(p.t_id, p);
                    }
                }
                catch (Exception ex)
                {
                    Logger.err("import data error: " + ex.ToString());
                }
                dis.Close();
                stream.Dispose();
            }
            else
            {
                Logger.err("找不到配置数据：" + typeof(t_buildBean).Name + ".bytes");
            }
        }
    }
}
