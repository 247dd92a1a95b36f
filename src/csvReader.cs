using System.Collections.Generic;

/// <summary>
/// Reads a CSV table: the first line names the columns, every other non-blank line becomes one
/// dictionary keyed by those names, each field a trimmed string.
/// </summary>
public class csvReader
{
    public static List<Dictionary<string, object>> Read(string text)
    {
        List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
        if (string.IsNullOrEmpty(text)) return rows;
        string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        string[] header = null;
        foreach (string line in lines)
        {
            if (line.Trim().Length == 0) continue;
            string[] fields = line.Split(',');
            if (header == null)
            {
                header = fields;
                continue;
            }
            Dictionary<string, object> row = new Dictionary<string, object>();
            for (int i = 0; i < header.Length && i < fields.Length; i++)
            {
                row[header[i].Trim()] = fields[i].Trim();
            }
            rows.Add(row);
        }
        return rows;
    }
}
