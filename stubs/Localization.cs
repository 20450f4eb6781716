// Replacement for the suite's localization library, which this repository does not hold: the texts of
// one language come from <messageFileName>.<language>.txt beside the program, one key=text a line.
using System;
using System.IO;
using VSDSupport;

namespace Localization.SDLocalization
{
public class MsgTexts
{
    public string messageFileName;
    private VisualConfigFile texts = new VisualConfigFile();

    //Loads the texts of the named language.
    public void language(string name)
    {
        texts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, messageFileName + "." + name + ".txt"));
    }

    public string getMessage(string key)
    {
        return texts.GetValue(key);
    }
}

public class IconSet
{
    public string CurrentIconSet;
}
}
