/*
 * Loads a text asset from Resources and splits it into rows on newlines and cells on tabs,
 * exposing the result as a list of string lists. If the asset is not found, init never runs and
 * data stays null.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSVReader {
    private List<List<string>> _data;
    private string _text;

    public CSVReader(string assetName)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(assetName);
        if (textAsset != null)
        {
            _text = textAsset.text;
            init();
        }
    }

    public List<List<string>> data
    {
        get
        {
            return _data;
        }
    }

    private void init()
    {
        // A trailing newline in the file yields a last row holding one empty cell.
        string[] lines = _text.Split('\n');
        _data = new List<List<string>>();
        for (int i = 0; i < lines.Length; i++)
        {
            string[] objects = lines[i].Split('\t');
            _data.Add(new List<string>());
            for (int j = 0; j < objects.Length; j++)
            {
                _data[i].Add(objects[j]);
                int lastindex;
                while ((lastindex = _data[i][j].LastIndexOf("\n")) >= 0)
                {
                    _data[i][j] = _data[i][j].Substring(0, lastindex);
                }
                // Cuts the cell at its last carriage return until none remain, so everything from
                // the first \r on is dropped, turning "abc\r" into "abc".
                while ((lastindex = _data[i][j].LastIndexOf("\r")) >= 0)
                {
                    _data[i][j] = _data[i][j].Substring(0, lastindex);
                }
            }
        }
        for (int i = 0; i < _data.Count; i++)
        {
            for (int j = 0; j < _data[i].Count; j++)
            {
                // Runs after all splitting, so a backslash followed by n or t in the file becomes
                // a real newline or tab inside the cell without creating extra rows or cells.
                _data[i][j] = _data[i][j].Replace("\\n", "\n");
                _data[i][j] = _data[i][j].Replace("\\t", "\t");
            }
        }
    }
}
