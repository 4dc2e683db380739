/*
 * Owns every screen, keeps one as Screen_Current and forwards each Update and Draw to that one
 * only. Each screen raises its own EventHandler when finished, and the matching handler here picks
 * the next screen, often setting a flag or calling a start method on it first. The path runs from
 * Splash to controller detection, then a save-screen load, then the title menu, from which games,
 * high scores and credits branch. Behind every screen, Draw paints 65 text rows that scroll down
 * one pixel per frame, with a new row of random binary digits entering at the top once per line
 * height.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace DataStream
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        #region Screens & Background

        ControllerDetectScreen Screen_Controller;
        TitleScreen Screen_Title;
        GameScreen Screen_Game;
        Splash Screen_Splash;
        SaveLoad Screen_Save;
        HighScores Screen_HS;
        Credits Screen_Credits;

        /// <summary>
        /// The only screen that is updated and drawn; the event handlers reassign it.
        /// </summary>
        Screen Screen_Current;

        SpriteFont Background_Font;
        /// <summary>
        /// Y offset of row 0, kept between minus one line height and 0.
        /// </summary>
        int Background_BaseY = 0;
        /// <summary>
        /// Rows 0 to 64 run top to bottom, and new rows always enter at index 0.
        /// </summary>
        string[] Background_Strings = new string[65];
        Color Background_Colour = Color.ForestGreen;

        #endregion
           
        #region Set up

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            Components.Add(new GamerServicesComponent(this));

            // The screens centre their content on x 640, which assumes this 1280-wide buffer.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            Background_Font = Content.Load<SpriteFont>("Fonts/MenuFont");

            Screen_Controller = new ControllerDetectScreen(Content, new EventHandler(ControllerDetectScreenEvent));

            #region Setup Screens

            Screen_Title = new TitleScreen(GraphicsDevice, Content, new EventHandler(TitleScreenEvent));
            Screen_Game = new GameScreen(GraphicsDevice, Content, new EventHandler(GameEvent));
            Screen_Splash = new Splash(GraphicsDevice, Content, new EventHandler(SplashEvent));
            Screen_Save = new SaveLoad(Content, new EventHandler(SaveEvent));
            Screen_HS = new HighScores(Content, new EventHandler(HSEvent));
            Screen_Credits = new Credits(Content, new EventHandler(CreditsEvent));

            // Splash comes first, and its event leads on to Screen_Controller.
            Screen_Current = Screen_Splash;

            #endregion

            #region Background

            // Every row starts empty so Draw never passes null to DrawString. The preset lines
            // below are then pushed down and off as new rows arrive.
            for (int Loop = 0; Loop < 65; Loop++)
            {
                Background_Strings[Loop] = "";
            }
            Background_Strings[1] = "                   Connection Established... Intercepting data stream.";
            Background_Strings[2] = "                   Establishing Connection... Attempt 1/10";

            Background_Strings[4] = "                   DRANORIX Entertainment Presents";
            Background_Strings[5] = "                   Tordatro: DATA STREAM Y2K600";
            Background_Strings[6] = "                   (c) 2011 DRANORIX Entertainment";

            #endregion
        }

        protected override void UnloadContent()
        {
        }

        #endregion

        #region Update

        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            // Only the current screen gets input. If an event switches screens during this call,
            // the new screen starts updating on the next frame.
            Screen_Current.Update(gameTime);

            base.Update(gameTime);
        }

        #endregion

        #region Draw

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            // The background is drawn first so the current screen draws over it in the same batch.
            // Each row's y is Background_BaseY + Loop * the height of "0".
            for (int Loop = 0; Loop < 65; Loop++)
            {
                spriteBatch.DrawString(Background_Font, Background_Strings[Loop], new Vector2(0, Background_BaseY + (Loop * Background_Font.MeasureString("0").Y)), Background_Colour);
            }

            Screen_Current.Draw(spriteBatch);

            spriteBatch.End();

            base.Draw(gameTime);

            // Scrolling is tied to Draw calls, one pixel each, not to elapsed time.
            Background_BaseY += 1;
            // Example with a 20 pixel line height: NewString sets BaseY to -20, hiding row 0 above
            // the screen. After 20 frames BaseY reaches 0, the next frame makes it 1, and
            // NewString runs again, so rows move exactly one line before each shift.
            if (Background_BaseY > 0)
            {
                NewString();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Loading happens on the save screen, and SaveEvent then sees DoLoad and moves on to the
        /// title.
        /// </summary>
        public void ControllerDetectScreenEvent(Object Obj, EventArgs e)
        {
            Screen_Current = Screen_Save;
            Screen_Save.StartLoad();
        }

        public void TitleScreenEvent(Object Obj, EventArgs e)
        {
            // Selections 0 to 5 start the six modes in this order, 6 opens high scores, 7 opens
            // credits and 8 exits. Any other value keeps the title screen current.
            if (Screen_Title.Menu_Selection == 0)
            {
                Screen_Game.NewGame(GameScreen.GameMode.ArcadeEasy);
                Screen_Current = Screen_Game;
            }
            else
            {
                if (Screen_Title.Menu_Selection == 1)
                {
                    Screen_Game.NewGame(GameScreen.GameMode.Arcade);
                    Screen_Current = Screen_Game;
                }
                else
                {
                    if (Screen_Title.Menu_Selection == 2)
                    {
                        Screen_Game.NewGame(GameScreen.GameMode.Corruption);
                        Screen_Current = Screen_Game;
                    }
                    else
                    {
                        if (Screen_Title.Menu_Selection == 3)
                        {
                            Screen_Game.NewGame(GameScreen.GameMode.Waypoint);
                            Screen_Current = Screen_Game;
                        }
                        else
                        {
                            if (Screen_Title.Menu_Selection == 4)
                            {
                                Screen_Game.NewGame(GameScreen.GameMode.Glitcher);
                                Screen_Current = Screen_Game;
                            }
                            else
                            {
                                if (Screen_Title.Menu_Selection == 5)
                                {
                                    Screen_Game.NewGame(GameScreen.GameMode.FlowRider);
                                    Screen_Current = Screen_Game;
                                }
                                else
                                {
                                    if (Screen_Title.Menu_Selection == 6)
                                    {
                                        // Refresh isn't called here, so the table opens on
                                        // whatever mode HighScores last held.
                                        Screen_Current = Screen_HS;
                                        Screen_HS.ReturnTo_Menu = true;
                                    }
                                    else
                                    {
                                        if (Screen_Title.Menu_Selection == 7)
                                        {
                                            Screen_Current = Screen_Credits;
                                        }
                                        else
                                        {
                                            if (Screen_Title.Menu_Selection == 8)
                                            {
                                                this.Exit();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void GameEvent(Object Obj, EventArgs e)
        {
            // Selection 3 ends a game: with DoSave set it saves and then shows high scores,
            // otherwise it returns to the title. Selection 1 views high scores and comes back to
            // the game, 4 goes to the title, and other values change nothing.
            if (Screen_Game.Menu_Selected == 3)
            {
                if (Screen_Game.DoSave)
                {
                    Screen_Current = Screen_Save;
                    Screen_Save.StartSave();
                    // The cast keeps the integer value, so GameScreen.GameMode and
                    // HighScores.GameMode must list the modes in the same order.
                    Screen_HS.Refresh((HighScores.GameMode)Screen_Game.Actual_Mode);
                }
                else
                {
                    Screen_Current = Screen_Title;
                }
            }
            else
            {
                if (Screen_Game.Menu_Selected == 1)
                {
                    Screen_Current = Screen_HS;
                    // False makes HSEvent return to Screen_Game instead of the title, and no title
                    // music plays on leaving.
                    Screen_HS.ReturnTo_Menu = false;
                    Screen_HS.Refresh((HighScores.GameMode)Screen_Game.Actual_Mode);
                }
                else
                {
                    if (Screen_Game.Menu_Selected == 4)
                    {
                        Screen_Current = Screen_Title;
                    }
                }
            }
        }

        public void SplashEvent(Object Obj, EventArgs e)
        {
            Screen_Current = Screen_Controller;
        }

        public void SaveEvent(Object Obj, EventArgs e)
        {
            // DoLoad tells the save screen's two uses apart: after loading, go to the title; after
            // saving, show the high-score table, which then returns to the menu.
            if (Screen_Save.DoLoad)
            {
                Screen_Current = Screen_Title;
            }
            else
            {
                Screen_Current = Screen_HS;
                Screen_HS.ReturnTo_Menu = true;
            }
        }

        void HSEvent(Object Obj, EventArgs e)
        {
            if (Screen_HS.ReturnTo_Menu)
            {
                Screen_Current = Screen_Title;
            }
            else
            {
                Screen_Current = Screen_Game;
            }
        }

        void CreditsEvent(Object Obj, EventArgs e)
        {
            Screen_Current = Screen_Title;
        }
     
        #endregion

        #region Background

        /// <summary>
        /// Called from Draw each time a full line has scrolled into place.
        /// </summary>
        void NewString()
        {
            Random Rand = new Random();
            string StringOut = "";
            // Moves the rows back up by one line height so the shift below looks continuous on
            // screen.
            Background_BaseY = -(int)Background_Font.MeasureString("0").Y;

            // Runs from the bottom up so each row is copied on before it is overwritten; the old
            // row 64 is dropped.
            for (int Loop = 64; Loop > 0; Loop--)
            {
                Background_Strings[Loop] = Background_Strings[Loop - 1];
            }

            // Builds 120 characters, each 0 or 1 from Rand.Next(2).
            for (int Loop = 0; Loop < 120; Loop++)
            {
                StringOut += Rand.Next(2).ToString();
            }
            Background_Strings[0] = StringOut;
        }

        #endregion
    }
}
