/*
 * Runs a window that plays a fireworks show through a native player pointer and lets the user
 * steer its camera with the keyboard, the mouse and a toolbar. A 40 ms timer drives everything:
 * each tick first advances and redraws the show and refreshes the status bar (time, particle
 * count, window size), then reads the keyboard and moves the camera. The particle count also
 * drives a shared clock state, so the show restarts itself after two seconds with nothing on
 * screen. Toolbar buttons and mouse drags call the same player methods between ticks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Localization.SDLocalization;

namespace TestViewer
{
public partial class Form1 : System.Windows.Forms.Form
{

	private System.Windows.Forms.StatusBar statusBar1;
	private System.Windows.Forms.StatusBarPanel clock_statusBarPanel;
	private System.Windows.Forms.StatusBarPanel numberOfParticles_statusBarPanel;
	private System.Windows.Forms.StatusBarPanel windowSize_statusBarPanel;
	private System.Windows.Forms.Timer timer1;
	private System.ComponentModel.IContainer components;
	
	/// <summary>
	/// Native show player used for every camera move, time readout and particle count; it is null
	/// until assigned, and RedrawAll does nothing while it is null.
	/// </summary>
	private unsafe PyroGear_Fireworks.PlayerEngine.ShowPlayer* player;
    /// <summary>
    /// False shows the clock as 00:00:00 once particles have run out; only RedrawAll changes it
    /// after startup.
    /// </summary>
    private bool showClock;
    /// <summary>
    /// Ticks in a row with no particles while the clock is hidden; reaching 50 restarts the show.
    /// </summary>
    private int hiddenCount;
    /// <summary>
    /// Mouse drag mode chosen on button press: 0 none, 1 rotate (left button), 2 pan (right
    /// button).
    /// </summary>
    private int toolActive;
    private bool mouseActive;
    /// <summary>
    /// Last mouse position, so each move event applies only the change since the previous event.
    /// </summary>
    private int oldX;
    private int oldY;
    private bool refreshActive;
    private unsafe PyroGear_Framework.Hardware.Keyboard* keyboard;
    private MsgTexts messages;
    private IconSet icons;
    /// <summary>
    /// Numpad rotation keys, read fresh each tick with no acceleration.
    /// </summary>
    private bool rotUpPressed;
    private bool rotDownPressed;
    private bool rotLeftPressed;
    private bool rotRightPressed;
    /// <summary>
    /// Per-key state for the arrow and page keys; with Shift held these accelerate as described in
    /// UpdateKeyboardControl.
    /// </summary>
    private KeyboardControl upControl;
    private KeyboardControl downControl;
    private KeyboardControl leftControl;
    private KeyboardControl rightControl;
    private KeyboardControl zoomInControl;
    private KeyboardControl zoomOutControl;
    private int timeForKey;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form1_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form1_Toolbars_Dock_Area_Bottom;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form1_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form1_Toolbars_Dock_Area_Right;

    private unsafe PyroGear_Fireworks.Protection.SentinelKey* sentinelKey;

    //Creates a Form1 object.
    public Form1()
	{
        // Stays false unless all three setup steps finish; the finally block then disposes the
        // half-built form before the exception leaves the constructor.
        bool ok = false;
        try
        {
            //Required for designer support
            //
            InitializeComponent();

            // Loads the message texts and icon set that the status bar refresh methods read on
            // every tick.
            InitializeLocalization();

            //Add any constructor code after InitializeComponent
            //
            InitializeVariables();

            ok = true;
        }
        finally
        {
            if (ok == false)
                this.Dispose(true);
        }
	}

    //Initializes variables and initializes constant key controls.
    private unsafe void InitializeVariables()
    {
        // Player starts null, which keeps RedrawAll from touching it until a player is assigned.
        this.player = null;
        this.showClock = true;
        this.rotUpPressed = false;
        this.rotDownPressed = false;
        this.rotLeftPressed = false;
        this.rotRightPressed = false;
        this.hiddenCount = 0;
        this.toolActive = 0;
        this.mouseActive = false;
        this.oldX = 0;
        this.oldY = 0;
        this.refreshActive = false;

        //Changes the values of key controls to their default values.
        this.upControl = new KeyboardControl();
        this.downControl = new KeyboardControl();
        this.leftControl = new KeyboardControl();
        this.rightControl = new KeyboardControl();
        this.zoomInControl = new KeyboardControl();
        this.zoomOutControl = new KeyboardControl();
    }

    // Initializes localized text.
    private void InitializeLocalization()
    {
      
      // The language setting comes from visual.cfg in the ShowDirector folder under APPDATA.
      VSDSupport.VisualConfigFile configfile = new VSDSupport.VisualConfigFile();

      string datadir = System.Environment.GetEnvironmentVariable("APPDATA") +
                          "\\ShowDirector";

      configfile.Load(datadir + "\\visual.cfg");

      this.messages = new MsgTexts();
      messages.messageFileName = "TestViewerMessages";
      messages.language(configfile.GetValue("language"));

      this.icons = new IconSet();
      icons.CurrentIconSet = "TestViewer";

    }

    //Refreshes the display of the number of particles on the status bar.
    private unsafe void RefreshParticleCount()
    {
	    // Total is alpha-blended plus additive-blended particles, the same sum RedrawAll uses for
	    // its empty check.
	    PyroGear_Fireworks.ParticleEngine.ParticleManager* manager = player->particleManager;
	    int totalParticleCount = manager->GetAlphaBlendedParticlesCount() + manager->GetAddBlendedParticlesCount();
        string particlestotaltext = messages.getMessage("TextViewer_NumberOfParticles") + 
                                  Convert.ToString (totalParticleCount);

        this.numberOfParticles_statusBarPanel.Text = particlestotaltext;
    }

    //Refreshes the display of the size of the window on the status bar.
    private void RefreshWindowSize()
    {
        int widthvalue = this.ClientSize.Width; 
        int heightvalue = ViewHeight();

        this.windowSize_statusBarPanel.Text = messages.getMessage("TextViewer_WindowSize") + "(" + Convert.ToString(widthvalue) + "," + Convert.ToString(heightvalue) + ")";
    }

    //Refreshes the display of the current time on the status bar.
    private unsafe void RefreshCurrentTime()
    {
        int framesvalue;
        int secondsvalue;
        int minutesvalue;
        int currentTime = player->currentTime;
        
        // Treats currentTime as milliseconds at 30 frames per second: 75500 gives frames
        // 500*30/1000 = 15, seconds 75 % 60 = 15, minutes 1, shown as 01:15:15; minutes wrap at
        // 60, so whole hours drop out.
        framesvalue = (currentTime % 1000) * 30 / 1000;
		secondsvalue = (currentTime / 1000) % 60;
		minutesvalue = (currentTime / 60000) % 60;
		
		// While the show waits to restart, the clock reads 00:00:00 instead of the real time.
		if (showClock == false)
		{
			framesvalue = 0;
			secondsvalue = 0;
			minutesvalue = 0;
		}

        string min, sec, fra;
		// Each field is padded to two digits, so 7 becomes 07.
		if (framesvalue >= 10)   
		{
			fra = Convert.ToString(framesvalue);
		}

		else
		{
			fra = "0" + Convert.ToString(framesvalue);
        }

        if(secondsvalue >= 10)
		{
			sec = Convert.ToString( secondsvalue);
        }
		else
		{
			sec = "0" + Convert.ToString( secondsvalue);
        }

        if (minutesvalue >= 10)
		{
			min = Convert.ToString(minutesvalue);
		}
		else
		{
			min = "0" + Convert.ToString(minutesvalue);
        }

        this.clock_statusBarPanel.Text = messages.getMessage("TextViewer_Time") + min + ":" + sec + ":" + fra;
    }

    //Refreshes all of the status bar information.
    private void RefreshStatusBar()
    {
        RefreshParticleCount();
        RefreshWindowSize();
        RefreshCurrentTime();
        // Forces the status bar to repaint at once with the three new texts.
        this.statusBar1.Refresh();
    }

    //Detects key changes and other events relating to updates that the time for key press is changed
    private void UpdateKeyboardControl(KeyboardControl keyboardControl, bool shift, bool pressed)
    {
        // With Shift held, a key fires only on the tick it goes down, and that press opens a
        // 20-tick window; pressing again inside the window adds one to strength, so quick taps
        // accelerate. Trace: press at tick 0 gives strength 1 and delay 20; held at tick 1 gives
        // no movement and delay 19; released at tick 2 gives delay 18; pressed at tick 3 gives
        // strength 2 and delay 20. Once delay reaches 0, the next press starts again at strength
        // 1.
        if (shift)
        {
            if (pressed)
            {
                // The key was already down on the previous tick, so it does not move again; only
                // the window counts down.
                if (keyboardControl.lastPressed)
                {
                    keyboardControl.pressed = false;

                    if (keyboardControl.delay > 0)
                        keyboardControl.delay = keyboardControl.delay - 1;
                }
                else
                {
                    keyboardControl.pressed = true;
                    keyboardControl.lastPressed = true;
                    if (keyboardControl.delay > 0)   
	                    keyboardControl.strength = keyboardControl.strength + 1;
                    else
                        keyboardControl.strength = 1;
                    keyboardControl.delay = 20;
                }
            }
            else
            {
                keyboardControl.pressed = false;
                keyboardControl.lastPressed = false;

	            if (keyboardControl.delay > 0)   
		            keyboardControl.delay = keyboardControl.delay - 1;
            }
        }
        else
        {
            // Without Shift, a held key moves every tick at strength 1; clearing delay makes a
            // later Shift press start at strength 1.
            keyboardControl.pressed = pressed;
            keyboardControl.strength = 1;
            keyboardControl.delay = 0;
        }
    }

    //Resets the camera to its default position.
    private unsafe void ResetCamera()
    {
        float zoom = player->GetZoom();
        // Zoom cancels out of both results: depth is -1000/tan(22.5°), about -2414, and height is
        // 1000/1.5*1.10, about 733. For example, zoom 2 gives zoomdistance 500 and depth
        // -500/0.828*4, still about -2414.
        float zoomdistance = 1000 / zoom;
        float depthdistance = (float)(- zoomdistance / (System.Math.Tan(System.Math.PI / 8) * 2) * zoom * 2);
	    player->SetCameraPosition(0, (float)(zoomdistance/1.5 * zoom * 1.10), depthdistance, 0, 0, 0);
    }

    // Rerenders all of the frames.
    private unsafe void RedrawAll()
    {
        if (this.player != null)
        {

	        PyroGear_Fireworks.ParticleEngine.ParticleManager* manager = this.player->particleManager;
	        // Counted before the update so the change across this tick can be seen.
	        int prevParticleCount = manager->GetAlphaBlendedParticlesCount() + manager->GetAddBlendedParticlesCount();

	        player->TimeToUpdate(-1);			// make sure manager is updated
	        player->renderFlag = true;		    // make sure is rendered
	        player->GetShowTime();   		    // update time

	        int particleCount = manager->GetAlphaBlendedParticlesCount() + manager->GetAddBlendedParticlesCount();

            // When particles run out the clock is hidden. If nothing shows for 50 ticks in a row
            // (2 s at 40 ms), time goes back to the start and the show plays again. When particles
            // return, the count starts over and the clock shows again.
            if(prevParticleCount != 0)
	        {
		        if(particleCount == 0)   
			        showClock = false;
	        }
	        else 
	        {
		        // hiddenCount grows only while the clock is already hidden, which first needs a
		        // drop from some particles to none. A show that starts empty with the clock shown
		        // never restarts this way.
		        if(particleCount == 0 && showClock == false)
		        {
			        hiddenCount++;
			        if(hiddenCount >= 50)
			        {
				        hiddenCount = 0;
				        showClock = true;

				        this.player->ResetTime();
				        // Same rewind as the Stop button but without Pause, so the show plays
				        // again from the start.
				        this.player->SetLoopMode(0);
			        }
		        }
		        else if(particleCount != 0)
		        {
			        hiddenCount = 0;
			        showClock = true;
		        }
	        }

	        RefreshStatusBar();
        }
    }

    //Handles all aspects of the keyboard for each tick of the timer.
    private unsafe void KeyboardHandler()
    {
        // Keys act only while the form itself has focus; otherwise the control states keep their
        // values from the last focused tick.
        if(this.Focused)
        {
            bool shiftPressed;

            int speedValue = this.player->cameraTranslationSpeedValue;
            this.keyboard->ResetState();

            // The keyboard device asks for keys by their Windows virtual key codes.
            shiftPressed = this.keyboard->IsPressed( (int)Keys.ShiftKey );
            UpdateKeyboardControl(upControl,shiftPressed, this.keyboard->IsPressed((int)Keys.Up));
            UpdateKeyboardControl(downControl,shiftPressed, this.keyboard->IsPressed((int)Keys.Down));
            UpdateKeyboardControl(leftControl,shiftPressed,this.keyboard ->IsPressed((int)Keys.Left));
            UpdateKeyboardControl(rightControl,shiftPressed, this.keyboard->IsPressed((int)Keys.Right));
            UpdateKeyboardControl(zoomInControl,shiftPressed,this.keyboard->IsPressed ((int)Keys.PageUp));
            UpdateKeyboardControl(zoomOutControl,shiftPressed,this.keyboard->IsPressed((int)Keys.PageDown));
            this.rotUpPressed = keyboard->IsPressed( (int)Keys.NumPad5 );
            this.rotDownPressed = keyboard->IsPressed( (int)Keys.NumPad2 );
            this.rotLeftPressed = keyboard->IsPressed( (int)Keys.NumPad1 );
            this.rotRightPressed = keyboard->IsPressed( (int)Keys.NumPad3 );

            if (this.upControl.pressed)
			{
			    // Pan step is strength × speed × 0.1 per tick; for example, speed 50 at strength 3
			    // moves 15 units.
			    this.player->TranslateCamera(0, this.upControl.strength * speedValue * 0.1f, 0);
	        }
            if (this.downControl.pressed)
			{
                this.player->TranslateCamera(0, -this.downControl.strength * speedValue * 0.1f, 0);
	        }
	        if (this.leftControl.pressed)
			{
                this.player->TranslateCamera(-this.leftControl.strength * speedValue * 0.1f, 0, 0);
	        }
	        if (this.rightControl.pressed)
			{
                this.player->TranslateCamera(this.rightControl.strength * speedValue * 0.1f, 0, 0);
	        }
	        if (this.rotUpPressed)
			{
                // Rotation is a fixed 10 per tick for each numpad key held.
                this.player->RotateCamera(10, 0, 0);
	        }
	        if (this.rotDownPressed)
			{
                this.player->RotateCamera(-10, 0, 0);
	        }
	        if (this.rotLeftPressed)
			{
                this.player->RotateCamera(0, 10, 0);
	        }
	        if (this.rotRightPressed)
			{
                this.player->RotateCamera(0, -10, 0);
	        }
            if (this.zoomInControl.pressed)
			{
                // Zoom moves along the third axis by strength × 10 per tick and ignores the
                // translation speed.
                this.player->TranslateCamera(0, 0, this.zoomInControl.strength * 10);
	        }
	        if (this.zoomOutControl.pressed)
			{
                this.player->TranslateCamera(0, 0, this.zoomOutControl.strength * -10);
	        }
	    }
    }

	//Required method for designer support - do not modify
	//the contents of this method with the code editor
	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
        Infragistics.Win.UltraWinToolbars.UltraToolbar Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Play");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Pause");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetCamera");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Snapshot");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Play");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Pause");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetCamera");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomCamera");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateCamera");
        Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Snapshot");
        this.statusBar1 = new System.Windows.Forms.StatusBar();
        this.clock_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
        this.numberOfParticles_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
        this.windowSize_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
        this.timer1 = new System.Windows.Forms.Timer(this.components);
        this._Form1_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
        this._Form1_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this._Form1_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this._Form1_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        ((System.ComponentModel.ISupportInitialize)(this.clock_statusBarPanel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numberOfParticles_statusBarPanel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.windowSize_statusBarPanel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
        this.SuspendLayout();
        // 
        // statusBar1
        // 
        this.statusBar1.Location = new System.Drawing.Point(0, 403);
        this.statusBar1.Name = "statusBar1";
        this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.clock_statusBarPanel,
            this.numberOfParticles_statusBarPanel,
            this.windowSize_statusBarPanel});
        this.statusBar1.ShowPanels = true;
        this.statusBar1.Size = new System.Drawing.Size(688, 19);
        this.statusBar1.TabIndex = 0;
        // 
        // clock_statusBarPanel
        // 
        this.clock_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
        this.clock_statusBarPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
        this.clock_statusBarPanel.MinWidth = 0;
        this.clock_statusBarPanel.Name = "clock_statusBarPanel";
        this.clock_statusBarPanel.Text = "Time:";
        this.clock_statusBarPanel.Width = 43;
        // 
        // numberOfParticles_statusBarPanel
        // 
        this.numberOfParticles_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
        this.numberOfParticles_statusBarPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
        this.numberOfParticles_statusBarPanel.MinWidth = 0;
        this.numberOfParticles_statusBarPanel.Name = "numberOfParticles_statusBarPanel";
        this.numberOfParticles_statusBarPanel.Text = "Number of Particles:";
        this.numberOfParticles_statusBarPanel.Width = 117;
        // 
        // windowSize_statusBarPanel
        // 
        this.windowSize_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
        this.windowSize_statusBarPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
        this.windowSize_statusBarPanel.MinWidth = 0;
        this.windowSize_statusBarPanel.Name = "windowSize_statusBarPanel";
        this.windowSize_statusBarPanel.Text = "Window Size:";
        this.windowSize_statusBarPanel.Width = 83;
        // 
        // timer1
        // 
        this.timer1.Interval = 40;
        this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        // 
        // _Form1_Toolbars_Dock_Area_Top
        // 
        this._Form1_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._Form1_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
        this._Form1_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
        this._Form1_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
        this._Form1_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
        this._Form1_Toolbars_Dock_Area_Top.Name = "_Form1_Toolbars_Dock_Area_Top";
        this._Form1_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(688, 0);
        this._Form1_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
        // 
        // ultraToolbarsManager1
        // 
        this.ultraToolbarsManager1.DesignerFlags = 1;
        this.ultraToolbarsManager1.DockWithinContainer = this;
        this.ultraToolbarsManager1.LockToolbars = true;
        Toolbar.DockedColumn = 0;
        Toolbar.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
        Toolbar.DockedRow = 0;
        Toolbar.Text = "Toolbar";
        Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool2,
            ButtonTool3,
            ButtonTool4,
            ButtonTool11,
            ButtonTool12});
        this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            Toolbar});
        ButtonTool5.SharedProps.Caption = "Play";
        ButtonTool5.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
        ButtonTool6.SharedProps.Caption = "Pause";
        ButtonTool6.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
        ButtonTool7.SharedProps.Caption = "Stop";
        ButtonTool7.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
        ButtonTool8.SharedProps.Caption = "ResetCamera";
        ButtonTool8.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
        ButtonTool9.SharedProps.Caption = "ZoomCamera";
        ButtonTool9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
        ButtonTool10.SharedProps.Caption = "RotateCamera";
        ButtonTool10.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
        ButtonTool1.SharedProps.Caption = "Snapshot";
        ButtonTool1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
        this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool5,
            ButtonTool6,
            ButtonTool7,
            ButtonTool8,
            ButtonTool9,
            ButtonTool10,
            ButtonTool1});
        this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
        // 
        // _Form1_Toolbars_Dock_Area_Bottom
        // 
        this._Form1_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._Form1_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
        this._Form1_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
        this._Form1_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
        this._Form1_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 379);
        this._Form1_Toolbars_Dock_Area_Bottom.Name = "_Form1_Toolbars_Dock_Area_Bottom";
        this._Form1_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(688, 24);
        this._Form1_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
        // 
        // _Form1_Toolbars_Dock_Area_Left
        // 
        this._Form1_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._Form1_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
        this._Form1_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
        this._Form1_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
        this._Form1_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
        this._Form1_Toolbars_Dock_Area_Left.Name = "_Form1_Toolbars_Dock_Area_Left";
        this._Form1_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 379);
        this._Form1_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
        // 
        // _Form1_Toolbars_Dock_Area_Right
        // 
        this._Form1_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._Form1_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
        this._Form1_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
        this._Form1_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
        this._Form1_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(688, 0);
        this._Form1_Toolbars_Dock_Area_Right.Name = "_Form1_Toolbars_Dock_Area_Right";
        this._Form1_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 379);
        this._Form1_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
        // 
        // Form1
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(688, 422);
        this.Controls.Add(this._Form1_Toolbars_Dock_Area_Left);
        this.Controls.Add(this._Form1_Toolbars_Dock_Area_Right);
        this.Controls.Add(this._Form1_Toolbars_Dock_Area_Top);
        this.Controls.Add(this._Form1_Toolbars_Dock_Area_Bottom);
        this.Controls.Add(this.statusBar1);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Form1";
        this.Text = "Visual Show Director - Test Viewer";
        this.Resize += new System.EventHandler(this.Form1_Resize);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
        this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
        this.Load += new System.EventHandler(this.Form1_Load);
        ((System.ComponentModel.ISupportInitialize)(this.clock_statusBarPanel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numberOfParticles_statusBarPanel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.windowSize_statusBarPanel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
        this.ResumeLayout(false);

	}

    //occurs when timer finishes counting
    private void timer1_Tick(System.Object sender, System.EventArgs e)
    {
        // Each 40 ms tick updates and redraws the show and status bar, then applies keyboard
        // input.
        RedrawAll();
        KeyboardHandler();
    }

    //Interpret a toolbar action.
    private unsafe void ultraToolbarsManager1_ToolClick(System.Object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
    {
        // Each key test is separate. Play resumes from state 3; from state 2 it only resets loop
        // mode and sets refreshActive; other states do nothing.
        if (String.Compare(e.Tool.Key, "Play") == 0)
        {
            if (this.player->state == 3)
                this.player->Play();
            else if (this.player->state == 2)
            {
                this.player->SetLoopMode(0);
                this.refreshActive = true;
            }
        }

        if (String.Compare(e.Tool.Key, "Pause") == 0)
        {
            // Pause acts only in state 1.
            if (this.player->state == 1)
            {
                this.player->Pause();
            }
        }

        if (String.Compare(e.Tool.Key, "Stop") == 0)
        {
            // Stop rewinds the time, resets loop mode and pauses, so Play afterwards starts from
            // the beginning.
            this.player->ResetTime();
            this.player->SetLoopMode(0);
            this.player->Pause();
        }

        if (String.Compare(e.Tool.Key, "ResetCamera") == 0)
        {
            ResetCamera();
        }

        if (String.Compare(e.Tool.Key, "Snapshot") == 0)
        {
            MakeSnapshot();
        }

    }

    //Records the location and state of the mouse when mouse is pressed.
    private void Form1_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.mouseActive = true;
        this.oldX = e.X;
        this.oldY = e.Y;
        // Other buttons leave toolActive at 0, so their drags only track the position.
        this.toolActive = 0;

        if (e.Button == MouseButtons.Left)
		{
		    this.toolActive = 1;
		}

        if (e.Button == MouseButtons.Right)
		{
		    this.toolActive = 2;
		}
    }

    //Moves the rotation or translation of the camera if the mouse position has changed.
    private unsafe void Form1_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (this.mouseActive)
        {   
		    if(this.toolActive == 1)
            {
                // Left drag rotates at 1.02 per pixel: vertical motion feeds the first angle and
                // horizontal motion the second, so 10 px to the right gives 10.2.
                player->RotateCamera( (e.Y - oldY) * 1.02f, 
				                      (e.X - oldX) * 1.02f, 
				                      0.0f);
		    }
		    if(this.toolActive == 2)
            {
                // Right drag pans with x reversed and both axes scaled by 5.1 per pixel, so 10 px
                // to the right gives -51.
                player->TranslateCamera( (e.X - oldX) * 1.02f * -5, 
				                         (e.Y - oldY) * 1.02f * 5, 
				                         0 );
		    }
		    oldX = e.X;
		    oldY = e.Y;
        }
    }

    //Zooms the camera in and out depending on mouse scroll direction.
    private unsafe void Form1_MouseWheel(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (player != null)
        {
            // The wheel delta goes straight to the third axis; one Windows Forms notch is 120, so
            // one notch moves 120 units.
            player->TranslateCamera(0, 0, e.Delta);
        }
    }

    //Changes the mouseActive value to false since the mouse button was released.
    private void Form1_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Ends the drag; toolActive keeps its value until the next press resets it.
        this.mouseActive = false;
    }
}

// Contains key state information.
public class KeyboardControl
{
    /// <summary>
    /// True while the key stayed down since the last Shift-mode press, which blocks repeat firing.
    /// </summary>
    public bool lastPressed;
    public bool pressed;
    /// <summary>
    /// Ticks left in which another Shift press raises strength.
    /// </summary>
    public int delay;
    /// <summary>
    /// Multiplier for the pan and zoom step of this key.
    /// </summary>
    public int strength;

    // Creates a new KeyboardControl object and initializes its value.
    public KeyboardControl()
    {
	    pressed = false;
	    lastPressed = false;
	    delay = 0;
	    strength = 0;
    }
}
}
