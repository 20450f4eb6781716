// Replacement for the suite's settings reader, which this repository does not hold: a file of
// name=value lines, each value kept as written.
using System.Collections.Generic;
using System.IO;

namespace VSDSupport
{
public class VisualConfigFile
{
    private Dictionary<string, string> values = new Dictionary<string, string>();

    //Reads every name=value line of the file; a missing file throws.
    public void Load(string path)
    {
        foreach (string line in File.ReadAllLines(path))
        {
            int equals = line.IndexOf('=');
            if (equals > 0)
                values[line.Substring(0, equals)] = line.Substring(equals + 1);
        }
    }

    public string GetValue(string name)
    {
        return values[name];
    }
}
}
