/*
 * Keeps the item layout table in two forms, the base class lookup and raw text lines, and rewrites
 * its source file when a line is added or changed. InitDataArr or Refresh must fill the raw lines
 * before AddOrModifyLine, because entry 0 is treated as the header. Each save reloads both forms.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

//<summary>
//物件配方: key 为道具生成位置标记 例如gap22 ，value为道具配方文本
//</summary>

public class GameItemEditorData : NewIData
{
    private static GameItemEditorData instance;

    /// <summary>
    /// Entry 0 is the header; with CRLF files every later line keeps a leading "\n".
    /// </summary>
    public List<string> csvDateStringList = new List<string>();

    private GameItemEditorData ( )
    {
        InitData ("NewData/GameItemEditorData");
    }

    public static GameItemEditorData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameItemEditorData();

            }
            return instance;
        }
    }

    public void RefreshData ( )
    {
        InitData ("NewData/GameItemEditorData");
    }

    public int GetPartId (int Id)
    {
        return int.Parse(GetProperty("Id", Id));

    }


    public string GetContent( int Id )
    {

        return GetProperty("Content", Id);

    }

    //重新读取数据
    public void Refresh ( )
    {
        InitData ("NewData/GameItemEditorData");

        InitDataArr();

    }

    public void InitDataArr()
    {
        csvDateStringList.Clear();
        TextAsset binAsset = Resources.Load ("NewData/GameItemEditorData", typeof (TextAsset)) as TextAsset;
        string[] lines = binAsset.text.Split ('\r'); ;
        for(int i = 0; i < lines.Length; i++)
        {
                csvDateStringList.Add(lines[i]);
        }

    }

    //增加或修改一行数据
    public void AddOrModifyLine (string gid, string content)
    {
        bool foundData = false;
        for (int i = 1; i < csvDateStringList.Count; i++)
        {
            string[] splitArr = csvDateStringList[i].Split(',');
            // Matches only lines that start with "\n" and overwrites every match, not just the
            // first; content is written after the first comma exactly as given.
            if(("\n" + gid).Equals(splitArr[0]))
            {
                foundData = true;
                csvDateStringList[i] = "\n" + gid + "," + content;

            }
        }
        if (!foundData)
        {
            csvDateStringList.Add("\n" + gid + "," + content);

        }

        SaveItemEditorDataCSV();
    }

    //导出csv格式字符串，生成csv文件
    public string GetFormatedContent ()
    {
        StringBuilder csvText = new StringBuilder ("Id,Content");
        for (int i = 1; i < csvDateStringList.Count; i++)
        {
            // Putting "\r" before each "\n"-prefixed line restores CRLF endings, e.g. "\n2,b"
            // becomes "\r\n2,b"; the header is fixed and is not taken from entry 0.
            csvText.Append ("\r");
            csvText.Append(csvDateStringList[i]);
        }

        return csvText.ToString ();
    }

    //生成csv文件
    public void SaveItemEditorDataCSV ()
    {
        File.WriteAllText ("Assets/Resources/NewData/GameItemEditorData.csv", GetFormatedContent ());
        Refresh ();
    }
}
