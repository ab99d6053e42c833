/*
 * Stores pairs of an integer and a time as text lines in a folder under the app's persistent data
 * path, and reads them back. Writing turns the two lists into lines such as "l 3 t 1.5". Reading
 * parses either such a file or an in-memory string with the same character scan and appends to the
 * caller's lists, which are not cleared first. The i-th entries of the two lists belong together,
 * so writing needs timeList to be at least as long as lineList.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class FileHandler
{
    /// <summary>
    /// The leading and trailing slashes let this be placed directly between persistentDataPath and
    /// a bare file name.
    /// </summary>
    private static string directory = "/CYTEBEX_MUSIC/";

    /// <summary>
    /// Получить путь, в котором хранятся данные
    /// </summary>
    /// <returns></returns>
    public static string GetPath()
    {
        return Application.persistentDataPath + directory;
    }

    /// <summary>
    /// Записать данные в файл
    /// </summary>
    /// <param name="path"></param>
    /// <param name="lineList"></param>
    /// <param name="timeList"></param>
    public static void WriteDataToFile(string path, List<int> lineList, List<float> timeList)
    {
        // The folder is created first because File.WriteAllLines does not create missing
        // directories.
        string folder = Application.persistentDataPath + directory;
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }

        List<string> stringList = new List<string>();
        // Writes one line per lineList entry; any times beyond lineList.Count are ignored.
        for (int i = 0; i < lineList.Count; i++)
        {
            // Times are written and read with the invariant format ("1.5"), whatever the device's
            // decimal mark.
            stringList.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "l {0} t {1}", lineList[i], timeList[i]));
        }

        // WriteAllLines replaces any existing file of the same name.
        File.WriteAllLines(folder + path, stringList.ToArray());
        // Sets the modification time to midnight of the current day, so files saved on the same
        // day share one timestamp.
        File.SetLastWriteTime(folder + path, System.DateTime.Today);
    }

    /// <summary>
    /// Скопировать данные из файла в список
    /// </summary>
    /// <param name="path"></param>
    /// <param name="linesList"></param>
    /// <param name="timeList"></param>
    /// <returns></returns>
    public static bool CopyDataToList(string path, List<int> linesList, List<float> timeList)
    {
        string folder = Application.persistentDataPath + directory;
        // A missing file logs a warning and returns false, leaving both lists untouched; true
        // means the file was read.
        if (!File.Exists(folder + path))
        {
            Debug.LogWarning(string.Format("File {0} don't exist", path));
            return false;
        }
        string[] arrLine = File.ReadAllLines(folder + path);
        foreach (var line in arrLine)
        {
            // Every character is scanned. An 'l' starts an integer read that collects non-space
            // characters up to the next 't'. A 't' starts a time read that takes every non-space
            // character to the end of the line. For "l 3 t 1.5" this adds 3 and 1.5f, and a line
            // with neither letter adds nothing.
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == 'l')
                {
                    string lineStr = string.Empty;
                    for (int j = i + 1; j < line.Length; j++)
                    {
                        if (line[j] == 't')
                        {
                            break;
                        }
                        if (line[j] != ' ')
                        {
                            lineStr += line[j];
                        }
                    }
                    // int.Parse throws on an empty or non-numeric field, such as an 'l' directly
                    // followed by 't'.
                    linesList.Add(int.Parse(lineStr));
                   
                }
                if (line[i] == 't')
                {
                    string timeStr = string.Empty;
                    for (int j = i + 1; j < line.Length; j++)
                    {
                        if (line[j] != ' ')
                        {
                            timeStr += line[j];
                        }
                    }
                    timeList.Add(float.Parse(timeStr, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Скопировать данные из строки в список
    /// </summary>
    /// <param name="dataStr"></param>
    /// <param name="linesList"></param>
    /// <param name="timeList"></param>
    public static void CopyDataFromStringToList(string dataStr, List<int> linesList, List<float> timeList)
    {
        List<string> stringList = new List<string>();
        string currentLine = string.Empty;
        // Splits the text on '\n' by hand; empty lines between breaks are kept and simply yield no
        // entries.
        for (int i = 0; i < dataStr.Length; i++)
        {
            if(dataStr[i] != '\n')
            {
                currentLine += dataStr[i];
            }
            else
            {
                stringList.Add(currentLine);
                currentLine = string.Empty;
            }

        }
        // Text after the last '\n' is kept as a final line, so input without a trailing newline
        // still yields its last entry.
        if (currentLine != string.Empty)
        {
            stringList.Add(currentLine);
        }
        // Same scan as CopyDataToList: 'l' reads an integer up to the next 't', and 't' reads the
        // rest of the line as an invariant-culture float.
        foreach (var line in stringList)
        {
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == 'l')
                {
                    string lineStr = string.Empty;
                    for (int j = i + 1; j < line.Length; j++)
                    {
                        if (line[j] == 't')
                        {
                            break;
                        }
                        if (line[j] != ' ')
                        {
                            lineStr += line[j];
                        }
                    }
                    linesList.Add(int.Parse(lineStr));

                }
                if (line[i] == 't')
                {
                    string timeStr = string.Empty;
                    for (int j = i + 1; j < line.Length; j++)
                    {
                        if (line[j] != ' ')
                        {
                            timeStr += line[j];
                        }
                    }
                    timeList.Add(float.Parse(timeStr, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
