/*
 * Runs the game's main menu. Each Update frame reads Up, Down and Select for player one and moves
 * the selection through nine options, wrapping at both ends. Select either raises the screen event
 * or queues a quit confirmation box. Predraw renders the option list into an off-screen render
 * target every frame, and Draw shows that texture with the logo and a layered title. The
 * confirmation goes through a one-slot queue: AddToGuideQueue stores the box's arguments,
 * Update_Guide_Queue shows the box once the Guide is free, and DoQuit raises the screen event only
 * for the first button. While the Guide is visible, menu input and redrawing are skipped.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace DataStream
{
    /// <summary>
    /// This is the screen that users see when they first run the game.
    /// </summary>
    class TitleScreen : Screen
    {

        

        /// <summary>
        /// This is a constant value holding the index of the last option in the menu.
        /// </summary>
        const int Menu_Max = 8;

        /// <summary>
        /// This is the width in pixels of the play field that every Stream runs across.
        /// </summary>
        public const int Stream_Width = 1024;

        /// <summary>
        /// This is the String that draws at the top and is aligned with the current selection.
        /// </summary>
        string Menu_String;

        /// <summary>
        /// This is the list of all of the options in the menu that will literally show up.
        /// </summary>
        string[] Menu_Option = new String[]{
            "Arcade Easy",
            "Arcade Original",
            "Corruption",
            "Waypoint",
            "Glitcher",
            "Flow Rider",
            "High Scores",
            "Credits",
            "Quit"
        };

        /// <summary>
        /// This is the index of the item that is currently selected in the menu.
        /// </summary>
        public int Menu_Selection = 0;

        /// <summary>
        /// These Guide fields form a one-slot queue for a single pending message box, so a second
        /// AddToGuideQueue call before the box is shown overwrites the first. Guide_Waiting is true
        /// while a box is stored but not yet shown.
        /// </summary>
        string Guide_Title;
        string Guide_Text;
        string[] Guide_Buttons;
        int Guide_Focus;
        bool Guide_Waiting = false;
        MessageBoxIcon Guide_Icon;
        AsyncCallback GuideCallback;

        /// <summary>
        /// Blank serves as DrawPic until the first Predraw call replaces it with the rendered menu,
        /// and it is also the texture for the highlight bar.
        /// </summary>
        Texture2D Logo
            , Blank
            , DrawPic;

        /// <summary>
        /// This is where the DrawPic is actually drawn on the screen.
        /// </summary>
        Rectangle DrawSpace;

        //Keep track of the graphics device
        GraphicsDevice Graphics_Device; 

        /// <summary>
        /// This is the array of three different SpriteFonts that
        /// are used for menu options.
        /// </summary>
        SpriteFont[] MenuFont = new SpriteFont[3];


        /// <summary>
        /// This is the main constuctor for the TitleScreen.
        /// </summary>
        /// <param name="Grafx">The GraphicsDevice used to draw the menu.</param>
        /// <param name="Content_Manager">The ContentManager for loading things that may be needed.</param>
        /// <param name="ScreenEvent">The event that happens when a screen transition needs to occur.</param>
        public TitleScreen(GraphicsDevice Grafx, ContentManager Content_Manager, EventHandler ScreenEvent)
            : base(ScreenEvent)
        {
            // Kept so that Predraw can create its render target and SpriteBatch on every frame.
            Graphics_Device = Grafx;

            //Load SpriteFonts for menu options
            MenuFont[0] = Content_Manager.Load<SpriteFont>("Fonts/MainMenuSmall");
            // MenuFont[0] draws unselected options and MenuFont[1] draws the selected option and
            // the title.
            MenuFont[1] = Content_Manager.Load<SpriteFont>("Fonts/MainMenuLarge");
            // MenuFont[2] draws the large faded copy of the selected option's name behind the
            // list.
            MenuFont[2] = Content_Manager.Load<SpriteFont>("Fonts/GremlinsHuge");

            //Load Graphics for Title
            Blank = Content_Manager.Load<Texture2D>("Graphics/Blank");
            Logo = Content_Manager.Load<Texture2D>("Graphics/RetroCade logo");

            //Add inputs into the Controller


            Controller.AddGamePadInput("Up", Buttons.DPadUp, true);
            // Several inputs share one action name, so the D-pad, the thumbstick and the arrow key
            // all move the selection up.
            Controller.AddGamePadInput("Up", Buttons.LeftThumbstickUp, true);
            Controller.AddKeyboardInput("Up", Keys.Up, true);
            Controller.AddGamePadInput("Down", Buttons.DPadDown, true);
            Controller.AddGamePadInput("Down", Buttons.LeftThumbstickDown, true);
            Controller.AddKeyboardInput("Down", Keys.Down, true);
            Controller.AddGamePadInput("Select", Buttons.A, true);
            Controller.AddKeyboardInput("Select", Keys.Space, true);

            //Setup the drawing system to draw the Title
            DrawPic = Blank;
            // DrawSpace is 1024x576, the same size as Predraw's render target, so the menu is
            // drawn unscaled with its corner at (128, 72).
            DrawSpace = new Rectangle(128, 72, 1024, 576);
        }


        /// <summary>
        /// This is the function that is called every frame to update the screen.
        /// </summary>
        /// <param name="theGameTime">The amount of time that has passed in the game.</param>
        public override void Update(GameTime theGameTime)
        {
            //Always call base update
            base.Update(theGameTime);

            //this is for the Guide Queue.
            if (Guide_Waiting == true)
            {
                // This is checked on every frame before the menu code, so a queued box opens on
                // the first frame the Guide is no longer visible.
                Update_Guide_Queue();
            }

            // While the Guide is open, BeginUpdate and EndUpdate are not called either, so this
            // menu reads no input and keeps its last rendered picture.
            if (Guide.IsVisible == false)
            {
                

                //Commands to make the main menu work.
                //-------------------------------------------------------------------------------

                //Set the Menu_String to its preferred value.
                Menu_String = Menu_Option[Menu_Selection];



                //Update the controller
                Controller.BeginUpdate();

                //If we need to swich the selection arrow to the up, do this.
                if (Controller.IsPressed("Up", PlayerOne) == true)
                {
                    // Wraps upward: pressing Up at 0 gives -1, which becomes Menu_Max (8, "Quit").
                    Menu_Selection -= 1;
                    if (Menu_Selection < 0)
                    {
                        Menu_Selection = Menu_Max;
                    }
                    Menu_String = Menu_Option[Menu_Selection];
                }

                    //If we need to switch the selection arrow down, do this.
                else if (Controller.IsPressed("Down", PlayerOne) == true)
                {
                    // Wraps downward: pressing Down at 8 gives 9, which becomes 0 ("Arcade Easy").
                    Menu_Selection += 1;
                    if (Menu_Selection > Menu_Max)
                    {
                        Menu_Selection = 0;
                    }
                    Menu_String = Menu_Option[Menu_Selection];
                }

                    //If the user wants to select a Game Game mode, do this.
                else if (Controller.IsPressed("Select", PlayerOne) == true)
                {
                    // Every option except the last raises the same event with empty EventArgs, so
                    // handlers can learn the choice only from the public Menu_Selection. Menu_Max
                    // must stay equal to Menu_Option.Length - 1, which is 8 for nine entries, or
                    // the wrap and the Quit check go out of step.
                    if (Menu_Selection != Menu_Max)
                    {
                        ScreenEvent.Invoke(this, new EventArgs());
                    }
                    else
                    {
                        // A focus of 1 opens the box on "No". DoQuit is called back when the box
                        // closes.
                        AddToGuideQueue("Quit?", "Would you really like to Quit to the Dash?", new String[2] { "Yes", "No" }, 1, MessageBoxIcon.Alert, DoQuit);
                    }
                }

                // Runs after input handling so that the rendered menu shows this frame's
                // selection.
                Predraw();

                //Don't forget to do this
                Controller.EndUpdate();
            }
        }


        /// <summary>
        /// This is the main draw function for this class object.
        /// </summary>
        /// <param name="SBatch">The SpriteBatch that is to be drawn to.</param>
        public override void Draw(SpriteBatch SBatch)
        {
            //Draw the chosen object
            SBatch.Draw(DrawPic
                , DrawSpace
                , Color.White);

            // Centres the logo on (512, 180) in screen coordinates, not relative to DrawSpace.
            SBatch.Draw(Logo
                , new Rectangle(512-Logo.Width/2, 180-Logo.Height/2, Logo.Width,Logo.Height)
                , Color.White);

            // The title is drawn three times, each copy 2 px further up and to the right: green,
            // then dark red, then red on top, which gives a stacked shadow.
            SBatch.DrawString(MenuFont[1]
                , "DATA STREAM Y2K600"
                , new Vector2(430, 190)
                , Color.ForestGreen);
            SBatch.DrawString(MenuFont[1]
                , "DATA STREAM Y2K600"
                , new Vector2(432, 188)
                , Color.DarkRed);
            SBatch.DrawString(MenuFont[1]
                , "DATA STREAM Y2K600"
                , new Vector2(434, 186)
                , Color.Red);
        }



        /// <summary>
        /// This function draws the things that will always show up on the screen.
        /// </summary>
        private void Predraw()
        {
            // This is the y of the first row inside the render target. Each row moves it down by
            // the height of "0" in that row's font, so the larger selected row pushes the rows
            // below it further down.
            int New_Line_y = 200;
            // i counts rows because foreach gives no index. It is compared with Menu_Selection.
            int i = 0;

            //Make a new RenderTarget
            RenderTarget2D Menu = new RenderTarget2D(Graphics_Device,
                1024,
                576,
                true,
                SurfaceFormat.Color,
                DepthFormat.Depth24);

            //Set the RenderTarget to Menu
            Graphics_Device.SetRenderTarget(Menu);

            //Create a new SpriteBatch for this function
            SpriteBatch Canvas = new SpriteBatch(Graphics_Device);

            //Clear Graphics_Device (which is now the RenderTarget) with the color transparent
            Graphics_Device.Clear(Color.Transparent);

            //Begin Canvas with the nessary commands to make things look filtered
            Canvas.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

            //Draw the shadow for the Menu_String
            Canvas.DrawString(MenuFont[2]
                , Menu_String
                , new Vector2(512 - MenuFont[2].MeasureString(Menu_String).X / 2, 300)
                , new Color(34, 129, 34, 100));



            //Loop to Draw out the menu options.
            foreach (string Current in Menu_Option)
            {
                // The selected row gets a translucent green bar across the full 1024 px width,
                // then three copies of its text offset by 2 px (black, dark red, red).
                if (i == Menu_Selection)
                {
                    //Draw the Highlight
                    Canvas.Draw(Blank
                        , new Rectangle(0, New_Line_y + 5, 1024, (int)MenuFont[1].MeasureString("0").Y)
                        , new Color(34, 139, 34, 100));

                    //Draw the Shadowed Text
                    Canvas.DrawString(MenuFont[1]
                        , Current
                        , new Vector2(954 - MenuFont[1].MeasureString(Current).X, New_Line_y + 6)
                        , Color.Black);
                    // The right edge of the text is set by subtracting the measured width: a 200
                    // px wide string drawn at 950 starts at x 750 and ends at 950.
                    Canvas.DrawString(MenuFont[1]
                        , Current
                        , new Vector2(952 - MenuFont[1].MeasureString(Current).X, New_Line_y + 8)
                        , Color.DarkRed);
                    Canvas.DrawString(MenuFont[1]
                        , Current
                        , new Vector2(950 - MenuFont[1].MeasureString(Current).X, New_Line_y + 10)
                        , Color.Red);

                    // Advances by the large font's line height because this row used MenuFont[1].
                    New_Line_y += (int)MenuFont[1].MeasureString("0").Y;
                }
                else
                {
                    //Draw out all the non-shadowed text
                    Canvas.DrawString(MenuFont[0]
                        , Current
                        , new Vector2(950 - MenuFont[0].MeasureString(Current).X, New_Line_y + 10)
                        , Color.White);
                    // Unselected rows use the small white font, also right-aligned to x 950.
                    New_Line_y += (int)MenuFont[0].MeasureString("0").Y; //Used to find the height of the string


                }
                // Kept in step with the foreach so that the row index matches Menu_Option's order.
                i += 1;
            }

            //End the Canvas
            Canvas.End();

            //Change the RenderTarget back to default
            Graphics_Device.SetRenderTarget(null);

            //Set DrawPic to Menu, freeing the last frame's render target (never Blank)
            if (DrawPic != Blank) DrawPic.Dispose();
            DrawPic = Menu;

            // The SpriteBatch is disposed here. The new render target lives on as DrawPic and is
            // drawn by Draw.
            Canvas.Dispose();
        }


        /// <summary>
        /// This is the Queue for adding things to be displayed on the Guide.
        /// </summary>
        /// <param name="Title">The Title for the Guide.</param>
        /// <param name="Text">The Text that will be drawn.</param>
        /// <param name="Buttons">The text of the buttons.</param>
        /// <param name="Focus">Which button to start on.</param>
        /// <param name="Icon">What type of icon to show.</param>
        /// <param name="Callback">What function to go back to.</param>
        private void AddToGuideQueue(String Title, String Text, String[] Buttons, int Focus, MessageBoxIcon Icon, AsyncCallback Callback)
        {
            // Stores the arguments only; the box is shown later from Update through
            // Update_Guide_Queue.
            Guide_Title = Title;
            Guide_Text = Text;
            Guide_Buttons = Buttons;
            Guide_Focus = Focus;
            Guide_Icon = Icon;
            GuideCallback = Callback;

            // Set last, so the next Update sees a complete request.
            Guide_Waiting = true;
        }


        /// <summary>
        /// This function updates the Guide Queue.
        /// </summary>
        private void Update_Guide_Queue()
        {
            // The Guide shows one box at a time, so the request waits until nothing is visible.
            // The flag is cleared only after the call, so the request stays pending until then.
            if (Guide.IsVisible == false)
            {
                Guide.BeginShowMessageBox(Guide_Title, Guide_Text, Guide_Buttons, Guide_Focus, Guide_Icon, GuideCallback, null);
                Guide_Waiting = false;
            }
        }

        /// <summary>
        /// Called when the quit box closes. It raises the screen event only when "Yes" was chosen.
        /// </summary>
        private void DoQuit(IAsyncResult Result)
        {
            // The value starts at 1 ("No"), so an exception from EndShowMessageBox counts as
            // declining.
            int? returnValue = 1;
            try
            {
                // A cancelled box gives null, which also fails the == 0 test below.
                returnValue = Guide.EndShowMessageBox(Result);
            }
            catch { }

            // 0 is the index of "Yes" in the button array built in Update.
            if (returnValue == 0)
            {
                // Menu_Selection still holds Menu_Max here, because input is ignored while the
                // Guide is visible.
                ScreenEvent.Invoke(this, new EventArgs());
            }

        }
    }
}
