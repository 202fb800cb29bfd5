/*
 * Reads a CSV text asset from Resources and splits it into a header row and data lines. Read must
 * be called first, since it fills the line list that GetLines and GetLine return.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSVReader
{
    TextAsset m_Asset;
    List<string> m_Lines = new List<string>();

    public CSVReader(TextAsset _asset)
    {
        m_Asset = _asset;
    }

    public static CSVReader Open(string _path)
    {
        return new CSVReader(Resources.Load(_path) as TextAsset);
    }

	public List<string> Read()
    {
        m_Lines.Clear();
        string _content = m_Asset.text;
        // Trimming and removing carriage returns normalises line ends. The appended newline makes
        // Split leave a trailing empty entry, so "a\nb" yields "a", "b" and "".
        _content = _content.Trim().Replace("\r", string.Empty) + "\n";
        m_Lines.AddRange(_content.Split('\n'));
        string _header = m_Lines[0];
        m_Lines.RemoveAt(0);
        return new List<string>(_header.Split(','));
    }

	// CSVの全ラインを取得するメソッド
    public List<string> GetLines()
    {
        return m_Lines;
    }

	// CSVでインデックスを指定して、ラインを取得する
    public string GetLine(int _index)
    {
        if (_index < 0 || _index >= m_Lines.Count)
            return null;
        return m_Lines[_index];
    }
}
