/*
 * Parses a comma-separated text resource into a Hashtable keyed by column name and row id, and
 * answers string lookups for the typed subclasses. It can also write the table back over a file.
 * DataTable stays null until InitData or InitDataContent runs. SetProperty edits only memory;
 * SetPropertyToFile rebuilds whole rows from the table under the file's own header.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class NewIData
{
    public Hashtable DataTable;
    private int DataRow;
    public  NewIData ( )
        {}
    protected void InitData(string fileName)
    {
        TextAsset binAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        InitDataContent(binAsset.text);
    }

    protected void InitDataContent(string content)
    {
        //全部数据表
        DataTable = new Hashtable();
        // Splits on '\r' only, so in CRLF files each data line starts with "\n", which the Trim
        // below strips. Example: "Id,Name\r\n1,Sword\r\n" stores Name_1 = Sword and sets DataRow
        // to 1, because the last "\n" line is blank.
        string[] lines = content.Split('\r');
        string[][] data = new string[lines.Length][];
        for (int i = 0; i < lines.Length; i++)
        {
            data[i] = lines[i].Split(',');
        }
        int row = data.Length;
        int col = data[0].Length;
        DataRow = row - 1;
        for (int i = 1; i < data.Length; i++)
        {
            // Blank rows are not counted. Every other row needs as many cells as the header, and a
            // repeated id makes Hashtable.Add throw ArgumentException.
            if (data[i][0] == "\n"||data[i][0]==string.Empty)
            {
                row--;
                DataRow = row - 1;
            }
            else
            {
                string id = data[i][0].Trim();
                for (int j = 1; j < col; j++)
                {
                    // The first column only forms the key; its cells are never stored as values.
                    DataTable.Add(data[0][j] + "_" + id, data[i][j]);
                }
            }
        }
    }

    public int GetDataRow()
    {
        return DataRow;
    }

    protected virtual string GetProperty (string name, int id)
    {
        return GetProperty (name, id.ToString ());
    }

    /// <summary>
    /// An absent key gives string.Empty, so callers cannot tell it apart from an empty cell.
    /// </summary>
    protected virtual string GetProperty (string name, string id)
    {
        string strGetValue = name + "_" + id;
        if (DataTable.ContainsKey (strGetValue))
        {
            return DataTable[strGetValue].ToString ();
        }
        return string.Empty;
    }

    protected virtual void SetProperty (string name, int id, string newValue)
    {
        SetProperty (name, id.ToString (), newValue);
    }

    public virtual void SetProperty (string name, string id, string newValue)
    {
        string strGetValue = name + "_" + id;
        if (DataTable.ContainsKey (strGetValue))
        {
        DataTable[strGetValue] = newValue;
        }
        else
        {
            DataTable.Add(strGetValue, newValue);
        }

    }

    public void SetPropertyToFile( string fileName)
    {
        using FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
        using StreamReader reader = new StreamReader(fs, System.Text.Encoding.UTF8);
        List<string> header = new List<string>(reader.ReadLine().Split(','));
        int length = 0;
        foreach (string key in DataTable.Keys)
        {
            string[] props = key.Split('_');
            // The row count is the largest id found, so every key must have the form name_id with
            // a positive integer id.
            if (int.Parse(props[1]) > length)
            {
                length = int.Parse(props[1]);
            }
        }
        string[][] DataArray = new string[length][];
        for (int m = 0; m < DataArray.Length; m++)
        {
            DataArray[m] = new string[header.Count];
            // Ids without values still get a row, e.g. keys Name_1 and Name_3 write rows 1, 2 and
            // 3.
            DataArray[m][0] = (m + 1).ToString();
        }
        foreach (DictionaryEntry item in DataTable)
        {
            string key = ((string)item.Key).Split('_')[0];
            string id = ((string)item.Key).Split('_')[1];
            string value = (string)item.Value;
            // Every column name in DataTable must be in the file's header; otherwise the index is
            // -1 and the write throws here, before the file is truncated.
            int headIndex = header.IndexOf(key);
            int row = int.Parse(id) - 1;
            DataArray[row][headIndex] = value;
        }
        reader.Close();
        fs.Close();


        FileStream fs1 = new FileStream(fileName, FileMode.Truncate, FileAccess.ReadWrite);
        StreamWriter streamWriter = new StreamWriter(fs1, System.Text.Encoding.UTF8);//写入文件指针
        string headLine = "";
        for (int i = 0; i < header.Count; i++)
        {
            headLine += header[i];
            if(i != header.Count-1)
            {
                headLine += ",";
            }
        }
        // Lines end in '\r' only. InitDataContent reads them back and skips the empty piece after
        // the last '\r'.
        headLine += '\r';
        streamWriter.Write(headLine);
        for (int i = 0; i < DataArray.Length; i++)
        {
            string oneLine = string.Empty;
            for (int j = 0; j < header.Count; j++)
            {
                oneLine+= DataArray[i][j] == null ? string.Empty : DataArray[i][j];
                if(j!= header.Count-1)
                {
                    oneLine += ',';
                }
            }
            oneLine += '\r';
            streamWriter.Write(oneLine);
        }
        streamWriter.Close();
        fs1.Close();
    }

    public void JustInit()
    {

    }
}
