/*
 * Stand-in for XNA's Windows Phone parts (Microsoft.Xna.Framework and its Graphics, Content, Input
 * and Input.Touch namespaces), which no machine here has; it renders nothing. Only the members the
 * apps call: SpriteBatch records each draw (the texture's Name or the text, and its position) into
 * the frame that GraphicsDevice.Clear starts, the phone ticks running GameTimers and prints that
 * frame while sharing mode is on, and its taps reach TouchPanel as Tap gestures.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public struct BoundingBox
    {
        public Vector3 Min;
        public Vector3 Max;

        public BoundingBox(Vector3 min, Vector3 max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>Boxes that only touch on a face, edge or corner intersect.</summary>
        public bool Intersects(BoundingBox box)
        {
            return Max.X >= box.Min.X && Min.X <= box.Max.X
                && Max.Y >= box.Min.Y && Min.Y <= box.Max.Y
                && Max.Z >= box.Min.Z && Min.Z <= box.Max.Z;
        }
    }

    /// <summary>Nothing is rendered, so a color carries no value.</summary>
    public struct Color
    {
        public static Color CornflowerBlue
        {
            get { return new Color(); }
        }

        public static Color White
        {
            get { return new Color(); }
        }

        public static Color Blue
        {
            get { return new Color(); }
        }
    }

    public class GameTimerEventArgs : EventArgs
    {
        public TimeSpan ElapsedTime { get; internal set; }
    }

    public class GameTimer
    {
        internal static readonly List<GameTimer> Running = new List<GameTimer>();
        readonly Stopwatch clock = new Stopwatch();

        public TimeSpan UpdateInterval { get; set; }

        public event EventHandler<GameTimerEventArgs> Update;

        public event EventHandler<GameTimerEventArgs> Draw;

        internal bool Due
        {
            get { return clock.Elapsed >= UpdateInterval; }
        }

        public void Start()
        {
            if (!Running.Contains(this))
                Running.Add(this);
            clock.Restart();
        }

        public void Stop()
        {
            Running.Remove(this);
            clock.Stop();
        }

        /// <summary>One Update then one Draw, with the time since the last tick.</summary>
        internal void Tick()
        {
            var e = new GameTimerEventArgs { ElapsedTime = clock.Elapsed };
            clock.Restart();
            if (Update != null)
                Update(this, e);
            if (Draw != null)
                Draw(this, e);
        }
    }

    /// <summary>Declared in App.xaml's ApplicationLifetimeObjects, as a phone app declares it.</summary>
    public class SharedGraphicsDeviceManager
    {
        public SharedGraphicsDeviceManager()
        {
            GraphicsDevice = new GraphicsDevice();
            Current = this;
        }

        public static SharedGraphicsDeviceManager Current { get; internal set; }

        public GraphicsDevice GraphicsDevice { get; private set; }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        internal bool SharingMode { get; private set; }

        /// <summary>The draws of the frame that the last Clear started.</summary>
        internal List<string> Frame { get; private set; }

        public void SetSharingMode(bool enabled)
        {
            SharingMode = enabled;
        }

        public void Clear(Color color)
        {
            Frame = new List<string>();
        }
    }

    public class Texture2D
    {
        public string Name { get; set; }
    }

    public class SpriteFont
    {
    }

    public class SpriteBatch : IDisposable
    {
        readonly GraphicsDevice device;
        readonly List<string> batch = new List<string>();

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Begin()
        {
            batch.Clear();
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            batch.Add("texture " + texture.Name + " at " + position.X + "," + position.Y);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            batch.Add("text \"" + text + "\" at " + position.X + "," + position.Y);
        }

        public void End()
        {
            device.Frame.AddRange(batch);
        }

        public void Dispose()
        {
            batch.Clear();
        }
    }
}

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
        readonly string rootDirectory;

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            this.rootDirectory = rootDirectory;
        }

        /// <summary>
        /// Reads rootDirectory/assetName.png for a Texture2D or .spritefont for a SpriteFont, from
        /// the app's folder; a name loaded again gives the same object.
        /// </summary>
        public T Load<T>(string assetName)
        {
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                bool texture = typeof(T) == typeof(Texture2D);
                string file = Path.Combine(AppContext.BaseDirectory, rootDirectory, assetName + (texture ? ".png" : ".spritefont"));
                if (!File.Exists(file))
                    throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
                asset = texture ? (object)new Texture2D { Name = assetName } : new SpriteFont();
                loaded[assetName] = asset;
            }
            return (T)asset;
        }
    }

    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message)
            : base(message)
        {
        }
    }
}

namespace Microsoft.Xna.Framework.Input
{
    public struct KeyboardState
    {
    }

    public struct GamePadState
    {
    }
}

namespace Microsoft.Xna.Framework.Input.Touch
{
    [Flags]
    public enum GestureType
    {
        None = 0,
        Tap = 1
    }

    public struct GestureSample
    {
        internal GestureSample(GestureType gestureType, Vector2 position)
            : this()
        {
            GestureType = gestureType;
            Position = position;
        }

        public GestureType GestureType { get; private set; }

        public Vector2 Position { get; private set; }
    }

    public static class TouchPanel
    {
        internal static readonly Queue<GestureSample> Gestures = new Queue<GestureSample>();

        public static GestureType EnabledGestures { get; set; }

        public static bool IsGestureAvailable
        {
            get { return Gestures.Count > 0; }
        }

        public static GestureSample ReadGesture()
        {
            return Gestures.Dequeue();
        }
    }
}
