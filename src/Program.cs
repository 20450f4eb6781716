using System;
using System.Windows.Forms;

namespace TestViewer
{
public class Program
{
    //The main entry point: plays the show file named by the first argument.
    [STAThread]
    static void Main(string[] args)
    {
        Application.Run(CreateForm(args));
    }

    //Makes the main window for the show file named by the first argument.
    public static Form1 CreateForm(string[] args)
    {
        Form1 form = new Form1();
        form.showFileName = args[0];
        return form;
    }
}
}
