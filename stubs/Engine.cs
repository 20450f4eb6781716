// Stand-in for the fireworks engine and its renderer, which this repository does not hold. It draws
// nothing: it keeps the show's clock, particle counts, camera and view size, and prints one line on
// standard output for each call that changes what it would show. Its types are unmanaged structs, held
// by pointer; the loaded show, which is managed, lives in a static field.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace PyroGear_Fireworks.ParticleEngine
{
public struct ParticleManager
{
    public int alphaBlendedParticlesCount;
    public int addBlendedParticlesCount;

    public int GetAlphaBlendedParticlesCount()
    {
        return alphaBlendedParticlesCount;
    }

    public int GetAddBlendedParticlesCount()
    {
        return addBlendedParticlesCount;
    }
}
}

namespace PyroGear_Fireworks.Protection
{
// The type only: the viewer declares a field of it and never checks it.
public struct SentinelKey
{
}
}

namespace PyroGear_Fireworks.PlayerEngine
{
public unsafe struct ShowPlayer
{
    // The loaded show, one effect a line of the show file: start ms, end ms, alpha-blended particles,
    // add-blended particles.
    private static List<int[]> effects = new List<int[]>();

    public PyroGear_Fireworks.ParticleEngine.ParticleManager* particleManager;
    // 1 is playing, 2 looping and 3 paused.
    public int state;
    // The show time in milliseconds.
    public int currentTime;
    public bool renderFlag;
    public int cameraTranslationSpeedValue;
    private int loopMode;
    // The real clock's milliseconds at show time 0, while playing.
    private long startMilliseconds;
    private int width;
    private int height;
    private float positionX, positionY, positionZ;
    private float rotationX, rotationY, rotationZ;

    //Makes a player for the window, with the size of its view.
    public static ShowPlayer* Create(IntPtr window, int width, int height)
    {
        ShowPlayer* player = (ShowPlayer*)Marshal.AllocHGlobal(sizeof(ShowPlayer));
        *player = new ShowPlayer();
        player->particleManager = (PyroGear_Fireworks.ParticleEngine.ParticleManager*)
            Marshal.AllocHGlobal(sizeof(PyroGear_Fireworks.ParticleEngine.ParticleManager));
        *player->particleManager = new PyroGear_Fireworks.ParticleEngine.ParticleManager();
        player->cameraTranslationSpeedValue = 10;
        player->Resize(width, height);
        return player;
    }

    public static void Release(ShowPlayer* player)
    {
        Marshal.FreeHGlobal((IntPtr)player->particleManager);
        Marshal.FreeHGlobal((IntPtr)player);
    }

    //Loads a show file and plays it from time 0.
    public void LoadShow(string fileName)
    {
        effects.Clear();
        foreach (string line in File.ReadAllLines(fileName))
        {
            if (line.Trim().Length > 0)
                effects.Add(Array.ConvertAll(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries), int.Parse));
        }
        Console.WriteLine("show {0}: {1} effects", fileName, effects.Count);
        this.state = 1;
        ResetTime();
    }

    //Updates the particle counts to the effects live at the current time (the viewer passes -1 for it).
    public void TimeToUpdate(int time)
    {
        int alpha = 0;
        int add = 0;
        foreach (int[] effect in effects)
        {
            if (effect[0] <= currentTime && currentTime < effect[1])
            {
                alpha += effect[2];
                add += effect[3];
            }
        }
        particleManager->alphaBlendedParticlesCount = alpha;
        particleManager->addBlendedParticlesCount = add;
    }

    //Reads the show time from the real clock while playing; holds it otherwise.
    public int GetShowTime()
    {
        if (state == 1)
            currentTime = (int)(Now() - startMilliseconds);
        return currentTime;
    }

    public void ResetTime()
    {
        currentTime = 0;
        startMilliseconds = Now();
        PrintState();
    }

    public void Play()
    {
        startMilliseconds = Now() - currentTime;
        state = 1;
        PrintState();
    }

    public void Pause()
    {
        GetShowTime();
        state = 3;
        PrintState();
    }

    public void SetLoopMode(int mode)
    {
        loopMode = mode;
    }

    public float GetZoom()
    {
        // The stand-in has no zoom of its own.
        return 1;
    }

    public void SetCameraPosition(float x, float y, float z, float rotateX, float rotateY, float rotateZ)
    {
        positionX = x;
        positionY = y;
        positionZ = z;
        rotationX = rotateX;
        rotationY = rotateY;
        rotationZ = rotateZ;
        PrintCamera();
    }

    public void TranslateCamera(float x, float y, float z)
    {
        SetCameraPosition(positionX + x, positionY + y, positionZ + z, rotationX, rotationY, rotationZ);
    }

    public void RotateCamera(float x, float y, float z)
    {
        SetCameraPosition(positionX, positionY, positionZ, rotationX + x, rotationY + y, rotationZ + z);
    }

    public void Resize(int width, int height)
    {
        this.width = width;
        this.height = height;
        Console.WriteLine("view size {0}x{1}", width, height);
    }

    //Saves the current frame as a bitmap of the view size; nothing is drawn, so it is blank.
    public void SaveSnapshot(string fileName)
    {
        using (Bitmap frame = new Bitmap(width, height))
            frame.Save(fileName, ImageFormat.Bmp);
        Console.WriteLine("snapshot {0} ({1}x{2})", fileName, width, height);
    }

    private static long Now()
    {
        return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
    }

    private void PrintState()
    {
        Console.WriteLine("state {0} time {1} ms", state, currentTime);
    }

    private void PrintCamera()
    {
        Console.WriteLine(String.Format(CultureInfo.InvariantCulture,
            "camera position ({0:0.#}, {1:0.#}, {2:0.#}) rotation ({3:0.#}, {4:0.#}, {5:0.#})",
            positionX, positionY, positionZ, rotationX, rotationY, rotationZ));
    }
}
}
