using System;
using System.Windows.Forms;

namespace TestViewer
{
public partial class Form1
{
    // The show file that Form1_Load plays, handed in by Program.
    public string showFileName;

    //Creates the keyboard and the player for this window, plays the show and starts the timer.
    private unsafe void Form1_Load(System.Object sender, System.EventArgs e)
    {
        this.keyboard = PyroGear_Framework.Hardware.Keyboard.Create();
        this.player = PyroGear_Fireworks.PlayerEngine.ShowPlayer.Create(this.Handle, this.ClientSize.Width, ViewHeight());
        this.player->LoadShow(this.showFileName);
        ResetCamera();
        this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseWheel);
        this.timer1.Start();
    }

    //Gives the player the new size of the view.
    private unsafe void Form1_Resize(System.Object sender, System.EventArgs e)
    {
        if (this.player != null)
        {
            this.player->Resize(this.ClientSize.Width, ViewHeight());
        }
    }

    //Stops the timer and releases the player and the keyboard.
    private unsafe void Form1_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
    {
        this.timer1.Stop();
        PyroGear_Fireworks.PlayerEngine.ShowPlayer.Release(this.player);
        this.player = null;
        PyroGear_Framework.Hardware.Keyboard.Release(this.keyboard);
        this.keyboard = null;
    }

    //Asks for a bitmap file and has the player save the current frame there.
    private unsafe void MakeSnapshot()
    {
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Filter = "Bitmap files (*.bmp)|*.bmp";

        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
            this.player->SaveSnapshot(dialog.FileName);
        }
        dialog.Dispose();
    }

    //The height of the view, which the status bar reports and the player is given.
    private int ViewHeight()
    {
        int clientheight = this.ClientSize.Height;
	    // The toolbar and status bar both take rows inside the client area, so their heights are
	    // taken off to report only the space left for the view.
	    int heightvalue = clientheight - System.Math.Abs (this.ultraToolbarsManager1.Toolbars [0].Height);
	    heightvalue = heightvalue - System.Math.Abs (this.statusBar1.Height);
        return heightvalue;
    }

    //Disposes the form and its components.
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
}
