/*
 * Builds the t_sign_inBean table, one bean per row of t_sign_inBean.bytes, held in a list in file
 * order and in a map by t_id. If ConfLoader has not been initialised, the stream is null, an error
 * is logged and both collections stay empty.
 */
using System;
using System.Collections.Generic;
using Data.Beans;

namespace Data.Containers
{
    public class t_sign_inContainer
    {
        /** bean列表 **/
        private List<t_sign_inBean> list = new List<t_sign_inBean>();
        /** 以配置id为索引对象bean map **/
        private Dictionary<int, t_sign_inBean> map = new Dictionary<int, t_sign_inBean>();

        public List<t_sign_inBean> getList()
        {
            return list;
        }

        public Dictionary<int, t_sign_inBean> getMap()
        {
            return map;
        }

        /// <summary>
        /// 从二进制文件载入
        /// </summary>
        public void loadDataFromBin()
        {
            // Emptied before reading, so calling this again reloads the rows rather than
            // duplicating them.
            list.Clear();
            map.Clear();

            System.IO.Stream stream = SingletonTemplate<ConfLoader>.Singleton.getStreamByteName(typeof(t_sign_inBean).Name + ".bytes");
            if (stream != null)
            {
                DataInputStream dis = new DataInputStream(stream);
                try
                {
                    while (dis.Available() != 0)
                    {
                        t_sign_inBean p = new t_sign_inBean();
                        p.LoadData(dis);
                        list.Add(p);
                        // For example, rows with ids 1, 2, 2 produce a list of three and a map of
                        // two, and loading stops at the error.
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
                Logger.err("找不到配置数据：" + typeof(t_sign_inBean).Name + ".bytes");
            }
        }
    }
}
