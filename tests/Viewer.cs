using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using PyroGear_Fireworks.PlayerEngine;
using TestViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens the viewer as Program makes it, on a show file of the test's own, and reaches into it as a user
// sees it: the status bar, the toolbar's buttons and what the engine stand-in prints.
public sealed unsafe class Viewer : IDisposable
{
    public readonly Form1 Form;
    private readonly StringWriter output = new StringWriter();

    public Viewer(string show, string appData = null)
    {
        Environment.SetEnvironmentVariable("APPDATA", appData ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppData"));
        string showFile = Path.GetTempFileName();
        File.WriteAllText(showFile, show);
        Console.SetOut(output);
        Form = Program.CreateForm(new[] { showFile });
        Form.Show();
    }

    // Reads Form1's player field with IL: Mono's reflection returns what a pointer field points at.
    public ShowPlayer* Player
    {
        get
        {
            DynamicMethod read = new DynamicMethod("player", typeof(IntPtr), new[] { typeof(Form1) }, typeof(Form1));
            ILGenerator il = read.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, typeof(Form1).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance));
            il.Emit(OpCodes.Ret);
            return (ShowPlayer*)(IntPtr)read.Invoke(null, new object[] { Form });
        }
    }

    public object Field(string name)
    {
        return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
    }

    public object Call(string name, params object[] arguments)
    {
        return typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, arguments);
    }

    public void Tick(int times = 1)
    {
        for (int i = 0; i < times; i++)
            Call("timer1_Tick", Form, EventArgs.Empty);
    }

    // Pauses the show at the given time.
    public void At(int milliseconds)
    {
        Player->Pause();
        Player->currentTime = milliseconds;
    }

    public string[] StatusBar
    {
        get { return Form.Controls.OfType<StatusBar>().Single().Panels.Cast<StatusBarPanel>().Select(p => p.Text).ToArray(); }
    }

    public Button Button(string caption)
    {
        return Form.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == caption);
    }

    // Clicks a toolbar button as the mouse does: its buttons take no focus, so PerformClick ignores them.
    public void Click(string caption)
    {
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Button(caption), new object[] { EventArgs.Empty });
    }

    public string LastPrinted(string start)
    {
        return output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Last(l => l.StartsWith(start));
    }

    public void Dispose()
    {
        Form.Close();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
    }
}
