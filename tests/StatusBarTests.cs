/*
 * Reads the status bar panels after timer ticks to check the language texts, the time and particle
 * count at a held show time, the view size and the restart of a show whose particles have run out.
 * Times are set through At or the player's currentTime while paused, where GetShowTime keeps them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public unsafe class StatusBarTests
{
    [Fact]
    public void Opens_with_the_configured_language_and_needs_visual_cfg()
    {
        using (Viewer viewer = new Viewer("0 1000 5 7\n"))
        {
            viewer.Tick();
            string[] panels = viewer.StatusBar;
            Assert.StartsWith("Time: ", panels[0]);
            Assert.StartsWith("Number of Particles: ", panels[1]);
            Assert.StartsWith("Window Size: ", panels[2]);
        }

        // An APPDATA of a new empty directory leaves the viewer no settings file, and the
        // constructor is expected to fail with an IOException.
        string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        Assert.ThrowsAny<IOException>(() => new Viewer("0 1000 5 7\n", empty));
    }

    [Fact]
    public void Each_tick_shows_time_particles_and_view_size_that_follows_a_resize()
    {
        using (Viewer viewer = new Viewer("0 100000 5 7\n50000 80000 100 0\n"))
        {
            viewer.Form.ClientSize = new Size(500, 300);
            // At 75500 ms both effects are live: 5 + 7 from the first and 100 + 0 from the second
            // give 112 particles.
            viewer.At(75500);
            viewer.Tick();
            // The client height less the toolbar row holding Play and the status bar, as
            // ViewHeight computes; the player is given the same size.
            int viewHeight = 300 - viewer.Button("Play").Parent.Height - viewer.Form.Controls.OfType<StatusBar>().Single().Height;
            Assert.Equal(new[] { "Time: 01:15:15", "Number of Particles: 112", "Window Size: (500," + viewHeight + ")" }, viewer.StatusBar);
            Assert.Equal("view size 500x" + viewHeight, viewer.LastPrinted("view size"));
        }
    }

    [Fact]
    public void When_particles_run_out_the_clock_hides_and_after_50_empty_ticks_in_a_row_the_show_restarts()
    {
        using (Viewer viewer = new Viewer("0 1000 5 7\n"))
        {
            viewer.At(500);
            viewer.Tick();
            // Past the effect's end at 1000 ms no particles are live; the paused state keeps this
            // time from the real clock.
            viewer.Player->currentTime = 2000;
            viewer.Tick();
            Assert.Equal(new[] { "Time: 00:00:00", "Number of Particles: 0" }, viewer.StatusBar.Take(2));

            viewer.Tick(30);
            // A tick with live particles between empty ones ends the run, so the 30 ticks above
            // don't count toward a restart.
            viewer.Player->currentTime = 500;
            viewer.Tick();
            Assert.Equal("Time: 00:00:15", viewer.StatusBar[0]);
            viewer.Player->currentTime = 2000;
            viewer.Tick();
            // One empty tick plus 49 more make 50 and the time is still held; the next tick puts
            // it back to 0.
            viewer.Tick(49);
            Assert.Equal(2000, viewer.Player->currentTime);
            viewer.Tick();
            Assert.Equal(0, viewer.Player->currentTime);

            viewer.Player->currentTime = 500;
            viewer.Tick();
            Assert.Equal("Time: 00:00:15", viewer.StatusBar[0]);
        }
    }
}
