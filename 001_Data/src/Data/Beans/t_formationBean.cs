using UnityEngine;

namespace Data.Beans
{
    /// <summary>
    /// T_formation 二十六、t_formation编队
    /// </summary>
    public class t_formationBean
    {
        /// <summary>
        /// t_formation编队
        /// </summary>
        private int m_t_id;

        /// <summary>
        /// t_formation编队
        /// </summary>
        public int t_id
        {
            get { return m_t_id; }
            set { m_t_id = value; }
        }

        /// <summary>
        /// 宽()
        /// </summary>
        private int m_width;

        /// <summary>
        /// 宽()
        /// </summary>
        public int width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        /// <summary>
        /// 长()
        /// </summary>
        private int m_height;

        /// <summary>
        /// 长()
        /// </summary>
        public int height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        /// <summary>
        /// 网格宽度()
        /// </summary>
        private int m_widthBlock;

        /// <summary>
        /// 网格宽度()
        /// </summary>
        public int widthBlock
        {
            get { return m_widthBlock; }
            set { m_widthBlock = value; }
        }

        /// <summary>
        /// 网格长度()
        /// </summary>
        private int m_heightBlock;

        /// <summary>
        /// 网格长度()
        /// </summary>
        public int heightBlock
        {
            get { return m_heightBlock; }
            set { m_heightBlock = value; }
        }

        /// <summary>
        /// 坐标()
        /// </summary>
        public string position { get; set; }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="dis">Dis.</param>
        public void LoadData(DataInputStream dis) {
            // A null stream leaves every field unchanged.
            if(dis != null) {
                // Five ints in order: id, width, height, widthBlock, heightBlock, then position as
                // a string. Swapping width and height reads silently transposes the grid.
                m_t_id = dis.ReadInt();
                m_width = dis.ReadInt();
                m_height = dis.ReadInt();
                m_widthBlock = dis.ReadInt();
                m_heightBlock = dis.ReadInt();
                // Position stays raw text. Nothing here checks it against the width and height
                // values.
                position = dis.ReadUTF();
            }
        }
    }
}
