/*
 * Reads t_guardTroopBean.bytes from the archive through ConfLoader and indexes each row twice: in
 * a list by file order and in a dictionary by t_id. The getters return these same collections, so
 * callers see later reloads and can also change them.
 */
using System;
using System.Collections.Generic;
using Data.Beans;

namespace Data.Containers
{
    public class t_guardTroopContainer
    {
        /** bean列表 **/
        private List<t_guardTroopBean> list = new List<t_guardTroopBean>();
        /** 以配置id为索引对象bean map **/
        private Dictionary<int, t_guardTroopBean> map = new Dictionary<int, t_guardTroopBean>();

        public List<t_guardTroopBean> getList()
        {
            return list;
        }

        public Dictionary<int, t_guardTroopBean> getMap()
        {
            return map;
        }

        /// <summary>
        /// 从二进制文件载入
        /// </summary>
        public void loadDataFromBin()
        {
            list.Clear();
            map.Clear();

            System.IO.Stream stream = SingletonTemplate<ConfLoader>.Singleton.getStreamByteName(typeof(t_guardTroopBean).Name + ".bytes");
            if (stream != null)
            {
                DataInputStream dis = new DataInputStream(stream);
                try
                {
                    while (dis.Available() != 0)
                    {
                        t_guardTroopBean p = new t_guardTroopBean();
                        p.LoadData(dis);
                        list.Add(p);
                        // A duplicate t_id makes Add throw after the list has already taken the
                        // row. The list then ends one entry longer than the map, and the remaining
                        // rows are skipped.
                        map.Add(p.t_id, p);
                    }
                }
                catch (Exception ex)
                {
                    Logger.err("import data error: " + ex.ToString());
                }
                // Runs both after success and after a caught error, so the stream is closed either
                // way.
                dis.Close();
                stream.Dispose();
            }
            else
            {
                Logger.err("找不到配置数据：" + typeof(t_guardTroopBean).Name + ".bytes");
            }
        }
    }
}
