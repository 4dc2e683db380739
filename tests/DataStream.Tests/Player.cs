/*
 * Plays the real game the way a person does: Program.Main runs on its own thread under the X
 * display, keys go to the game window through xdotool, the Guide's dialog boxes are answered with
 * a mouse click on the chosen button, and a typed name comes in on standard input. The game's
 * state is read back through reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using DataStream;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataStream.Tests
{
    sealed class Player : IDisposable
    {
        public readonly string Saves;
        public Game1 Game;
        ManualResetEventSlim Done = new ManualResetEventSlim();

        /// <summary>
        /// MonoGame keeps the first thread that ran a game as its only UI thread, so every game
        /// of the run is played on this one.
        /// </summary>
        static BlockingCollection<Player> Starts = new BlockingCollection<Player>();
        static Thread Loop = new Thread(() =>
        {
            // MonoGame keeps its OpenGL entry points across games while SDL unloads the GL
            // libraries when a game ends: keeping them loaded lets the next game run. Under GLX
            // Mesa still crashes making a second game's context; under EGL it does not.
            setenv("SDL_VIDEO_X11_FORCE_EGL", "1", 1);
            foreach (string Library in new[] { "libEGL.so.1", "libGL.so.1", "libEGL_mesa.so.0", "libglapi.so.0", "/usr/lib/x86_64-linux-gnu/dri/swrast_dri.so" })
            {
                NativeLibrary.TryLoad(Library, out _);
            }
            MethodInfo Main = typeof(Game1).Assembly.GetType("DataStream.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            foreach (Player Next in Starts.GetConsumingEnumerable())
            {
                try
                {
                    Main.Invoke(null, new object[] { new string[0] });
                }
                finally
                {
                    Next.Done.Set();
                }
            }
        }) { IsBackground = true };

        /// <summary>
        /// Starts the program with its saves in a fresh folder (or the one given) and, when
        /// toTitle is set, plays through the splash, press-A and loading screens to the title.
        /// </summary>
        public Player(bool toTitle = true, string saves = null, string typed = "")
        {
            Saves = saves ?? Directory.CreateTempSubdirectory("saves").FullName;
            Environment.SetEnvironmentVariable("STORAGE_ROOT", Saves);
            Console.SetIn(new StringReader(typed));
            typeof(Microsoft.Xna.Framework.Game).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            if (!Loop.IsAlive)
            {
                Loop.Start();
            }
            Starts.Add(this);
            Until(() => (Game = (Game1)typeof(Microsoft.Xna.Framework.Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)) != null && Get("Screen_Current") != null);
            Until(() => Run("xwininfo", "-root -tree").Contains("1280x720"));
            int Drawn = (int)Get("Background_BaseY");
            Until(() => (int)Get("Background_BaseY") != Drawn);
            Run("xdotool", "mousemove 640 400");
            if (toTitle)
            {
                PassStart();
                Until(() => Current == Get("Screen_Title"));
            }
        }

        /// <summary>
        /// Skips the splash with Space and, unless that same press also passed it, presses Space
        /// on the press-A screen.
        /// </summary>
        public void PassStart()
        {
            Press("space", 100);
            Until(() => Current != Get("Screen_Splash"));
            if (Current == Get("Screen_Controller"))
            {
                Press("space");
            }
        }

        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        public bool Ended { get { return Done.IsSet; } }

        public object Current { get { return Get("Screen_Current"); } }

        /// <summary>
        /// A field of the game, or with a dotted path a field of one of its fields.
        /// </summary>
        public object Get(string path)
        {
            object Target = Game;
            foreach (string Name in path.Split('.'))
            {
                Target = Field(Target, Name);
            }
            return Target;
        }

        public static object Field(object target, string name)
        {
            for (Type T = target.GetType(); T != null; T = T.BaseType)
            {
                FieldInfo F = T.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (F != null)
                {
                    return F.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void Until(Func<bool> condition, int seconds = 30)
        {
            Stopwatch Clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(Clock.Elapsed.TotalSeconds < seconds, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Holds a key for half a second (a frame can take a tenth of one), then lets it go.
        /// </summary>
        public void Press(string key, int holdMs = 500)
        {
            Run("xdotool", "keydown " + key);
            Thread.Sleep(holdMs);
            Run("xdotool", "keyup " + key);
            Thread.Sleep(300);
        }

        /// <summary>
        /// Waits for the dialog box with this title and clicks its button'th button.
        /// </summary>
        public void Answer(string title, int button)
        {
            Match Box = null;
            Until(() => (Box = Regex.Match(Run("xwininfo", "-root -tree"), "(0x[0-9a-f]+) \"" + Regex.Escape(title) + "\": \\(\\)\\s+(\\d+)x(\\d+)\\+(\\d+)\\+(\\d+)")).Success);
            Thread.Sleep(500);
            // The buttons are outlined in the box's border colour: on the rows through their
            // middle, each button lies between two of those pixels.
            var Rows = Run("import", "-window " + Box.Groups[1].Value + " txt:-").Split('\n')
                .Select(Row => Regex.Match(Row, @"^(\d+),(\d+):.*srgb\(140,135,129\)"))
                .Where(Pixel => Pixel.Success)
                .GroupBy(Pixel => int.Parse(Pixel.Groups[2].Value), Pixel => int.Parse(Pixel.Groups[1].Value))
                .Where(Row => Row.Count() >= 2)
                .OrderBy(Row => Row.Count()).ThenBy(Row => Row.Key).ToList();
            var Middle = Rows[Rows.Count(Row => Row.Count() == Rows[0].Count()) / 2];
            int[] Edges = Middle.OrderBy(X => X).ToArray();
            Run("xdotool", "mousemove " + (int.Parse(Box.Groups[4].Value) + (Edges[2 * button] + Edges[2 * button + 1]) / 2) + " " + (int.Parse(Box.Groups[5].Value) + Middle.Key) + " click 1");
            // The next box may come up at once under the same window id and title.
            Stopwatch Clock = Stopwatch.StartNew();
            while (Run("xwininfo", "-root -tree").Contains(Box.Value) && Clock.ElapsedMilliseconds < 2000)
            {
                Thread.Sleep(50);
            }
            Run("xdotool", "mousemove 640 400");
            Thread.Sleep(300);
        }

        /// <summary>
        /// Runs a command and gives what it printed. It goes through libc's system and a file,
        /// not a Process and a pipe: a dialog box forked from the game meanwhile would hold the
        /// pipe open, and the runtime can miss the command's end while such a fork is alive.
        /// </summary>
        public static string Run(string command, string arguments)
        {
            string Output = Path.GetTempFileName();
            system(command + " " + arguments + " > " + Output);
            string Text = File.ReadAllText(Output);
            File.Delete(Output);
            return Text;
        }

        [DllImport("libc")]
        static extern int system(string command);

        public void Dispose()
        {
            if (!Done.IsSet)
            {
                Game.Exit();
                Done.Wait(20000);
            }
            foreach (Match Box in Regex.Matches(Run("xwininfo", "-root -tree"), "(0x[0-9a-f]+) \"[^\"]*\": \\(\\)"))
            {
                Run("xkill", "-id " + Box.Groups[1].Value);
            }
        }
    }
}
