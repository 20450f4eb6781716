/*
 * Clicks the toolbar's Play, Pause, Stop, ResetCamera and Snapshot buttons through Viewer and
 * checks the player's state and clock, the status bar, the printed camera pose and the saved
 * bitmap. Snapshot needs AnswerDialog armed before the click, since the save dialog blocks until
 * it is answered.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public unsafe class ToolbarTests
{
    private const string Show = "0 100000 5 7\n";

    [Fact]
    public void Play_plays_on_from_a_pause_and_ends_a_loop_and_does_nothing_while_playing()
    {
        using (Viewer viewer = new Viewer(Show))
        {
            // Play from a pause at 5000 ms plays on from there: Play sets the clock's start to now
            // minus 5000, so the next tick reads a little over 5000.
            viewer.At(5000);
            viewer.Click("Play");
            viewer.Tick();
            Assert.Equal(1, viewer.Player->state);
            Assert.InRange(viewer.Player->currentTime, 5000, 6000);

            // While playing, the player reads its time from the real clock, so zeroing the field
            // changes nothing; a second Play must not restart the clock, or the tick would read
            // near 0.
            viewer.Player->currentTime = 0;
            viewer.Click("Play");
            viewer.Tick();
            Assert.InRange(viewer.Player->currentTime, 5000, 6000);

            // While looping, Play is expected to leave the state at 2 and refreshActive true.
            viewer.Player->state = 2;
            viewer.Click("Play");
            Assert.Equal(2, viewer.Player->state);
            Assert.True((bool)viewer.Field("refreshActive"));
        }
    }

    [Fact]
    public void Pause_holds_the_clock_only_while_playing()
    {
        using (Viewer viewer = new Viewer(Show))
        {
            viewer.Click("Pause");
            Assert.Equal(3, viewer.Player->state);
            // Paused, the set time is held, so the tick shows 75500 ms as 01:15:15.
            viewer.Player->currentTime = 75500;
            viewer.Tick();
            Assert.Equal("Time: 01:15:15", viewer.StatusBar[0]);

            // Pause acts only from the playing state; a looping player stays at 2.
            viewer.Player->state = 2;
            viewer.Click("Pause");
            Assert.Equal(2, viewer.Player->state);
        }
    }

    [Fact]
    public void Stop_puts_the_clock_back_to_the_start_paused()
    {
        using (Viewer viewer = new Viewer(Show))
        {
            viewer.Player->currentTime = 75500;
            viewer.Click("Stop");
            // After Stop the player is paused and the ticks show a clock of zero.
            viewer.Tick(3);
            Assert.Equal(3, viewer.Player->state);
            Assert.Equal("Time: 00:00:00", viewer.StatusBar[0]);
        }
    }

    [Fact]
    public void ResetCamera_puts_a_moved_camera_back()
    {
        using (Viewer viewer = new Viewer(Show))
        {
            // Moves the camera through the player directly, then expects the printed pose to be
            // the start pose again.
            viewer.Player->RotateCamera(10, 20, 30);
            viewer.Player->TranslateCamera(1, 2, 3);
            viewer.Click("ResetCamera");
            Assert.Equal("camera position (0, 733.3, -2414.2) rotation (0, 0, 0)", viewer.LastPrinted("camera"));
        }
    }

    [Fact]
    public void Snapshot_saves_a_bitmap_of_the_view_size_under_the_chosen_name_and_nothing_when_cancelled()
    {
        using (Viewer viewer = new Viewer(Show))
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
            // Arms the answer before the click, because ShowDialog holds the test until the dialog
            // closes.
            AnswerDialog(file, "Save");
            viewer.Click("Snapshot");
            // The saved bitmap must have the size last given to the player.
            using (Bitmap snapshot = new Bitmap(file))
                Assert.Equal("view size " + snapshot.Width + "x" + snapshot.Height, viewer.LastPrinted("view size"));

            string cancelled = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
            // Cancelling must leave the chosen name unwritten.
            AnswerDialog(cancelled, "Cancel");
            viewer.Click("Snapshot");
            Assert.False(File.Exists(cancelled));
        }
    }

    // Once the file dialog opens, types the file name into it and clicks the named button.
    private static void AnswerDialog(string fileName, string button)
    {
        // A Windows Forms timer, whose ticks still run while the modal dialog keeps its own
        // message loop.
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            // Takes the last open form titled Save As as the dialog; until it shows, each tick
            // finds nothing and waits 100 ms more.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == "Save As");
            if (dialog != null)
            {
                // Disposing stops the timer, so the dialog is answered once.
                timer.Dispose();
                // The file name goes into whichever control of the dialog has the focus.
                dialog.ActiveControl.Text = fileName;
                dialog.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            }
        };
        timer.Start();
    }
}
