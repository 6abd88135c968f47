/*
 * Parses a CSV table into objects of type T keyed by the first column, setting each field named in
 * the header to that cell's text.
 */
using System;
using System.Collections.Generic;

public class TemplateData<T> where T : new()
{
    Dictionary<string, T> templates = new Dictionary<string, T>();

    #region 解析
    // CSV: the header row names the fields, the first column is the ID.
    public TemplateData(string csv)
    {
        string[] lines = csv.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string[] fields = lines[0].Split(',');
        for (int row = 1; row < lines.Length; row++)
        {
            string[] values = lines[row].Split(',');
            T template = new T();
            for (int i = 0; i < fields.Length; i++)
            {
                // Each header name must match a public string field of T, and a row with fewer
                // cells than the header throws.
                typeof(T).GetField(fields[i]).SetValue(template, values[i]);
            }
            // A repeated ID keeps the later row.
            templates[values[0]] = template;
        }
    }
    #endregion

    public T GetTemplate(string id)
    {
        return templates[id];
    }
}
