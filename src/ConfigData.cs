using System.Collections.Generic;

/// <summary>
/// 配置数据类
/// </summary>
public class ConfigData
{
    //存储所有的数据
    public Dictionary<string, Dictionary<string, string>> dataDic;

    /// <summary>
    /// 传入文本数据  解析并且存储
    /// </summary>
    /// <param name="text"></param>
    public ConfigData(string text)
    {
        //初始化
        dataDic = new Dictionary<string, Dictionary<string, string>>();

        //把数据一行一行切割来处理
        string[] lineDatas = text.Split('\n');

        //第一行是数据类型
        string[] typeDatas = lineDatas[0].Trim().Split('\t');

        //第二行数据丢弃

        //从第三行开始是数据
        for (int i = 2; i < lineDatas.Length; i++)
        {
            //把每一行的数据在通过\t切分  得到这一行的每一个数据
            string[] dataArray = lineDatas[i].Trim().Split('\t');

            // Row 0 names the columns, row 1 is skipped and data starts at row 2. Each row is
            // keyed by its first column, so a repeated ID, or a second blank line, throws from
            // Add. A row with more cells than the header throws on typeDatas[j].
            Dictionary<string, string> tempDic = new Dictionary<string, string>();
            //通过数据类型 和 数据一一对应 —— 存储到一行的字典（key变量名  value 数据值）
            for (int j = 0; j < dataArray.Length; j++)
            {
                //--------------------------------------------------------------------  
                //我们目前 把所有的数据 都当做字符串处理
                //    虽然我们可能一会用int 一会用Vector3 但是 我们全部当做string处理
                //这样我们在扩展配置表的时候   就不用考虑复杂的数据类型了
                //只需要在使用具体数据的时候，使用正确的数据 进行 类型转换就行了
                //--------------------------------------------------------------------
                tempDic.Add(typeDatas[j], dataArray[j]);
            }
            //最后把一行装好的数据 存储到总的字典中
            //以第一列的数据作为key         用ID作为key
            dataDic.Add(dataArray[0], tempDic);
        }


    }

    /// <summary>
    /// 根据ID获取具体的desk数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetOneById(string id)
    {
        // An unknown id returns null rather than throwing, so callers must check.
        if (dataDic.ContainsKey(id))
        {
            return dataDic[id];
        }
        return null;
    }
}
