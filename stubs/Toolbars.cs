// Replacement for the Infragistics toolbar library, a commercial library that no registry serves, on
// Windows Forms: the manager shows each toolbar in the dock area of its DockedPosition as a row of
// buttons, each with the caption of the manager's tool of the same key, and a click raises ToolClick
// with that tool. Dock areas and buttons never take the keyboard focus.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
public enum DockedPosition
{
    Top = DockStyle.Top,
    Bottom = DockStyle.Bottom,
    Left = DockStyle.Left,
    Right = DockStyle.Right
}

public enum ToolDisplayStyle
{
    ImageAndText
}

public class SharedProps
{
    public string Caption;
    public ToolDisplayStyle DisplayStyle;
}

public abstract class ToolBase
{
    public readonly string Key;
    public readonly SharedProps SharedProps = new SharedProps();

    protected ToolBase(string key)
    {
        Key = key;
    }
}

public class ButtonTool : ToolBase
{
    public ButtonTool(string key) : base(key)
    {
    }
}

public class UltraToolbar
{
    public int DockedColumn;
    public DockedPosition DockedPosition;
    public int DockedRow;
    public string Text;
    public readonly List<ToolBase> Tools = new List<ToolBase>();
    // The dock area that shows the toolbar's row, once the manager has shown it.
    internal Control row;

    public UltraToolbar(string key)
    {
    }

    public int Height
    {
        get { return row == null ? 0 : row.Height; }
    }
}

public class ToolClickEventArgs : EventArgs
{
    public readonly ToolBase Tool;

    public ToolClickEventArgs(ToolBase tool)
    {
        Tool = tool;
    }
}

public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

public class UltraToolbarsManager : Component, ISupportInitialize
{
    private const int RowHeight = 24;

    public int DesignerFlags;
    public Control DockWithinContainer;
    public bool LockToolbars;
    public readonly List<UltraToolbar> Toolbars = new List<UltraToolbar>();
    public readonly List<ToolBase> Tools = new List<ToolBase>();
    internal readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();

    public event ToolClickEventHandler ToolClick;

    public UltraToolbarsManager(IContainer container)
    {
        container.Add(this);
    }

    public void BeginInit()
    {
    }

    //Shows each toolbar as a row of buttons in the dock area of its position.
    public void EndInit()
    {
        foreach (UltraToolbar toolbar in Toolbars)
        {
            UltraToolbarsDockArea area = dockAreas.Find(a => a.DockedPosition == toolbar.DockedPosition);
            int left = 0;
            foreach (ToolBase item in toolbar.Tools)
            {
                ToolBase tool = Tools.Find(t => t.Key == item.Key);
                ToolButton button = new ToolButton();
                area.Controls.Add(button);
                button.Text = tool.SharedProps.Caption;
                button.Bounds = new Rectangle(left, 0, TextRenderer.MeasureText(button.Text, button.Font).Width + 16, RowHeight);
                button.Click += delegate
                {
                    if (ToolClick != null)
                        ToolClick(this, new ToolClickEventArgs(tool));
                };
                left = button.Right;
            }
            area.Height = RowHeight;
            toolbar.row = area;
        }
    }
}

public class UltraToolbarsDockArea : Control
{
    private DockedPosition dockedPosition;

    public UltraToolbarsDockArea()
    {
        SetStyle(ControlStyles.Selectable, false);
    }

    public DockedPosition DockedPosition
    {
        get { return dockedPosition; }
        set
        {
            dockedPosition = value;
            Dock = (DockStyle)value;
        }
    }

    public UltraToolbarsManager ToolbarsManager
    {
        set { value.dockAreas.Add(this); }
    }
}

// A toolbar button that leaves the keyboard focus where it is.
internal class ToolButton : Button
{
    public ToolButton()
    {
        SetStyle(ControlStyles.Selectable, false);
    }
}
}
