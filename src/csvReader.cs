using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads a CSV table: the first line names the columns, every other non-blank line becomes one
/// dictionary keyed by those names. Whole numbers come back as int, other numbers as float, the
/// rest as trimmed strings.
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
                row[header[i].Trim()] = Value(fields[i].Trim());
            }
            rows.Add(row);
        }
        return rows;
    }

    static object Value(string field)
    {
        int n;
        float f;
        if (int.TryParse(field, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n;
        if (float.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        return field;
    }
}
