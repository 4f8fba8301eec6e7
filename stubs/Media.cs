// Stand-in for the Unity engine's sound, particles, materials, renderers and GUI: each keeps its state, and what
// the player would see or hear is written out.
using System.Collections.Generic;

namespace UnityEngine;

public class AudioSource : Behaviour
{
    public bool isPlaying;

    public void Play()
    {
        // isPlaying stays true once set, since nothing here ends the sound, whereas Unity clears
        // it when the clip finishes.
        isPlaying = true;
        Engine.output("sound: " + gameObject.name);
    }
}

public class ParticleSystem : Component
{
    public bool isPlaying, isEmitting;

    public EmissionModule emission => new EmissionModule { system = this };

    public void Play()
    {
        isPlaying = true;
    }

    // A copy that writes through to its particle system
    public struct EmissionModule
    {
        internal ParticleSystem system;

        public bool enabled { get => system.isEmitting; set => system.isEmitting = value; }
    }
}

public class Material : Object
{
    Dictionary<string, float> floats = new();

    public void SetFloat(string name, float value)
    {
        floats[name] = value;
    }

    public float GetFloat(string name) => floats.GetValueOrDefault(name);
}

public class Renderer : Component
{
    public bool enabled = true;
}

public static class GUI
{
    public static GUISkin skin = new();
    // The last label drawn
    public static string text;

    public static void Label(Rect position, string text)
    {
        if (text != GUI.text)
        {
            Engine.output("label: " + text);
        }
        GUI.text = text;
    }
}

public class GUISkin
{
    public GUIStyle label = new();
}

public class GUIStyle
{
    public int fontSize;
    public FontStyle fontStyle;
    public GUIStyleState normal = new();
}

public class GUIStyleState
{
    public Color textColor;
}

public enum FontStyle
{
    Normal,
    Bold
}

public struct Color
{
    public float r, g, b, a;
}

public struct Color32
{
    public byte r, g, b, a;

    public Color32(byte r, byte g, byte b, byte a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static implicit operator Color(Color32 c) => new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f };
}

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}

public static class Screen
{
    /// <summary>
    /// Fixed here; in Unity this is the real width of the window.
    /// </summary>
    public static int width = 1920;
}
