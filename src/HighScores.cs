/*
 * Shows one of six ten-entry high-score tables from the shared Screen.Scores. The player steps
 * between modes with Left and Right, and Quit raises ScreenEvent. Refresh, or a Left or Right
 * press, changes SetMode. Draw then sees that SetMode differs from ShowMode and calls SetupHS,
 * which copies that mode's names and scores into local arrays and sets the heading. The caller
 * sets ReturnTo_Menu before showing the screen, and it decides whether leaving plays title music.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DataStream
{
    class HighScores : Screen
    {
        #region Variables

        /// <summary>
        /// Read on Quit: when true, leaving restarts the title music, and Game1 uses the same flag
        /// to pick the next screen.
        /// </summary>
        public bool ReturnTo_Menu;

        Texture2D Logo;
        Texture2D Blank;
        SpriteFont Font;

        string ModeName = "Arcade (Original)";
        /// <summary>
        /// Values run 0 to 5 in this order, and Update's wrap-around treats ArcadeEasy as the
        /// lowest and FlowRider as the highest.
        /// </summary>
        public enum GameMode { ArcadeEasy, Arcade, Corruption, Waypoint, Glitcher, FlowRider }
        string[] Name = new string[10];
        int[] Score = new int[10];
        /// <summary>
        /// Because it starts unequal to SetMode, the first Draw calls SetupHS, so the arrays are
        /// filled before they are drawn even if Refresh was never called.
        /// </summary>
        GameMode ShowMode = GameMode.Corruption;
        public GameMode SetMode = GameMode.Arcade;

        #endregion

        #region Setup

        public HighScores(ContentManager Content_Manager, EventHandler ScreenEvent) : base(ScreenEvent)
        {
            Logo = Content_Manager.Load<Texture2D>("Graphics//Tordatro logo");
            Blank = Content_Manager.Load<Texture2D>("Graphics//Blank");
            Font = Content_Manager.Load<SpriteFont>("Fonts//MainMenuLarge");

            Controller.AddGamePadInput("Left", Buttons.DPadLeft, true);
            Controller.AddGamePadInput("Left", Buttons.LeftThumbstickLeft, true);
            Controller.AddKeyboardInput("Left", Keys.Left, true);
            Controller.AddGamePadInput("Right", Buttons.DPadRight, true);
            Controller.AddGamePadInput("Right", Buttons.LeftThumbstickRight, true);
            Controller.AddKeyboardInput("Right", Keys.Right, true);
            // Quit has six bindings, so B, Escape, A, Enter, Start or Space all leave the screen.
            Controller.AddGamePadInput("Quit", Buttons.B, true);
            Controller.AddKeyboardInput("Quit", Keys.Escape, true);
            Controller.AddGamePadInput("Quit", Buttons.A, true);
            Controller.AddKeyboardInput("Quit", Keys.Enter, true);
            Controller.AddGamePadInput("Quit", Buttons.Start, true);
            Controller.AddKeyboardInput("Quit", Keys.Space, true);
        }

        /// <summary>
        /// Sets the mode and loads its table at once, instead of waiting for Draw to notice the
        /// change.
        /// </summary>
        public void Refresh(GameMode Mode)
        {
            SetMode = Mode;
            SetupHS();
        }

        /// <summary>
        /// Syncing ShowMode first stops Draw from reloading every frame. Screen.Scores must be
        /// non-null before this runs.
        /// </summary>
        void SetupHS()
        {
            ShowMode = SetMode;

            // Score sets don't follow enum order: ArcadeEasy, Arcade and Corruption use sets 0 to
            // 2, but FlowRider uses set 3, Glitcher 4 and Waypoint 5.
            if (ShowMode == GameMode.ArcadeEasy)
            {
                // The angle brackets show that Left and Right cycle through the modes.
                ModeName = "< Arcade (Easy) >";
                for (int Loop = 0; Loop < 10; Loop++)
                {
                    // Copies exactly ten entries into this screen's own arrays, so each saved set
                    // must hold at least ten.
                    Score[Loop] = Screen.Scores.Scores_0[Loop];
                    Name[Loop] = Screen.Scores.Names_0[Loop];
                }
            }
            else
            {
                if (ShowMode == GameMode.Arcade)
                {
                    ModeName = "< Arcade (Original) >";
                    for (int Loop = 0; Loop < 10; Loop++)
                    {
                        Score[Loop] = Screen.Scores.Scores_1[Loop];
                        Name[Loop] = Screen.Scores.Names_1[Loop];
                    }
                }
                else
                {
                    if (ShowMode == GameMode.Corruption)
                    {
                        ModeName = "< Corruption >";
                        for (int Loop = 0; Loop < 10; Loop++)
                        {
                            Score[Loop] = Screen.Scores.Scores_2[Loop];
                            Name[Loop] = Screen.Scores.Names_2[Loop];
                        }
                    }
                    else
                    {
                        if (ShowMode == GameMode.FlowRider)
                        {
                            ModeName = "< Flow Rider >";
                            for (int Loop = 0; Loop < 10; Loop++)
                            {
                                Score[Loop] = Screen.Scores.Scores_3[Loop];
                                Name[Loop] = Screen.Scores.Names_3[Loop];
                            }
                        }
                        else
                        {
                            if (ShowMode == GameMode.Glitcher)
                            {
                                ModeName = "< Glitcher >";
                                for (int Loop = 0; Loop < 10; Loop++)
                                {
                                    Score[Loop] = Screen.Scores.Scores_4[Loop];
                                    Name[Loop] = Screen.Scores.Names_4[Loop];
                                }
                            }
                            else
                            {
                                if (ShowMode == GameMode.Waypoint)
                                {
                                    ModeName = "< WayPoint >";
                                    for (int Loop = 0; Loop < 10; Loop++)
                                    {
                                        Score[Loop] = Screen.Scores.Scores_5[Loop];
                                        Name[Loop] = Screen.Scores.Names_5[Loop];
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Only one action is taken per frame: Left wins over Right, and Right wins over Quit.
        /// </summary>
        public override void Update(GameTime theGameTime)
        {
            base.Update(theGameTime);

            Controller.BeginUpdate();

            if (Controller.IsPressed("Left", PlayerOne))
            {
                // Enum arithmetic: from ArcadeEasy (0), subtracting 1 gives -1, which wraps to
                // FlowRider (5).
                SetMode -= 1;
                if ((int)SetMode < 0)
                {
                    SetMode = GameMode.FlowRider;
                }
            }
            else
            {
                if (Controller.IsPressed("Right", PlayerOne))
                {
                    // From FlowRider (5), adding 1 gives 6, past the last value, so it wraps to
                    // ArcadeEasy (0).
                    SetMode += 1;
                    if ((int)SetMode > (int)GameMode.FlowRider)
                    {
                        SetMode = GameMode.ArcadeEasy;
                    }
                }
                else
                {
                    if (Controller.IsPressed("Quit", PlayerOne))
                    {
                        // The event fires before the music check. Game1's HSEvent reads
                        // ReturnTo_Menu without changing it, so the screen choice and the music
                        // agree.
                        ScreenEvent.Invoke(this, new EventArgs());

                        if (ReturnTo_Menu)
                        {
                            Screen.SoundEngine.Play(crescendo.Music.Title, false);
                        }
                    }
                }
            }

            // Closes the begin/end pair opened at the top of Update.
            Controller.EndUpdate();
        }

        #endregion

        #region Draw

        public override void Draw(SpriteBatch SBatch)
        {
            // Loads lazily here, which also covers Left and Right changes made in Update.
            if (ShowMode != SetMode)
            {
                SetupHS();
            }
            
            // The heading bar spans x 128 to 1152, centred on the 1280-wide screen.
            SBatch.Draw(Blank, new Rectangle(128, 100, 1024, 50), Color.Blue);
            SBatch.DrawString(Font, ModeName, new Vector2(640 - Font.MeasureString(ModeName).X / 2, 100), Color.Red);

            bool Switch = false;
            Color Font_Colour = Color.White;
            int Base = 150;

            // Row y is 150 + Loop * 50, so entry 3 sits at y 300 and the ten rows end at y 650.
            for (int Loop = 0; Loop < 10; Loop++)
            {
                // Switch starts false, so entries 1, 3, 5, 7 and 9 get the translucent band.
                if (Switch)
                {
                    SBatch.Draw(Blank, new Rectangle(128, Base + (Loop * 50), 1024, 50), new Color(34, 139, 34, 100));
                }

                Font_Colour = Color.White;

                if (Loop == 0)
                {
                    Font_Colour = Color.Gold;
                }
                // This test comes after the gold one, so a matching name in first place is drawn
                // gray, not gold.
                if (Name[Loop] == "DRANORIX Entertainment")
                {
                    Font_Colour = Color.Gray;
                }

                // Names are right-aligned to end at x 640 and scores start at x 660, leaving a 20
                // pixel gap.
                SBatch.DrawString(Font, Name[Loop], new Vector2(640 - Font.MeasureString(Name[Loop]).X, Base + (Loop * 50)), Font_Colour);
                SBatch.DrawString(Font, Score[Loop].ToString(), new Vector2(660, Base + (Loop * 50)), Font_Colour);
                Switch = !Switch;
            }
        }

        #endregion
    }
}
