// Stand-in for the framework's keyboard device, which this repository does not hold: it reads the keys
// held now from the X display (libX11's XQueryKeymap) and answers for the Windows virtual key codes
// that the viewer asks for. Key messages are not used: Mono's don't pair each numeric keypad key-down
// with its key-up, so keys would stick.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PyroGear_Framework.Hardware
{
public unsafe struct Keyboard
{
    private IntPtr display;
    // One bit a key, by X key code, as XQueryKeymap returns them.
    private fixed byte keys[32];

    [DllImport("libX11")]
    private static extern IntPtr XOpenDisplay(IntPtr name);

    [DllImport("libX11")]
    private static extern int XCloseDisplay(IntPtr display);

    [DllImport("libX11")]
    private static extern int XQueryKeymap(IntPtr display, byte* keys);

    [DllImport("libX11")]
    private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);

    //Makes a keyboard on the display named by DISPLAY.
    public static Keyboard* Create()
    {
        Keyboard* keyboard = (Keyboard*)Marshal.AllocHGlobal(sizeof(Keyboard));
        *keyboard = new Keyboard();
        keyboard->display = XOpenDisplay(IntPtr.Zero);
        return keyboard;
    }

    public static void Release(Keyboard* keyboard)
    {
        XCloseDisplay(keyboard->display);
        Marshal.FreeHGlobal((IntPtr)keyboard);
    }

    //Takes a snapshot of the keys held now.
    public void ResetState()
    {
        fixed (byte* held = keys)
            XQueryKeymap(display, held);
    }

    //Tells whether the key was held at the last ResetState.
    public bool IsPressed(int virtualKey)
    {
        // Shift is either Shift key: X's Shift_L and Shift_R.
        if (virtualKey == (int)Keys.ShiftKey)
            return IsHeld(0xffe1) || IsHeld(0xffe2);
        // Page Up and Page Down are X's Prior and Next, and the arrows Left, Up, Right and Down, in the
        // order of the Windows codes; the numeric keypad's digits are KP_0 to KP_9.
        if (virtualKey == (int)Keys.PageUp || virtualKey == (int)Keys.PageDown)
            return IsHeld(0xff55 + virtualKey - (int)Keys.PageUp);
        if (virtualKey >= (int)Keys.Left && virtualKey <= (int)Keys.Down)
            return IsHeld(0xff51 + virtualKey - (int)Keys.Left);
        if (virtualKey >= (int)Keys.NumPad0 && virtualKey <= (int)Keys.NumPad9)
            return IsHeld(0xffb0 + virtualKey - (int)Keys.NumPad0);
        return false;
    }

    private bool IsHeld(int keysym)
    {
        int code = XKeysymToKeycode(display, (IntPtr)keysym);
        return code != 0 && (keys[code / 8] & (1 << (code % 8))) != 0;
    }
}
}
