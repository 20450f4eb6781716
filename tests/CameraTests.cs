using System;
using System.Windows.Forms;
using TestViewer;
using Xunit;

public unsafe class CameraTests
{
    private const string Show = "0 100000 5 7\n";
    /// <summary>
    /// The pose as PrintCamera formats it, with at most one decimal.
    /// </summary>
    private const string Start = "camera position (0, 733.3, -2414.2) rotation (0, 0, 0)";

    /// <summary>
    /// Builds the event arguments with zero clicks and the given wheel delta, then invokes the
    /// Form1 handler named by what.
    /// </summary>
    private static void Mouse(Viewer viewer, string what, MouseButtons button, int x, int y, int delta = 0)
    {
        viewer.Call(what, new MouseEventArgs(button, 0, x, y, delta));
    }

    [Fact]
    public void Left_drag_rotates_right_drag_pans_and_another_button_moves_nothing()
    {
        using (Viewer viewer = new Viewer(Show))
        {
            Mouse(viewer, "OnMouseDown", MouseButtons.Left, 100, 100);
            // A left drag of 10 right and 5 down is expected to add 10.2 to the Y rotation and 5.1
            // to the X rotation; the move after the button is up must change nothing more.
            Mouse(viewer, "OnMouseMove", MouseButtons.Left, 110, 105);
            Mouse(viewer, "OnMouseUp", MouseButtons.Left, 110, 105);
            Mouse(viewer, "OnMouseMove", MouseButtons.None, 150, 150);
            Assert.Equal("camera position (0, 733.3, -2414.2) rotation (5.1, 10.2, 0)", viewer.LastPrinted("camera"));

            viewer.Click("ResetCamera");
            // The same drag with the right button pans instead: X goes from 0 to -51 and Y from
            // 733.3 to 758.8.
            Mouse(viewer, "OnMouseDown", MouseButtons.Right, 100, 100);
            Mouse(viewer, "OnMouseMove", MouseButtons.Right, 110, 105);
            Assert.Equal("camera position (-51, 758.8, -2414.2) rotation (0, 0, 0)", viewer.LastPrinted("camera"));

            viewer.Click("ResetCamera");
            Mouse(viewer, "OnMouseDown", MouseButtons.Middle, 100, 100);
            Mouse(viewer, "OnMouseMove", MouseButtons.Middle, 110, 105);
            Assert.Equal(Start, viewer.LastPrinted("camera"));
        }
    }

    [Fact]
    public void The_wheel_moves_the_camera_along_its_depth()
    {
        using (Viewer viewer = new Viewer(Show))
        {
            // One wheel notch of 120 moves Z by 120, from -2414.2 to -2294.2.
            Mouse(viewer, "OnMouseWheel", MouseButtons.None, 100, 100, 120);
            Assert.Equal("camera position (0, 733.3, -2294.2) rotation (0, 0, 0)", viewer.LastPrinted("camera"));
        }
    }

    [Fact]
    public void Shift_taps_within_20_ticks_add_strength_and_without_shift_a_key_moves_at_strength_1()
    {
        using (Viewer viewer = new Viewer(Show))
        {
            KeyboardControl control = new KeyboardControl();
            Action<bool, bool> update = (shift, pressed) => viewer.Call("UpdateKeyboardControl", control, shift, pressed);

            // The first Shift press sets pressed at strength 1; holding it through the next update
            // clears pressed.
            update(true, true);
            Assert.True(control.pressed);
            Assert.Equal(1, control.strength);
            update(true, true);
            Assert.False(control.pressed);
            // A release and a new press within the delay add one to the strength and set the delay
            // to 20.
            update(true, false);
            update(true, true);
            Assert.Equal(2, control.strength);
            Assert.Equal(20, control.delay);

            // Twenty released updates let the delay run out, so the next press starts again at
            // strength 1.
            for (int i = 0; i < 20; i++)
                update(true, false);
            update(true, true);
            Assert.Equal(1, control.strength);

            // Without Shift a held key stays pressed at strength 1 with no delay.
            update(false, true);
            update(false, true);
            Assert.True(control.pressed);
            Assert.Equal(1, control.strength);
            Assert.Equal(0, control.delay);
        }
    }
}
