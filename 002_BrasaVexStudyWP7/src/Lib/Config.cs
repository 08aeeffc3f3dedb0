using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BrasaVex.Study.Lib
{
    /// <summary>
    /// 作息配置(cyletra_config)
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 构建配置
        /// </summary>
        /// <param name="config">cyletra_config节点</param>
        public Config(XElement config)
        {
            ClassLength = int.Parse(config.Element("classLength").Value);

            // Index n holds today's start of period n; index 0 is unused.
            List<DateTime> classStart = new List<DateTime> { DateTime.Today };
            foreach (XElement startTime in config.Element("classStart").Elements("startTime"))
            {
                classStart.Add(DateTime.Today.Add(TimeSpan.Parse(startTime.Value)));
            }
            ClassStart = classStart.ToArray();

            KeyWords = config.Element("keyWords").Elements("word").Select(word => word.Value).ToList();
        }

        /// <summary>
        /// 每小节时长(分钟)
        /// </summary>
        public int ClassLength { get; private set; }

        /// <summary>
        /// 各小节开始时间，下标为小节序号
        /// </summary>
        public DateTime[] ClassStart { get; private set; }

        /// <summary>
        /// 关键词列表
        /// </summary>
        public List<string> KeyWords { get; private set; }
    }
}
