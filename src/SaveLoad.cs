/*
 * Shows a Loading or Saving screen while it reads or writes the score data as XML in a storage
 * container. It raises ScreenEvent when the job ends or when saving is given up. StartLoad or
 * StartSave sets the mode and calls Start. Start either uses the connected SaveDevice at once or
 * opens the device selector, whose callback SelectDevice then runs Load or Save. Outcomes are
 * reported by Guide message boxes: AddToGuideQueue stores one pending box, Update shows it once
 * the Guide is closed, and the chosen button reaches Retry (new selector or disable saving) or
 * Completed (end the screen).
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace DataStream
{
    class SaveLoad:Screen
    {
        /// <summary>
        /// Base status word, set to Loading or Saving by StartLoad or StartSave; Draw appends the
        /// dots to a copy, so this value never grows.
        /// </summary>
        string Text;
        /// <summary>
        /// Sets how many " ." groups follow Text on screen.
        /// </summary>
        int Dot_Counter;
        SpriteFont Font;
        Texture2D Logo;
        /// <summary>
        /// True for a load, false for a save; SelectDevice reads it again after the selector
        /// returns, so it must keep the mode for the whole job.
        /// </summary>
        public bool DoLoad;
        //Message Box Variables
        string Guide_Title;
        string Guide_Text;
        string[] Guide_Buttons;
        int Guide_Focus;
        MessageBoxIcon Guide_Icon;
        AsyncCallback GuideCallback;
        /// <summary>
        /// Set by AddToGuideQueue and cleared when Update_Guide_Queue shows the box; the fields
        /// above hold a single pending box, so a second request made before then replaces the
        /// first.
        /// </summary>
        bool Guide_Waiting = false;

        public SaveLoad(ContentManager Content_Manager, EventHandler ScreenEvent)
            : base(ScreenEvent)
        {
            Font = Content_Manager.Load<SpriteFont>("Fonts//MainMenuLarge");
            Logo = Content_Manager.Load<Texture2D>("Graphics//Tordatro logo");
        }
        public override void Update(GameTime theGameTime)
        {
            base.Update(theGameTime);
            if (Guide_Waiting)
            {
                Update_Guide_Queue();
            }
            // Cycles 0, 1, 2, 3, 0: at 3 the increment gives 4, which is reset to 0, so at most
            // three dot groups are drawn.
            Dot_Counter++;
            if (Dot_Counter > 3)
            {
                Dot_Counter = 0;
            }
        }
        public override void Draw(SpriteBatch SBatch)
        {
            string Dots = Text;
            for (int i = 0; i < Dot_Counter; i++)
            {
                Dots += " .";
            }
            // Centres the logo on the point (512, 180) at its own size.
            SBatch.Draw(Logo, new Rectangle(512 - Logo.Width / 2, 180 - Logo.Height / 2, Logo.Width, Logo.Height), Color.White);

            // The title is drawn three times, each copy 2 pixels right and 2 up from the last, so
            // the red copy sits on top of dark red and green shadow layers.
            SBatch.DrawString(Font, "DATA STREAM Y2K600", new Vector2(430, 190), Color.ForestGreen);
            SBatch.DrawString(Font, "DATA STREAM Y2K600", new Vector2(432, 188), Color.DarkRed);
            SBatch.DrawString(Font, "DATA STREAM Y2K600", new Vector2(434, 186), Color.Red);

            
            // The position is measured from Text without the dots, so the words stay in place
            // while the dots grow to the right; the three offset copies form another shadow stack.
            SBatch.DrawString(Font, Dots, new Vector2(612 - Font.MeasureString(Text).X / 2, 350 - Font.MeasureString(Text).Y / 2), Color.Black);
            SBatch.DrawString(Font, Dots, new Vector2(614 - Font.MeasureString(Text).X / 2, 351 - Font.MeasureString(Text).Y / 2), Color.Gray);
            SBatch.DrawString(Font, Dots, new Vector2(616 - Font.MeasureString(Text).X / 2, 352 - Font.MeasureString(Text).Y / 2), Color.Blue);
        }
        public void StartLoad()
        {
            Text = "Loading";
            DoLoad = true;
            // Text and DoLoad are set before Start because the SelectDevice callback reads DoLoad
            // later.
            Start();
        }
        public void StartSave()
        {
            Text = "Saving";
            DoLoad = false;
            Start();
        }

        private void Start()
        {
            //Waits until the Guide is closed (Like when a Sign-in screen is open)
            if (SaveDevice == null || !SaveDevice.IsConnected)
            {
                while (Guide.IsVisible)
                {
                    //Basically does nothing
                }
                //Prompts for storage device input
                StorageDevice.BeginShowSelector(SelectDevice, null);
            }
            else
            {
                // With a connected device already held, the job runs at once with no selector
                // prompt.
                if (DoLoad)
                {
                    Load();
                }
                else
                {
                    Save();
                }
            }
        }
        //Code to call once the device is selected by the user
        private void SelectDevice(IAsyncResult Result)
        {
            //No matter what result happended, EndShowSelector does not throw an exception. :D 
            try
            {                
                // If no usable device comes back, Save or Load takes its disconnected branch and
                // queues the retry box; this catch also takes exceptions escaping Save or Load,
                // such as from opening the container.
                SaveDevice = StorageDevice.EndShowSelector(Result);
                if (DoLoad)
                {
                    Load();
                }
                else
                {
                    Save();
                }
            }
            catch
            {
                //Prompt Retry Message
                    string Title = "Device Not Selected";
                    string msg = "If you do not select a device, you will not be able to save your scores.";
                    string[] Choices = { "Select New Device", "Disable Saving" };
                    // Button 0 is focused; Retry maps index 0 to a new selector and index 1 to
                    // disabling saving.
                    AddToGuideQueue(Title, msg, Choices, 0, MessageBoxIcon.Error, Retry);
            }
        }
        private void Save()
        {
            //Check for bad storage device
            if (SaveDevice != null && SaveDevice.IsConnected)
            {
                //Open a Storage Container
                IAsyncResult Handle = SaveDevice.BeginOpenContainer("Tordatro_DataStream", null, null);

                // Wait for the WaitHandle to become signaled.
                Handle.AsyncWaitHandle.WaitOne();

                // This runs only after the wait handle is signalled, so the whole open happens
                // synchronously on the calling thread.
                StorageContainer Container = SaveDevice.EndOpenContainer(Handle);

                // Close the wait handle.
                Handle.AsyncWaitHandle.Close();

                //Get the file path name
                string FilePath = "Scores.sav";

                // Scores is written as the SaveFile type; Load reads it back with the same type.
                XmlSerializer Serializer = new XmlSerializer(typeof(SaveFile));

                try
                {
                    // The using block closes the file even when it cannot be written.
                    using (System.IO.Stream File = Container.OpenFile(FilePath, FileMode.Create))
                    {
                        // FileMode.Create replaces any earlier Scores.sav, so each save holds only
                        // the current scores.
                        Serializer.Serialize(File, Scores);
                    }
                }
                catch
                {
                    //Prompt Retry Message
                    AddToGuideQueue("Saving...", "Save Failed!!!", new string[] { "Select New Device", "Disable Saving" }, 0, MessageBoxIcon.Error, Retry);
                    // The finally block still disposes the container before this return, and the
                    // screen stays open until the retry box is answered.
                    return;
                }
                finally
                {
                    // Dispose the container, to commit changes.
                    Container.Dispose();
                }

                //Prompt Completed Message
                string Title = "Saving...";
                string msg = "Save Completed!";
                string[] Choices = { "OK" };
                // ScreenEvent is raised from Completed after OK rather than here, so the screen
                // remains until the box closes.
                AddToGuideQueue(Title, msg, Choices, 0, MessageBoxIcon.Alert, Completed);
            }
            else
            {
                //Prompt Retry Message
                string Title1 = "Saving...";
                string msg1 = "Save Failed!!!";
                string[] Choices1 = { "Select New Device", "Disable Saving" };
                AddToGuideQueue(Title1, msg1, Choices1, 0, MessageBoxIcon.Error, Retry);
            }
        }
        private void Load()
        {
            //Check for bad storage device
            if (SaveDevice != null && SaveDevice.IsConnected)
            {
                //Open a Storage Container
                IAsyncResult Handle = SaveDevice.BeginOpenContainer("Tordatro_DataStream", null, null);

                // Wait for the WaitHandle to become signaled.
                Handle.AsyncWaitHandle.WaitOne();

                StorageContainer Container = SaveDevice.EndOpenContainer(Handle);

                // Close the wait handle.
                Handle.AsyncWaitHandle.Close();

                string FilePath = "Scores.sav";

                try
                {
                    // A missing file is not treated as an error: Scores keeps whatever value it
                    // had and the screen ends normally.
                    if (Container.FileExists(FilePath))
                    {
                        XmlSerializer Serializer = new XmlSerializer(typeof(SaveFile));

                        // Read the data from the file. The using block closes it even when it cannot be read.
                        using (System.IO.Stream File = Container.OpenFile(FilePath, FileMode.Open))
                        {
                            // Replaces Scores with the read object; a malformed file throws here
                            // and leads to the retry box.
                            Scores = (SaveFile)Serializer.Deserialize(File);
                        }
                    }
                }
                catch
                {
                    //Prompt Retry Message
                    AddToGuideQueue("Loading...", "Load Failed!!!", new string[] { "Select New Device", "Disable Saving" }, 0, MessageBoxIcon.Error, Retry);
                    // Skips the ScreenEvent call below, while the finally block still disposes the
                    // container.
                    return;
                }
                finally
                {
                    // Dispose the container.
                    Container.Dispose();
                }
                //Tell the Screen Done
                ScreenEvent(this, new EventArgs());

            }
            else
            {
                //Prompt Retry Message
                string Title = "Loading...";
                string msg = "Load Failed!!!";
                string[] Choices = { "Select New Device", "Disable Saving" };
                AddToGuideQueue(Title, msg, Choices, 0, MessageBoxIcon.Error, Retry);
            }
        }
        private void Retry(IAsyncResult Result)
        {
            // Only a finished message box result is read; otherwise the callback does nothing.
            if (Result.IsCompleted)
            {
                int Answer;
                try
                {
                    // EndShowMessageBox gives a nullable button index; when the box closes with no
                    // choice, .Value throws and the catch treats it as Disable Saving.
                    Answer = Guide.EndShowMessageBox(Result).Value;
                }
                catch
                {
                    Answer = 1;
                }
                //Select new Device
                if (Answer == 0)
                {
                    // Same wait as in Start, so the selector opens only after this box has fully
                    // closed.
                    while (Guide.IsVisible)
                    {
                        //Basically does nothing
                    }
                    //Prompts for storage device input
                    StorageDevice.BeginShowSelector(SelectDevice, null);
                }
                //Cancel
                if (Answer == 1)
                {
                    //Prompt Saving Disabled Message
                    string Title = "Saving Disabled";
                    string msg = "Scores will not be saved";
                    string[] Choices = { "OK" };
                    AddToGuideQueue(Title, msg, Choices, 0, MessageBoxIcon.Error, Completed);
                    
                }
            }
        }
        /// <summary>
        /// Raises ScreenEvent whatever button was chosen, so the screen ends after any final box.
        /// </summary>
        private void Completed(IAsyncResult Result)
        {
            //Tell game done!
            ScreenEvent(this, new EventArgs());
        }
        #region MessageBox
        //Stuff for Guide Message Box
        private void AddToGuideQueue(string Title, string Text, string[] Buttons, int Focus, MessageBoxIcon Icon, AsyncCallback Callback)
        {
            Guide_Title = Title;
            Guide_Text = Text;
            Guide_Buttons = Buttons;
            Guide_Focus = Focus;
            Guide_Icon = Icon;
            GuideCallback = Callback;
            // Only records the box; Update_Guide_Queue shows it on a later Update, once no other
            // Guide window is visible.
            Guide_Waiting = true;
        }
        private void Update_Guide_Queue()
        {
            // While the Guide is open the request stays pending and is tried again next Update.
            if (!Guide.IsVisible)
            {
                Guide.BeginShowMessageBox(Guide_Title, Guide_Text, Guide_Buttons, Guide_Focus, Guide_Icon, GuideCallback, null);
                // Cleared straight away so each queued box is shown once; its answer arrives later
                // through GuideCallback.
                Guide_Waiting = false;
            }
        }

        #endregion
    }
}
