/*
 * Stand-in for the Xbox Guide (Microsoft.Xna.Framework.GamerServices), which MonoGame does not
 * have. A message box is MonoGame's own dialog window (Microsoft.Xna.Framework.Input.MessageBox);
 * the keyboard input prompt asks in the terminal and reads one line of standard input. Each runs
 * beside the game, which keeps running with Guide.IsVisible true; its callback runs later on the
 * game thread, from GamerServicesComponent.Update, once IsVisible is false again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }

    /// <summary>
    /// Runs the callbacks of the Guide's finished requests on the game thread.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game theGame)
            : base(theGame)
        {
        }

        public override void Update(GameTime theGameTime)
        {
            Guide.RunCallbacks();
            base.Update(theGameTime);
        }
    }

    /// <summary>
    /// One request to the Guide or the storage device: its work runs on another thread, and
    /// Value holds what it gave.
    /// </summary>
    class GuideResult : IAsyncResult
    {
        public AsyncCallback Callback;
        public object Value;
        ManualResetEvent Done = new ManualResetEvent(false);

        public GuideResult(Func<object> theWork, AsyncCallback theCallback, object theState)
        {
            Callback = theCallback;
            AsyncState = theState;
            Task.Run(() =>
            {
                Value = theWork();
                Done.Set();
            });
        }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return Done; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get { return Done.WaitOne(0); } }
    }

    public static class Guide
    {
        static List<GuideResult> Pending = new List<GuideResult>();

        /// <summary>
        /// True from a Begin call until its callback is about to run.
        /// </summary>
        public static bool IsVisible
        {
            get { lock (Pending) { return Pending.Count > 0; } }
        }

        internal static GuideResult Start(Func<object> theWork, AsyncCallback theCallback, object theState)
        {
            GuideResult Result = new GuideResult(theWork, theCallback, theState);
            lock (Pending)
            {
                Pending.Add(Result);
            }
            return Result;
        }

        internal static void RunCallbacks()
        {
            List<GuideResult> Finished;
            lock (Pending)
            {
                Finished = Pending.FindAll(Result => Result.IsCompleted);
                Pending.RemoveAll(Finished.Contains);
            }
            foreach (GuideResult Result in Finished)
            {
                if (Result.Callback != null)
                {
                    Result.Callback(Result);
                }
            }
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return Start(() => Microsoft.Xna.Framework.Input.MessageBox.Show(title, text, buttons).Result, callback, state);
        }

        /// <summary>
        /// The index of the chosen button, or null when the box was closed without one.
        /// </summary>
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            int? Button = (int?)((GuideResult)result).Value;
            return Button < 0 ? null : Button;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            return Start(() =>
            {
                Console.WriteLine(title);
                Console.WriteLine(description);
                return Console.ReadLine();
            }, callback, state);
        }

        /// <summary>
        /// The line that was typed, or null at the end of input.
        /// </summary>
        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)((GuideResult)result).Value;
        }
    }
}
