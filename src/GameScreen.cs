/*
 * Runs the play screen for six game modes that all share one array of Stream lanes, indexed 0 to
 * Current_Streams, with stream 0 as the lane the player starts on. NewGame fills that array and
 * the mode settings. Update then acts as a per-frame state machine over GameState and ends each
 * pass with PreDraw, which renders the lanes into the DrawPic texture that Draw shows beneath its
 * menus and HUD. Message boxes go through a one-slot queue that opens them only while the Guide is
 * hidden, and their callbacks chain saving, name entry and quitting. High scores are copied in
 * from Screen.Scores, ranked locally, then copied back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using static DataStream.crescendo;

namespace DataStream
{
    /// <summary>
    /// Keeps every piece of one session's state in fields, and NewGame resets them before each run.
    /// Game_State picks which branch of Update and Draw runs, and Game_Mode picks the rules inside
    /// the Playing branch.
    /// </summary>
    class GameScreen: Screen
    {
        /// <summary>
        /// Stores the different special gamestates available to the player
        /// </summary>
        enum GameState
        {
            /// <summary>
            /// Waiting_To_Begin has value 0, so it is the field's value before NewGame runs.
            /// NewGame always leaves the screen in HowToPlay. Paused resumes through
            /// Waiting_To_Begin with the countdown already running. GameOver is left only through
            /// the save dialogs or ScreenEvent.
            /// </summary>
            Waiting_To_Begin, Paused, Playing, GameOver, HowToPlay
        }
        /// <summary>
        /// A list of all the gamemodes currently available to the player
        /// </summary>
        public enum GameMode
        {
            /// <summary>
            /// ArcadeEasy is only a menu choice and a score table. NewGame stores it in Actual_Mode
            /// but runs it with Game_Mode set to Arcade, and the two are then told apart only by
            /// Error_Death, Current_Streams and Difficulty_Offset. SetHighScores maps each value to
            /// its Screen.Scores table by name, not by this order.
            /// </summary>
            ArcadeEasy, Arcade, Corruption, Waypoint, Glitcher, FlowRider
        }
        /// <summary>
        /// The maximum number of streams
        /// </summary>
        private const int Const_MaxStreams = 20;
        /// <summary>
        /// Timer count during pause
        /// </summary>
        private const int Const_Unpausetimer = 100;
        /// <summary>
        /// Timer count for a special stream
        /// </summary>
        private const int Const_SpecialTimer = 100;
        /// <summary>
        /// Base cost of opening a new stream
        /// </summary>
        private const int Const_NewChannelCost = 5;
        /// <summary>
        /// a trigger for a queued guide message
        /// </summary>
        private bool Guide_Waiting = false;
        /// <summary>
        /// some variables as input for a QUEUE type setup to allow forcing the xbox guide to appear after a delay to minimise the chance of a crash
        /// </summary>
        private string Guide_Title;
        /// <summary>
        /// Guide_Title through GuideCallback hold a single pending request. AddToGuideQueue
        /// overwrites all of them, so if two requests are queued before Update_Guide_Queue opens
        /// the first, only the later one is shown.
        /// </summary>
        private string Guide_Text;
        /// <summary>
        /// Button captions. The callbacks get back the chosen index, where 0 is the first caption:
        /// Yes, Save or Quit in the dialogs built here.
        /// </summary>
        private string[] Guide_Buttons;
        /// <summary>
        /// Index of the button that starts with focus. It is 1 for the quit question, so Cancel is
        /// preselected there, and 0 for every save prompt.
        /// </summary>
        private int Guide_Focus;
        private MessageBoxIcon Guide_Icon;
        /// <summary>
        /// Invoked by the Guide when the box closes. The callbacks queued in this class are
        /// SaveHighScore, RetryHighScore and Quit.
        /// </summary>
        private AsyncCallback GuideCallback;
        /// <summary>
        /// holds the player's position on a potential new highscore list
        /// </summary>
        private int FinalPlace;
        /// <summary>
        /// a trigger to check highscore status
        /// </summary>
        private bool HighScore;
        /// <summary>
        /// a trigger to track high scores
        /// </summary>
        private bool CheckedHS = false;
        /// <summary>
        /// a trigger to save high scores
        /// </summary>
        public bool DoSave = false;
        /// <summary>
        /// the names for this difficulty level's high score board
        /// </summary>
        private string[] HNames = new string[11];
        /// <summary>
        /// the scores for this difficulty level's high score board
        /// </summary>
        private int[] HScores = new int[11];
        /// <summary>
        /// the color of the player
        /// </summary>
        private Color Colour_Player;
        /// <summary>
        /// a trigger for respawning
        /// </summary>
        private bool ReSpawning;
        /// <summary>
        /// an array of streams
        /// </summary>
        private Stream[] Streams = new Stream[Const_MaxStreams + 1];

        /// <summary>
        /// Kept so PreDraw can create a fresh render target and SpriteBatch on every processed
        /// update.
        /// </summary>
        private GraphicsDevice Graphics_Device;

        /// <summary>
        /// Rule set in force during play; for an ArcadeEasy run this holds Arcade.
        /// </summary>
        private GameState Game_State;
        private GameMode Game_Mode;
        /// <summary>
        /// Public copy of the mode passed to NewGame, including ArcadeEasy. SaveScores reads it to
        /// choose the score table to write.
        /// </summary>
        public GameMode Actual_Mode;

        //Fonts
        private SpriteFont Font_Score;
        /// <summary>
        /// Font_Combo draws the big banner text: Paused, GAME OVER, the countdown and the combo and
        /// time numbers. The menu fonts draw menu items and scores, and Font_Score draws the How To
        /// Play lines.
        /// </summary>
        private SpriteFont Font_Standard;
        private SpriteFont Font_Combo;
        private SpriteFont Font_Menu_Large;
        private SpriteFont Font_Menu_Small;

        //Textures
        private Texture2D Logo;
        /// <summary>
        /// A texture stretched into every solid rectangle: lane bands, obstacles, errors, the
        /// player, hearts and menu panels.
        /// </summary>
        private Texture2D Blank;
        /// <summary>
        /// Render target produced by PreDraw. This screen disposes the previous one whenever a new
        /// one replaces it, and the field stays null until the first PreDraw.
        /// </summary>
        private Texture2D DrawPic;

        //Booleans
        /// <summary>
        /// Should the special event be active?
        /// </summary>
        private bool Do_Special;
        /// <summary>
        /// Are we coming from the pause menu?
        /// </summary>
        private bool FromMenu;
        /// <summary>
        /// How many deaths until we lose the game?
        /// </summary>
        private int Error_Death;
        /// <summary>
        /// How many colissions allow the "combo" timer to reset to full
        /// </summary>
        private int ComboFull = 255;
        /// <summary>
        /// how many points an error is worth
        /// </summary>
        private int ErrorPoints;
        /// <summary>
        /// Tint for DrawPic. NewGame sets it to 255, and the GameOver branch lowers it by 1 per
        /// update, fading the lanes out over 255 updates.
        /// </summary>
        private int Screen_Alpha;
        /// <summary>
        /// Index of the highest lane in use, not a count. Lanes 0 to Current_Streams are live, so
        /// Arcade with Current_Streams 3 has four lanes. Stream 0 is the lane the player starts and
        /// respawns on.
        /// </summary>
        private int Current_Streams;
        /// <summary>
        /// Index into Streams of the lane holding the player. Lane changes move it by one, and
        /// InsertPlayer copies the horizontal position across.
        /// </summary>
        private int Player_Stream;
        /// <summary>
        /// In Arcade this counts deaths upward and shortens error spawn gaps. In FlowRider and
        /// Glitcher it holds the remaining hearts, starting at 3 and counting down to game over.
        /// </summary>
        private int Player_Deaths;
        /// <summary>
        /// Points in Arcade, Waypoint and Glitcher, completed waves in Corruption, and completed
        /// sectors in FlowRider. It is public.
        /// </summary>
        public int score;
        /// <summary>
        /// In Arcade this is the score multiplier and is kept at 1 or more. In Waypoint and
        /// Glitcher it is the seconds left, dropping by one every ComboFull updates (60, about a
        /// second).
        /// </summary>
        private int Combo;
        /// <summary>
        /// Counts down from ComboFull each update while Combo is above 0 and no respawn runs.
        /// Arcade also uses it as the alpha of the combo number, so the number fades as the next
        /// drop nears.
        /// </summary>
        private int Combo_timer;
        /// <summary>
        /// Index of the lane currently marked Is_Special, or 0 for none. Every picker draws from 1
        /// upward, so the start lane is never made special.
        /// </summary>
        private int Special_Channel;
        /// <summary>
        /// A float because it loses elapsed seconds in some steps and whole units per update in
        /// others. Errors caught while no special lane is open also take Combo off it in Arcade.
        /// </summary>
        private float Special_Timer;
        /// <summary>
        /// A random number generator
        /// </summary>
        private Random RND = new Random();
        /// <summary>
        /// A random number generator with set values used to ensure consistency in waypoint and flowrider
        /// </summary>
        private Random WayRND;
        /// <summary>
        /// Counts how many combo points we have
        /// </summary>
        private int Combo_Points;
        /// <summary>
        /// Number of errors placed and not yet caught or removed with their lane. AddError raises
        /// it, catches and KillChannel lower it, and the spawn rules in Update compare it with a
        /// cap.
        /// </summary>
        private int Error_Counter;
        /// <summary>
        /// Used to stagger error spawns
        /// </summary>
        private int Error_Timer;
        /// <summary>
        /// Used to hold the timer before we do an actual spawn
        /// </summary>
        private int Error_Override;
        /// <summary>
        /// Secondary difficulty levels
        /// </summary>
        private int Difficulty_Offset;
        /// <summary>
        /// keeps track of player row progress
        /// </summary>
        private int Row_Points;
        /// <summary>
        /// a counter for the cost of adding a new line based on how many additional new lines have been added recently
        /// </summary>
        private int NewLineCost;
        /// <summary>
        /// First scrolled line shown on the How To Play screen, kept between 0 and HTP_MaxCount.
        /// </summary>
        private int HTP_CurCount = 0;
        /// <summary>
        /// Set to 23 by Set_HTP. Draw shows lines HTP_CurCount+1 to HTP_CurCount+13, so at 23 the
        /// last visible line is index 36, the last one each mode fills.
        /// </summary>
        private int HTP_MaxCount = 0;
        /// <summary>
        /// Index 0 is the fixed title line and the rest scroll. Only indices 0 to 36 are ever
        /// assigned.
        /// </summary>
        private string[] HTP_Strings = new string[50];

        /// <summary>
        /// trigger for manual scrolling on HTP screen
        /// </summary>
        private bool scroll_Delay = true;

        /// <summary>
        /// Countdown timer before start of game
        /// </summary>
        private int Counter = Const_Unpausetimer;
        /// <summary>
        /// have we done the countdown to start yet?
        /// </summary>
        private bool Do_CountDown = false;

        public string[] Menu_Options = new string[] { "Resume", "Score Board", "Quit" };
        /// <summary>
        /// Highlighted pause item, from 0 (Resume) to 3 (Quit), wrapping at both ends. Update also
        /// sets it to 3 or 4 right before some ScreenEvent calls, and it is public.
        /// </summary>
        public int Menu_Selected = 0;

        /// <summary>
        /// Constructor for this screen
        /// </summary>
        /// <param name="Grafx">the graphics device being used to render graphics</param>
        /// <param name="Content_Manager">the Content Manager to handle textures and soundbanks</param>
        /// <param name="ScreenEvent">the EventHandler that handles screen change events</param>
        public GameScreen(GraphicsDevice Grafx, ContentManager Content_Manager, EventHandler ScreenEvent) : base(ScreenEvent)
        {
            //Attach the relevant textures
            Graphics_Device = Grafx;
            // Textures and fonts are loaded once here and kept for the life of the screen, so
            // every later NewGame reuses them.
            Blank = Content_Manager.Load<Texture2D>("Graphics/Blank");
            Logo = Content_Manager.Load<Texture2D>("Graphics/RetroCade logo");

            //Attach the relevant fonts
            Font_Score = Content_Manager.Load<SpriteFont>("Fonts/Instructions");
            Font_Standard = Content_Manager.Load<SpriteFont>("Fonts/MenuFont");
            Font_Combo = Content_Manager.Load<SpriteFont>("Fonts/GremlinsHuge");
            Font_Menu_Large = Content_Manager.Load<SpriteFont>("Fonts/MainMenuLarge");
            Font_Menu_Small = Content_Manager.Load<SpriteFont>("Fonts/MainMenuSmall");

            //Setup the controller bindings
            Controller.AddKeyboardInput("Move_Up", Keys.Up, true);
            Controller.AddGamePadInput("Move_Up", Buttons.DPadUp, true);
            Controller.AddGamePadInput("Move_Up", Buttons.LeftThumbstickUp, true);
            Controller.AddKeyboardInput("Move_Down", Keys.Down, true);
            Controller.AddGamePadInput("Move_Down", Buttons.DPadDown, true);
            Controller.AddGamePadInput("Move_Down", Buttons.LeftThumbstickDown, true);
            Controller.AddKeyboardInput("Move_Left", Keys.Left, false);
            Controller.AddGamePadInput("Move_Left", Buttons.DPadLeft, false);
            Controller.AddGamePadInput("Move_Left", Buttons.LeftThumbstickLeft, false);
            Controller.AddKeyboardInput("Move_Right", Keys.Right, false);
            Controller.AddGamePadInput("Move_Right", Buttons.DPadRight, false);
            Controller.AddGamePadInput("Move_Right", Buttons.LeftThumbstickRight, false);
            // Escape is bound to both Paused and Tap_B. Paused is read in Playing and GameOver,
            // and Tap_B in HowToPlay, so on a keyboard the one key pauses, confirms game over and
            // backs out of the instructions.
            Controller.AddKeyboardInput("Paused", Keys.Escape, true);
            Controller.AddGamePadInput("Paused", Buttons.Start, true);
            Controller.AddKeyboardInput("Tap_A", Keys.Space, true);
            Controller.AddGamePadInput("Tap_A", Buttons.A, true);
            Controller.AddKeyboardInput("Tap_B", Keys.Escape, true);
            Controller.AddGamePadInput("Tap_B", Buttons.B, true);
            Controller.AddKeyboardInput("Cheat", Keys.Enter, true);
            Controller.AddGamePadInput("Cheat", Buttons.X, true);
            // Repeat_Up and Repeat_Down reuse the Up/Down keys and sticks with the flag false.
            // They are read only by the How To Play scroller, which throttles them with
            // scroll_Delay.
            Controller.AddGamePadInput("Repeat_Up", Buttons.DPadUp, false);
            Controller.AddGamePadInput("Repeat_Down", Buttons.DPadDown, false);
            Controller.AddGamePadInput("Repeat_Up", Buttons.LeftThumbstickUp, false);
            Controller.AddGamePadInput("Repeat_Down", Buttons.LeftThumbstickDown, false);
            Controller.AddKeyboardInput("Repeat_Up", Keys.Up, false);
            Controller.AddKeyboardInput("Repeat_Down", Keys.Down, false);
        }
        /// <summary>
        /// This method draws to the screen
        /// </summary>
        /// <param name="SBatch">The SpriteBatch that will be used to handle the drawing</param>
        public override void Draw(SpriteBatch SBatch)
        {
            string Text;
            int yPos;
            string[] Strings;
            // The layout assumes a 1280 by 720 frame centred on x 640. DrawPic is stretched into a
            // 1024 by 576 box at (128, 72), and most text is centred by subtracting half of its
            // MeasureString width.
            switch (Game_State)
            {
                case GameState.Paused:
                    SBatch.Draw(DrawPic, new Rectangle(128, 72, 1024, 576), new Color(Screen_Alpha, Screen_Alpha, Screen_Alpha, 0));
                    // The lanes are drawn first, so this 100-alpha black panel darkens them
                    // beneath the pause menu.
                    SBatch.Draw(Blank, new Rectangle(128, 72, 1024, 576), new Color(0, 0, 0, 100));
                    // The logo sits behind a title that is drawn three times, two pixels apart, in
                    // green, dark red and red for a layered shadow. The same stacking recurs for
                    // other headings.
                    SBatch.Draw(Logo, new Rectangle(512 - Logo.Width / 2, 180 - Logo.Height / 2, Logo.Width, Logo.Height), Color.White);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(430, 190), Color.ForestGreen);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(432, 188), Color.DarkRed);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(434, 186), Color.Red);
                    Text = ">>>Paused<<<";
                    yPos = 220;
                    SBatch.Draw(Blank, new Rectangle(0, yPos + 20, 1280, 80), Color.Blue);
                    SBatch.Draw(Blank, new Rectangle(0, yPos + 20, 1280, 80), Color.White);
                    // Five copies of the banner, shifted a few pixels and shaded from black to
                    // light green, give an outlined look. Each copy is centred on x 640 from its
                    // measured width.
                    SBatch.DrawString(Font_Combo, Text, new Vector2(640 - (int)(Font_Combo.MeasureString(Text).X / 2) - 4, yPos + 4), Color.Black);
                    SBatch.DrawString(Font_Combo, Text, new Vector2(640 - (int)(Font_Combo.MeasureString(Text).X / 2) - 2, yPos + 3), Color.DarkGreen);
                    SBatch.DrawString(Font_Combo, Text, new Vector2(640 - (int)(Font_Combo.MeasureString(Text).X / 2), yPos + 2), Color.ForestGreen);
                    SBatch.DrawString(Font_Combo, Text, new Vector2(640 - (int)(Font_Combo.MeasureString(Text).X / 2) + 4, yPos), Color.LightGreen);
                    SBatch.DrawString(Font_Combo, Text, new Vector2(640 - (int)(Font_Combo.MeasureString(Text).X / 2) + 2, yPos + 1), Color.Green);

                    yPos = 338;

                    // These four labels line up with Menu_Selected and with the switch in Update's
                    // Paused branch: 0 Resume, 1 High Scores, 2 How To Play, 3 Quit To Menu.
                    Strings = new string[] { "Resume", "High Scores", "How To Play", "Quit To Menu" };
                    for (int i = 0; i <= 3; i++)
                    {
                        // The highlighted item gets a 100-pixel-tall panel and the large font, and
                        // the others get 70 pixels and the small font. yPos advances by each
                        // item's own height, so the items below the selection shift down.
                        if (Menu_Selected == i)
                        {
                            SBatch.Draw(Blank, new Rectangle(400, yPos, 480, 100), new Color(34, 139, 34, 150));
                            SBatch.DrawString(Font_Menu_Large, Strings[i], new Vector2(642 - (int)(Font_Menu_Large.MeasureString(Strings[i]).X / 2), yPos + 24), Color.Black);
                            SBatch.DrawString(Font_Menu_Large, Strings[i], new Vector2(644 - (int)(Font_Menu_Large.MeasureString(Strings[i]).X / 2), yPos + 25), Color.Red);
                            yPos += 100;
                        }
                        else
                        {
                            SBatch.Draw(Blank, new Rectangle(520, yPos, 240, 70), new Color(0, 75, 0, 100));
                            SBatch.DrawString(Font_Menu_Small, Strings[i], new Vector2(644 - (int)(Font_Menu_Small.MeasureString(Strings[i]).X / 2), yPos + 20), Color.DarkRed);
                            yPos += 70;
                        }
                    }
                    break;
                case GameState.GameOver:
                    // Here Screen_Alpha feeds all four tint channels, so the lanes dim as the
                    // GameOver branch counts it down from 255.
                    SBatch.Draw(DrawPic, new Rectangle(128, 72, 1024, 576), new Color(Screen_Alpha, Screen_Alpha, Screen_Alpha, Screen_Alpha));
                    SBatch.Draw(Logo, new Rectangle(644 - Logo.Width / 2, 120 - Logo.Height / 2, Logo.Width, Logo.Height), Color.White);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(560, 130), Color.ForestGreen);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(562, 128), Color.DarkRed);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(564, 126), Color.Red);

                    Text = "GAME OVER";
                    SBatch.DrawString(Font_Combo, Text, new Vector2(645 - Font_Combo.MeasureString(Text).X / 2, 156), Color.LightGray);
                    SBatch.DrawString(Font_Combo, Text, new Vector2(644 - Font_Combo.MeasureString(Text).X / 2, 158), Color.Black);
                    SBatch.DrawString(Font_Combo, Text, new Vector2(642 - Font_Combo.MeasureString(Text).X / 2, 162), Color.White);
                    SBatch.DrawString(Font_Combo, Text, new Vector2(641 - Font_Combo.MeasureString(Text).X / 2, 164), Color.DarkGray);
                    SBatch.DrawString(Font_Combo, Text, new Vector2(643 - Font_Combo.MeasureString(Text).X / 2, 160), Color.Red);
                    // An ArcadeEasy run lands in the Arcade case because its Game_Mode is Arcade.
                    // Corruption and FlowRider label the number as servers and sectors because
                    // score counts waves and sectors in those modes.
                    switch (Game_Mode)
                    {
                        case GameMode.Arcade:
                            Text = "Your Score";
                            yPos = 250;
                            SBatch.DrawString(Font_Menu_Small, Text, new Vector2(644 - Font_Menu_Small.MeasureString(Text).X / 2, yPos), Color.White);
                            SBatch.DrawString(Font_Menu_Large, score.ToString(), new Vector2(644 - Font_Menu_Large.MeasureString(score.ToString()).X / 2, yPos + 20), Color.Red);
                            break;
                        case GameMode.Corruption:
                            Text = "You Disabled";
                            yPos = 250;
                            SBatch.DrawString(Font_Menu_Small, Text, new Vector2(644 - Font_Menu_Small.MeasureString(Text).X / 2, yPos), Color.White);
                            SBatch.DrawString(Font_Menu_Large, score.ToString() + " Servers", new Vector2(644 - Font_Menu_Large.MeasureString(score.ToString()).X / 2, yPos + 20), Color.Red);
                            break;
                        case GameMode.Waypoint:
                            Text = "Your Score";
                            yPos = 250;
                            SBatch.DrawString(Font_Menu_Small, Text, new Vector2(644 - Font_Menu_Small.MeasureString(Text).X / 2, yPos), Color.White);
                            SBatch.DrawString(Font_Menu_Large, score.ToString(), new Vector2(644 - Font_Menu_Large.MeasureString(score.ToString()).X / 2, yPos + 20), Color.Red);
                            break;
                        case GameMode.FlowRider:
                            Text = "You Infected";
                            yPos = 250;
                            SBatch.DrawString(Font_Menu_Small, Text, new Vector2(644 - Font_Menu_Small.MeasureString(Text).X / 2, yPos), Color.White);
                            SBatch.DrawString(Font_Menu_Large, score.ToString() + " Sectors", new Vector2(644 - Font_Menu_Large.MeasureString(score.ToString()).X / 2, yPos + 20), Color.Red);
                            break;
                        case GameMode.Glitcher:
                            Text = "Your Score";
                            yPos = 250;
                            SBatch.DrawString(Font_Menu_Small, Text, new Vector2(644 - Font_Menu_Small.MeasureString(Text).X / 2, yPos), Color.White);
                            SBatch.DrawString(Font_Menu_Large, score.ToString(), new Vector2(644 - Font_Menu_Large.MeasureString(score.ToString()).X / 2, yPos + 20), Color.Red);
                            break;
                    }
                    yPos = 320;
                    // Shows only the first five of the ten entries. By now CheckHighScores may
                    // have shifted them and inserted the player's row.
                    for (int i = 0; i < 5; i++)
                    {
                        SBatch.DrawString(Font_Menu_Large, HNames[i], new Vector2(650 - Font_Menu_Large.MeasureString(HNames[i]).X, yPos), Color.ForestGreen);
                        SBatch.DrawString(Font_Menu_Large, HScores[i].ToString(), new Vector2(700, yPos), Color.ForestGreen);
                        //Set glowing names for 1st place
                        if (i == 0)
                        {
                            // First place always gets a gold copy two pixels below and right,
                            // whatever the name.
                            SBatch.DrawString(Font_Menu_Large, HNames[i], new Vector2(652 - Font_Menu_Large.MeasureString(HNames[i]).X, yPos + 2), Color.Gold);
                            SBatch.DrawString(Font_Menu_Large, HScores[i].ToString(), new Vector2(702, yPos + 2), Color.Gold);
                        }
                        else
                        {
                            //Set developer names
                            if (HNames[i] == "DRANORIX Entertainment")
                            {
                                // Lower rows are tinted by comparing the name text with a fixed
                                // developer name and with the "<New Entry>" placeholder that
                                // CheckHighScores writes. Any other name gets a plain white
                                // overlay.
                                SBatch.DrawString(Font_Menu_Large, HNames[i], new Vector2(652 - Font_Menu_Large.MeasureString(HNames[i]).X, yPos + 2), Color.DarkBlue);
                                SBatch.DrawString(Font_Menu_Large, HScores[i].ToString(), new Vector2(702, yPos + 2), Color.DarkBlue);
                            }
                            else
                            {
                                //set new player names
                                if (HNames[i] == "<New Entry>")
                                {
                                    // The placeholder row gets an extra copy four pixels off, so
                                    // the player's own entry stands out until NameEntry replaces
                                    // the name.
                                    SBatch.DrawString(Font_Menu_Large, HNames[i], new Vector2(654 - Font_Menu_Large.MeasureString(HNames[i]).X, yPos + 4), Color.ForestGreen);
                                    SBatch.DrawString(Font_Menu_Large, HScores[i].ToString(), new Vector2(704, yPos + 4), Color.ForestGreen);
                                    SBatch.DrawString(Font_Menu_Large, HNames[i], new Vector2(652 - Font_Menu_Large.MeasureString(HNames[i]).X, yPos + 2), Color.Blue);
                                    SBatch.DrawString(Font_Menu_Large, HScores[i].ToString(), new Vector2(702, yPos + 2), Color.Blue);
                                }
                                else
                                {
                                    // set boring names
                                    SBatch.DrawString(Font_Menu_Large, HNames[i], new Vector2(652 - Font_Menu_Large.MeasureString(HNames[i]).X, yPos + 2), Color.White);
                                    SBatch.DrawString(Font_Menu_Large, HScores[i].ToString(), new Vector2(702, yPos + 2), Color.White);
                                }
                            }
                        }
                        yPos += 50;
                    }

                    string Display = " ";
                    string Prompt = " ";
                    if (HighScore)
                    {
                        Display = "New High Score!";
                        // FinalPlace is zero-based, so a player placed at index 2 is told they are
                        // #3.
                        Prompt = "You are #" + (FinalPlace + 1) + "! - Press A for glory";
                    }
                    else
                    {
                        Display = "You Did not rank";
                        Prompt = "Press A to QUIT in shame";
                    }

                    SBatch.DrawString(Font_Menu_Large, Display, new Vector2(638 - Font_Menu_Large.MeasureString(Display).X / 2, yPos - 4), Color.DarkRed);
                    SBatch.DrawString(Font_Menu_Large, Display, new Vector2(642 - Font_Menu_Large.MeasureString(Display).X / 2, yPos - 2), Color.Red);
                    yPos += 30;
                    SBatch.DrawString(Font_Menu_Large, Prompt, new Vector2(638 - Font_Menu_Large.MeasureString(Prompt).X / 2, yPos + 2), Color.ForestGreen);
                    SBatch.DrawString(Font_Menu_Large, Prompt, new Vector2(642 - Font_Menu_Large.MeasureString(Prompt).X / 2, yPos + 0), Color.LawnGreen);
                    break;
                case GameState.Waiting_To_Begin:
                    SBatch.Draw(DrawPic, new Rectangle(128, 72, 1024, 576), new Color(Screen_Alpha, Screen_Alpha, Screen_Alpha, Screen_Alpha));
                    // Counter starts at Const_Unpausetimer (100), and the word changes at 60 and
                    // at 30. Above 60 shows Ready, 31 to 60 shows Set, and 30 or less shows GO!.
                    if (Do_CountDown)
                    {
                        //Draw the countdown on the screen
                        if (Counter > Const_Unpausetimer * 0.60)
                            Text = "Ready";
                        else
                        {
                            if (Counter > Const_Unpausetimer * 0.30)
                                Text = "Set";
                            else
                                Text = "GO!";
                        }
                        // Five offset copies, from black to red, make the countdown word stand
                        // out. Each copy is centred from its measured width and cast to whole
                        // pixels.
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(640 - (Font_Combo.MeasureString(Text).X / 2)), 360), Color.Black);
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(642 - (Font_Combo.MeasureString(Text).X / 2)), 359), Color.DarkGray);
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(644 - (Font_Combo.MeasureString(Text).X / 2)), 358), Color.Gray);
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(648 - (Font_Combo.MeasureString(Text).X / 2)), 357), Color.DarkRed);
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(648 - (Font_Combo.MeasureString(Text).X / 2)), 356), Color.Red);
                    }
                    else
                    {
                        // Until A is pressed the countdown has not started, so Counter stays at
                        // 100 and this prompt shows instead.
                        Text = "Press A to Begin";
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(636 - (Font_Combo.MeasureString(Text).X / 2)), 260), Color.Black);
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(638 - (Font_Combo.MeasureString(Text).X / 2)), 259), Color.DarkGray);
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(640 - (Font_Combo.MeasureString(Text).X / 2)), 258), Color.Gray);
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(642 - (Font_Combo.MeasureString(Text).X / 2)), 257), Color.DarkRed);
                        SBatch.DrawString(Font_Combo, Text, new Vector2((int)(644 - (Font_Combo.MeasureString(Text).X / 2)), 255), Color.Red);
                    }
                    switch (Game_Mode)
                    {
                        case GameMode.Corruption:
                            SBatch.Draw(Logo, new Rectangle(638 - Logo.Width / 2, 140 - Logo.Height / 2, Logo.Width, Logo.Height), Color.White);
                            // In Corruption score counts completed waves, so the wave about to
                            // start is score + 1.
                            Text = "WAVE: " + (score + 1);
                            SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(638 - (Font_Menu_Large.MeasureString(Text).X / 2)), 160), Color.Black);
                            SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(639 - (Font_Menu_Large.MeasureString(Text).X / 2)), 159), Color.DarkGray);
                            SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(640 - (Font_Menu_Large.MeasureString(Text).X / 2)), 158), Color.Gray);
                            SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(641 - (Font_Menu_Large.MeasureString(Text).X / 2)), 157), Color.DarkBlue);
                            SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(642 - (Font_Menu_Large.MeasureString(Text).X / 2)), 155), Color.Blue);
                            break;
                        case GameMode.Glitcher:
                            // In Glitcher, Difficulty_Offset rises by one per cleared wave and
                            // wraps from 4 back to 0. The bonus panel therefore appears after
                            // waves 1 to 3, 5 to 7 and so on, but not before the first wave or
                            // after every fourth.
                            if (Difficulty_Offset > 0)
                            {
                                SBatch.Draw(Logo, new Rectangle(638 - Logo.Width / 2, 140 - Logo.Height / 2, Logo.Width, Logo.Height), Color.White);
                                // When a wave is cleared, Update adds Combo to score and NewWave
                                // then adds 30 seconds, so Combo - 30 recovers the bonus just
                                // paid. Finishing with 45 seconds left adds 45 points and makes
                                // Combo 75, and this line shows 45.
                                Text = "TIME BONUS: " + (Combo - 30) + " Points";
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(638 - (Font_Menu_Large.MeasureString(Text).X / 2)), 450), Color.Black);
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(639 - (Font_Menu_Large.MeasureString(Text).X / 2)), 449), Color.DarkGray);
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(640 - (Font_Menu_Large.MeasureString(Text).X / 2)), 448), Color.Gray);
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(641 - (Font_Menu_Large.MeasureString(Text).X / 2)), 447), Color.DarkBlue);
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(642 - (Font_Menu_Large.MeasureString(Text).X / 2)), 445), Color.Yellow);
                                Text = "Score: " + score + " Points";
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(638 - (Font_Menu_Large.MeasureString(Text).X / 2)), 500), Color.Black);
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(639 - (Font_Menu_Large.MeasureString(Text).X / 2)), 499), Color.DarkGray);
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(640 - (Font_Menu_Large.MeasureString(Text).X / 2)), 498), Color.Gray);
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(641 - (Font_Menu_Large.MeasureString(Text).X / 2)), 497), Color.DarkBlue);
                                SBatch.DrawString(Font_Menu_Large, Text, new Vector2((int)(642 - (Font_Menu_Large.MeasureString(Text).X / 2)), 495), Color.Red);
                            }
                            break;
                    }
                    break;
                case GameState.Playing:
                    SBatch.Draw(DrawPic, new Rectangle(128, 72, 1024, 576), new Color(Screen_Alpha, Screen_Alpha, Screen_Alpha, Screen_Alpha));
                    switch (Game_Mode)
                    {
                        case GameMode.ArcadeEasy:
                            // In Arcade Combo_timer counts down from 255. Using it as alpha fades
                            // the combo number toward its next drop, and the number snaps back to
                            // full whenever a caught error refills the timer.
                            SBatch.DrawString(Font_Combo, Combo.ToString(), new Vector2(200, 150), new Color(255, 0, 0, Combo_timer));
                            SBatch.DrawString(Font_Menu_Large, "SCORE:" + score.ToString(), new Vector2(150, 600), Color.Red);
                            break;
                        case GameMode.Arcade:
                            SBatch.DrawString(Font_Combo, Combo.ToString(), new Vector2(200, 150), new Color(255, 0, 0, Combo_timer));
                            SBatch.DrawString(Font_Menu_Large, "SCORE:" + score.ToString(), new Vector2(150, 600), Color.Red);
                            break;
                        case GameMode.Corruption:
                            // The lane count shifts from green toward red as it grows: red is 55 +
                            // 10n and green is 255 - 10n. Three lanes give (85, 225, 0) and twenty
                            // give (255, 55, 0); twenty is the count at which one more lane death
                            // ends Corruption.
                            SBatch.DrawString(Font_Combo, Current_Streams.ToString(), new Vector2(200, 150), new Color(55 + Current_Streams * 10, 255 - Current_Streams * 10, 0));
                            SBatch.DrawString(Font_Menu_Large, "WAVE:" + (score + 1).ToString(), new Vector2(150, 600), Color.Red);

                            // Shown only when a single lane above the start lane remains and the
                            // player is on it. Special_Timer drives the text colour.
                            if (Current_Streams == 1 && Player_Stream == 1)
                            {
                                SBatch.DrawString(Font_Menu_Large, "Closing Stream... Please wait", new Vector2(655 - Font_Menu_Large.MeasureString("Closing Stream... Please wait").X / 2, 250), new Color(255 - (Special_Timer * 2), 255 - (Special_Timer * 2), 255 - (Special_Timer * 2)));
                            }
                            break;
                        case GameMode.Waypoint:
                            // Waypoint's Combo is the time left. It turns red at 10 seconds or
                            // less, which is also when Update switches to the warning tick.
                            if (Combo > 10)
                            {
                                SBatch.DrawString(Font_Combo, Combo.ToString(), new Vector2(200, 150), Color.Blue);
                            }
                            else
                            {
                                SBatch.DrawString(Font_Combo, Combo.ToString(), new Vector2(200, 150), Color.Red);
                            }
                            SBatch.DrawString(Font_Menu_Large, "SCORE:" + score.ToString(), new Vector2(150, 600), Color.Red);
                            break;
                        case GameMode.FlowRider:
                            // The sector number goes at the top because the lives row takes the
                            // bottom.
                            SBatch.DrawString(Font_Menu_Large, "SECTOR:" + score.ToString(), new Vector2(150, 57), Color.Red);
                            int xPos = 150;
                            yPos = 600;

                            // Player_Deaths counts lives here. Each life is a heart of 10-pixel
                            // squares: a dark red copy offset by (5, 2), then the red heart, after
                            // which xPos ends 100 pixels further right. The three Row_Points
                            // checks below then draw a partial heart in thirds at the next slot.
                            for (int i = 1; i <= Player_Deaths; i++)
                            {
                                xPos += 5;
                                yPos += 2;
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 25, 10, 10), Color.DarkRed);
                                SBatch.Draw(Blank, new Rectangle(xPos + 5, yPos + 20, 10, 10), Color.DarkRed);
                                SBatch.Draw(Blank, new Rectangle(xPos + 10, yPos + 15, 10, 10), Color.DarkRed);
                                SBatch.Draw(Blank, new Rectangle(xPos - 10, yPos + 5, 10, 10), Color.DarkRed);
                                SBatch.Draw(Blank, new Rectangle(xPos + 15, yPos + 10, 10, 10), Color.DarkRed);
                                xPos -= 5;
                                yPos -= 2;
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 25, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 5, yPos + 20, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 5, yPos + 20, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 10, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 10, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 15, yPos + 10, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 15, yPos + 10, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 10, yPos + 5, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 10, yPos + 5, 10, 10), Color.Red);
                                xPos += 100;
                            }
                            // FlowRider's Row_Points only runs from 0 to 2, because the third red
                            // block resets it and adds a life. The partial heart here therefore
                            // shows at most two layers.
                            if (Row_Points > 0)
                            {
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 25, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 5, yPos + 20, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 5, yPos + 20, 10, 10), Color.Red);
                            }
                            if (Row_Points > 1)
                            {
                                SBatch.Draw(Blank, new Rectangle(xPos - 10, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 10, yPos + 15, 10, 10), Color.Red);
                            }
                            if (Row_Points > 2)
                            {
                                SBatch.Draw(Blank, new Rectangle(xPos - 15, yPos + 10, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 15, yPos + 10, 10, 10), Color.Red);
                            }
                            break;
                        case GameMode.Glitcher:
                            SBatch.DrawString(Font_Menu_Large, "SCORE:" + score.ToString(), new Vector2(150, 600), Color.Red);
                            // Seconds left are shown at the lower right with a dark red shadow
                            // three pixels off. The number is white above 10 and red at 10 or
                            // below.
                            SBatch.DrawString(Font_Combo, Combo.ToString(), new Vector2(903 - Font_Combo.MeasureString(Combo.ToString()).X / 2, 553), Color.DarkRed);
                            if (Combo > 10)
                            {
                                SBatch.DrawString(Font_Combo, Combo.ToString(), new Vector2(900 - Font_Combo.MeasureString(Combo.ToString()).X / 2, 550), Color.White);
                            }
                            else
                            {
                                SBatch.DrawString(Font_Combo, Combo.ToString(), new Vector2(900 - Font_Combo.MeasureString(Combo.ToString()).X / 2, 550), Color.Red);
                            }

                            xPos = 500;
                            yPos = 600;
                            for (int i = 1; i <= Player_Deaths; i++)
                            {
                                xPos += 5;
                                yPos += 2;
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 25, 10, 10), Color.DarkRed);
                                SBatch.Draw(Blank, new Rectangle(xPos + 5, yPos + 20, 10, 10), Color.DarkRed);
                                SBatch.Draw(Blank, new Rectangle(xPos + 10, yPos + 15, 10, 10), Color.DarkRed);
                                SBatch.Draw(Blank, new Rectangle(xPos - 10, yPos + 5, 10, 10), Color.DarkRed);
                                SBatch.Draw(Blank, new Rectangle(xPos + 15, yPos + 10, 10, 10), Color.DarkRed);
                                xPos -= 5;
                                yPos -= 2;
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 25, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 5, yPos + 20, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 5, yPos + 20, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 10, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 10, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 15, yPos + 10, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 15, yPos + 10, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 10, yPos + 5, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 10, yPos + 5, 10, 10), Color.Red);
                                xPos += 100;
                            }
                            // In Glitcher, Row_Points runs from 0 to 3. Right after a heart is
                            // broken into quarters all three layers draw and the heart still looks
                            // whole, and each later timeout removes one layer.
                            if (Row_Points > 0)
                            {
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 25, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos - 5, yPos + 20, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 5, yPos + 20, 10, 10), Color.Red);
                            }
                            if (Row_Points > 1)
                            {
                                SBatch.Draw(Blank, new Rectangle(xPos - 10, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos, yPos + 15, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 10, yPos + 15, 10, 10), Color.Red);
                            }
                            if (Row_Points > 2)
                            {
                                SBatch.Draw(Blank, new Rectangle(xPos - 15, yPos + 10, 10, 10), Color.Red);
                                SBatch.Draw(Blank, new Rectangle(xPos + 15, yPos + 10, 10, 10), Color.Red);
                            }
                            break;
                    }
                    break;
                // The instructions screen shows a fixed title from HTP_Strings[0] and a 13-line
                // window starting after HTP_CurCount. Each line is drawn four times in black
                // around a centre copy, giving an outline.
                case GameState.HowToPlay:
                    SBatch.Draw(Blank, new Rectangle(128, 272, 1024, 376), new Color(34, 139, 34, 200));
                    SBatch.Draw(Logo, new Rectangle(512 - Logo.Width / 2, 180 - Logo.Height / 2, Logo.Width, Logo.Height), Color.White);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(430, 190), Color.ForestGreen);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(432, 188), Color.DarkRed);
                    SBatch.DrawString(Font_Menu_Large, "DATA STREAM Y2K600", new Vector2(434, 186), Color.Red);
                    if (FromMenu)
                    {
                        Text = "Press A to Return to the Pause Menu";
                    }
                    else
                    {
                        Text = "Press [A] to Begin the Game";
                    }
                    SBatch.DrawString(Font_Menu_Large, "  Scroll", new Vector2(900, 155), Color.White);
                    SBatch.DrawString(Font_Menu_Large, " Up/Down", new Vector2(900, 190), Color.White);
                    SBatch.DrawString(Font_Menu_Large, "for more", new Vector2(900, 225), Color.White);
                    // The prompt depends on FromMenu, which NewGame clears and the pause menu
                    // sets; it matches where A leads in Update.
                    SBatch.DrawString(Font_Menu_Small, Text, new Vector2(630 - Font_Menu_Small.MeasureString(Text).X / 2, 240), Color.White);
                    SBatch.DrawString(Font_Score, HTP_Strings[0], new Vector2(623 - (int)(Font_Score.MeasureString(HTP_Strings[0]).X / 2), 278), Color.Black);
                    SBatch.DrawString(Font_Score, HTP_Strings[0], new Vector2(623 - (int)(Font_Score.MeasureString(HTP_Strings[0]).X / 2), 282), Color.Black);
                    SBatch.DrawString(Font_Score, HTP_Strings[0], new Vector2(625 - (int)(Font_Score.MeasureString(HTP_Strings[0]).X / 2), 278), Color.Black);
                    SBatch.DrawString(Font_Score, HTP_Strings[0], new Vector2(625 - (int)(Font_Score.MeasureString(HTP_Strings[0]).X / 2), 282), Color.Black);
                    SBatch.DrawString(Font_Score, HTP_Strings[0], new Vector2(624 - (int)(Font_Score.MeasureString(HTP_Strings[0]).X / 2), 280), Color.Red);
                    // Line spacing is half the height of a measured ".". With HTP_CurCount at its
                    // limit of 23, the window reads indices up to 36.
                    for (int i = 1; i < 14; i++)
                    {
                        SBatch.DrawString(Font_Score, HTP_Strings[HTP_CurCount + i], new Vector2(633 - (int)(Font_Score.MeasureString(HTP_Strings[HTP_CurCount + i]).X / 2), 278 + (int)(Font_Score.MeasureString(".").Y / 2) * i), Color.Black);
                        SBatch.DrawString(Font_Score, HTP_Strings[HTP_CurCount + i], new Vector2(633 - (int)(Font_Score.MeasureString(HTP_Strings[HTP_CurCount + i]).X / 2), 282 + (int)(Font_Score.MeasureString(".").Y / 2) * i), Color.Black);
                        SBatch.DrawString(Font_Score, HTP_Strings[HTP_CurCount + i], new Vector2(635 - (int)(Font_Score.MeasureString(HTP_Strings[HTP_CurCount + i]).X / 2), 278 + (int)(Font_Score.MeasureString(".").Y / 2) * i), Color.Black);
                        SBatch.DrawString(Font_Score, HTP_Strings[HTP_CurCount + i], new Vector2(635 - (int)(Font_Score.MeasureString(HTP_Strings[HTP_CurCount + i]).X / 2), 282 + (int)(Font_Score.MeasureString(".").Y / 2) * i), Color.Black);
                        SBatch.DrawString(Font_Score, HTP_Strings[HTP_CurCount + i], new Vector2(634 - (int)(Font_Score.MeasureString(HTP_Strings[HTP_CurCount + i]).X / 2), 280 + (int)(Font_Score.MeasureString(".").Y / 2) * i), Color.LightGray);
                    }
                    break;
            }
        }
        /// <summary>
        /// Renders the streams to a texture
        /// </summary>
        private void PreDraw()
        {
            // The texture is as tall as the sum of every live lane's StreamHeight, and Draw
            // squeezes it into 576 pixels. Each lane's share of the screen is therefore its height
            // over the total: with heights 10, 20 and 30 the target is 60 pixels tall and the 20
            // band fills a third.
            int ydiff = 0;
            for (int i = Current_Streams; i >= 0; i--)
            {
                ydiff += (int)Streams[i].StreamHeight;
            }
            // A new 1024-wide target and SpriteBatch are created on every call. Update calls this
            // at the end of each processed frame, and NewGame calls it once during setup.
            RenderTarget2D RTarg = new RenderTarget2D(Graphics_Device, 1024, ydiff, true, SurfaceFormat.Color, DepthFormat.Depth24);
            Graphics_Device.SetRenderTarget(RTarg);
            SpriteBatch SPB = new SpriteBatch(Graphics_Device);
            // Clearing to transparent leaves no leftovers in pixels that no band covers.
            Graphics_Device.Clear(Color.Transparent);
            // NonPremultiplied blending matches colours such as (255, 255, 255, 100) and (34, 139,
            // 34, 220), which are written with straight alpha.
            SPB.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);

            int currentY = 0;
            // Lanes are drawn from the highest index at the top down to stream 0 at the bottom,
            // each band currentY pixels from the top. Errors, then obstacles, then the player are
            // painted over the band in that order.
            for (int i = Current_Streams; i >= 0; i--)
            {
                //Draw each streams colour 
                SPB.Draw(Blank, new Rectangle(0, currentY, 1024, (int)Streams[i].StreamHeight), Streams[i].Colour_DrawColor);
                //draw all errors in that stream
                foreach (int x in Streams[i].Errors)
                {
                    // Errors are stored as ints and obstacles as floats. Both give the left x of
                    // an ObstacleWidth-wide block that spans the lane's full height.
                    SPB.Draw(Blank, new Rectangle(x, currentY, Stream.ObstacleWidth, (int)Streams[i].StreamHeight), Streams[i].Colour_Error);
                }
                //Draw all obstacles in that stream
                foreach (float x in Streams[i].Obstacles)
                {
                    SPB.Draw(Blank, new Rectangle((int)x, currentY, Stream.ObstacleWidth, (int)Streams[i].StreamHeight), Streams[i].Colour_Block);
                }
                //draw the player on this stream, if it's there
                if (Streams[i].PlayerHere == true)
                {
                    // The player is drawn last so it covers any error or obstacle beneath it. It
                    // appears only on the lane whose PlayerHere flag is set.
                    SPB.Draw(Blank, new Rectangle((int)Streams[i].PlayerPos, currentY, Stream.ObstacleWidth, (int)Streams[i].StreamHeight), Colour_Player);
                }
                //move down the screen
                currentY += (int)Streams[i].StreamHeight;
            }
            SPB.End();
            // The back buffer must be restored before Draw runs; otherwise Draw's SpriteBatch
            // would render into RTarg.
            Graphics_Device.SetRenderTarget(null);
            // The old texture is disposed only after the new one is fully rendered, and is then
            // replaced, so DrawPic never points at a disposed target.
            if (DrawPic != null) DrawPic.Dispose();
            DrawPic = RTarg;
            SPB.Dispose();
        }
        /// <summary>
        /// This method is called 60 times per second to handle changes to the screen
        /// </summary>
        /// <param name="theGameTime">The gametime object for the game (where this is drawn) - used to processing timers etc.</param>
        public override void Update(GameTime theGameTime)
        {
            base.Update(theGameTime);
            // The queued message box is offered once per update, before any input, so a box
            // requested last frame opens as soon as the Guide is free.
            if (Guide_Waiting)
            {
                Update_Guide_Queue();
            }

            // While any Guide window is visible, the whole game branch, the Controller update and
            // PreDraw are all skipped. Play and timers freeze behind the dialog, and DrawPic keeps
            // its last frame.
            if (!Guide.IsVisible)
            {
                // BeginUpdate here and EndUpdate at the bottom surround this pass's IsPressed
                // checks. The Playing branch calls BeginUpdate a second time before its pause and
                // movement checks.
                Controller.BeginUpdate();
                switch (Game_State)
                {
                    case GameState.Waiting_To_Begin:
                        //if the countdown has started
                        if (Do_CountDown)
                        {
                            //reduce the counter
                            Counter -= theGameTime.ElapsedGameTime.Milliseconds / 10;
                            //if the player decides to skip...
                            if (Controller.IsPressed("Tap_A", PlayerOne) && Do_CountDown)
                            {
                                //end the countdown at once
                                Counter = 0;
                            }
                        }
                        else //if the game hasn't started yet
                        {   //wait for the player to hit button a
                            // Only the first A press starts the countdown. Once it runs, A is read
                            // by the branch above instead, which skips straight to play by zeroing
                            // Counter.
                            if (Controller.IsPressed("Tap_A", PlayerOne) && !Do_CountDown)
                            {
                                Do_CountDown = true;
                                //bam count down!
                            }
                        }
                        //if the count down is complete
                        if (Counter <= 0)
                        {
                            //begin the game!
                            Game_State = GameState.Playing;
                        }
                        break;
                    case GameState.Playing:
                        //If the combo isn't less than 0...
                        if (Combo > 0 && ReSpawning == false)
                        {
                            //reduce it by 1 every second.
                            Combo_timer--;
                            // Combo drops by one each time Combo_timer runs out, and the timer
                            // refills to ComboFull. That is 255 updates in Arcade and 60 in
                            // Waypoint and Glitcher, so at 60 updates per second the timed modes
                            // lose one second of clock per second of play.
                            if (Combo_timer <= 0)
                            {
                                Combo--;
                                //reset the timer for the next reduction...
                                Combo_timer = ComboFull;
                                //casual arcade mode
                                if (Game_Mode == GameMode.Arcade)
                                {
                                    // Arcade keeps the multiplier at 1 or more: a drop to 0 is
                                    // undone at once, and the down sound plays only for real
                                    // drops.
                                    if (Combo == 0)
                                    {
                                        Combo = 1;
                                        Combo_timer = ComboFull;
                                    }
                                    else
                                    {
                                        Screen.SoundEngine.Play(SFX.Arcade_ComboDown);
                                    }
                                }
                                else
                                {
                                    //in the timed modes, play a tick for each second...
                                    if (Game_Mode == GameMode.Glitcher || Game_Mode == GameMode.Waypoint)
                                    {
                                        // The timed modes tick on every drop and switch to the
                                        // warning sound once 10 seconds or fewer remain.
                                        if (Combo > 10)
                                        {

                                            Screen.SoundEngine.Play(SFX.Arcade_ChangeStream);
                                        }
                                        else
                                        {
                                            Screen.SoundEngine.Play(SFX.Frogger_TimeDown);
                                        }

                                    }
                                }
                            }
                        }
                        else
                        {
                            //otherwise, we need to set the combo back to 1 for casual arcade mode and make sure the timer has stopped at 0
                            if (Game_Mode == GameMode.Arcade)
                            {
                                // Reached when Combo is 0 or a respawn is running. In Arcade this
                                // holds the multiplier at 1 for the whole respawn, so a death
                                // costs the built-up combo. It also lifts the 0 that KillChannel
                                // leaves back to 1 on the next update.
                                Combo = 1;
                                Combo_timer = ComboFull;
                            }
                        }
                        //If the game is waypoint mode and the player has run out of time...
                        if (Game_Mode == GameMode.Waypoint && Combo <= 0)
                        {
                            //game over, the code will figure out if the player is suitable for the high score list or not...
                            Game_State = GameState.GameOver;
                            // Waypoint ends as soon as its clock reaches 0. CheckHighScores then
                            // runs on the first GameOver update.
                            Screen.SoundEngine.Play(SFX.FlowRider_Nether);
                            Screen.SoundEngine.Play(Music.GameOver, true);
                        }
                        else
                        {
                            if (Game_Mode == GameMode.Glitcher)
                            {
                                // Glitcher spends a quarter heart per timeout and refills the
                                // clock to 10 seconds. With no quarters left, a whole heart is
                                // broken into 3 remaining quarters; otherwise one quarter goes.
                                // From 3 hearts that is four timeouts per heart, and the game ends
                                // after the twelfth, when both counts reach 0.
                                if (Combo <= 0)
                                {
                                    Screen.SoundEngine.Play(SFX.Frogger_TimeZero);
                                    if (Row_Points == 0)
                                    {
                                        Player_Deaths--;
                                        Row_Points = 3;
                                        Combo = 10;
                                    }
                                    else
                                    {
                                        Row_Points--;
                                        Combo = 10;
                                    }
                                    if (Player_Deaths == 0 && Row_Points == 0)
                                    {
                                        Game_State = GameState.GameOver;
                                        Screen.SoundEngine.Play(Music.GameOver, true);
                                    }
                                }
                            }
                        }
                        //code to add streams in arcade mode
                        if (Game_Mode == GameMode.Arcade)
                        {
                            // Late in Arcade (Difficulty_Offset above 100) with only one lane
                            // left, Do_Special is cleared and stream 1's special flag is cleared
                            // on every update.
                            if (Current_Streams == 1 && Difficulty_Offset > 100)
                            {
                                Do_Special = false;
                                Streams[1].Is_Special = false;
                            }
                            //Allow the chance of getting a stream to complete the current stream you're dealing with
                            if (Special_Channel != 0 && Do_Special == true)
                            {
                                // While a special lane is open its timer loses the elapsed seconds
                                // here and one more unit below. Every update the player spends on
                                // that lane adds a Row_Point toward the next new lane.
                                Special_Timer -= (float)theGameTime.ElapsedGameTime.TotalSeconds;

                                //SaveStream for given routes
                                if (Player_Stream == Special_Channel)
                                {
                                    Row_Points++;
                                }
                                // When the special closes, the wait before the next one is 100
                                // times a random whole number from 1 to Combo. With Combo 3 it is
                                // 100, 200 or 300 units.
                                if (Special_Timer <= 0)
                                {
                                    Streams[Special_Channel].Is_Special = false;
                                    Special_Channel = 0;
                                    Special_Timer = Const_SpecialTimer * RND.Next(1, Combo + 1);
                                }
                            }
                            // This runs whether or not a special is open. The timer loses one unit
                            // per update, and whenever it reaches 0 a random lane from 1 to
                            // Current_Streams is marked special and the timer is reset to 100.
                            if (Special_Timer <= 0)
                            {
                                Special_Channel = RND.Next(Current_Streams) + 1;
                                Streams[Special_Channel].Is_Special = true;
                                Special_Timer = Const_SpecialTimer;
                            }
                            else
                            {
                                Special_Timer--;
                            }
                        }
                        else
                        {
                            // Corruption, Waypoint and FlowRider share the special-lane cycle.
                            // They avoid the player's own lane when another lane exists, and each
                            // sets its own gap after a special closes.
                            if (Game_Mode == GameMode.Corruption || Game_Mode == GameMode.Waypoint || Game_Mode == GameMode.FlowRider)
                            {
                                if (Special_Channel != 0 && Do_Special == true)
                                {
                                    Special_Timer -= (float)theGameTime.ElapsedGameTime.TotalSeconds;

                                    //SaveStream for given routes
                                    if (Player_Stream == Special_Channel && Game_Mode != GameMode.FlowRider)
                                    {
                                        // FlowRider earns nothing for standing on the special
                                        // lane; its Row_Points count collected red blocks instead.
                                        Row_Points++;
                                    }
                                    if (Special_Timer <= 0)
                                    {
                                        Streams[Special_Channel].Is_Special = false;
                                        Special_Channel = 0;
                                        if (Game_Mode == GameMode.Corruption)
                                        {
                                            Special_Timer = Const_SpecialTimer;
                                        }
                                        else
                                        {
                                            if (Game_Mode == GameMode.Waypoint){
                                                // The Waypoint gap is 1000 divided by
                                                // Difficulty_Offset as integers: 1000 at 1, 500 at
                                                // 2, 250 at 4. Difficulty_Offset starts at 1 in
                                                // Waypoint and only rises, so the divisor is never
                                                // 0.
                                                Special_Timer = (1000/Difficulty_Offset);}
                                            else
                                            {
                                                if (Game_Mode == GameMode.FlowRider)
                                                {
                                                    Special_Timer = 1;
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                                if (Special_Timer <= 0)
                                {
                                    // With more than one lane, the loop redraws until it lands off
                                    // the player's lane. It always ends, because at least one
                                    // other index from 1 to Current_Streams exists. With only
                                    // stream 1 left, that lane is chosen even if the player is on
                                    // it.
                                    if (Current_Streams > 1)
                                    {
                                        Special_Channel = Player_Stream;
                                        while (Special_Channel == Player_Stream)
                                        {
                                            Special_Channel = RND.Next(Current_Streams) + 1;
                                        }

                                        Streams[Special_Channel].Is_Special = true;
                                        Special_Timer = Const_SpecialTimer;
                                    }
                                    else
                                    {
                                        Special_Channel = 1;
                                        Streams[Special_Channel].Is_Special = true;
                                        Special_Timer = Const_SpecialTimer;
                                    }
                                    // FlowRider replaces the special's duration with 30 units.
                                    if(Game_Mode == GameMode.FlowRider)
                                    {
                                        Special_Timer = 30;
                                    }
                                }
                                else
                                {
                                    Special_Timer--;
                                }
                            }
                        }


                        if (ReSpawning == false)
                        {
                            // Errors spawn only while no respawn runs. Arcade caps the errors on
                            // screen at Combo + Difficulty_Offset. Below the cap, an expired timer
                            // spawns one, and AddError resets the timer. At the cap, each expiry
                            // draws a new 50-to-300 timer shortened by deaths, and every fourth
                            // expiry spawns anyway. With no errors at all, one spawns at once.
                            if (Game_Mode == GameMode.Arcade)
                            {
                                //Spawn a random error
                                if (Error_Counter < Combo + Difficulty_Offset && Error_Timer <= 0)
                                {
                                    AddError();
                                }
                                else
                                {
                                    if (Error_Counter >= Combo + Difficulty_Offset && Error_Timer <= 0)
                                    {
                                        // ArcadeEasy starts Difficulty_Offset at -10, so with
                                        // Combo 1 the cap is -9 and is always reached. Its errors
                                        // then come only from this every-fourth override or from
                                        // the empty-screen rule.
                                        Error_Override++;

                                        Error_Timer = RND.Next(50 - Player_Deaths, 300 - Player_Deaths);
                                        // Error_Override counts expiries at the cap. The spawn
                                        // fires when it reaches 4, and the count restarts from 0.
                                        if (Error_Override > 3)
                                        {
                                            AddError();
                                            Error_Override = 0;
                                        }
                                    }
                                    else
                                    {
                                        if (Error_Counter <= 0)
                                        {
                                            AddError();
                                        }
                                        else
                                        {
                                            Error_Timer--;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Corruption applies the same three rules with a cap of
                                // Current_Streams + Difficulty_Offset. It uses a fixed 25-update
                                // gap after each spawn, a 50-update wait at the cap, and a forced
                                // probe on every third wait.
                                if (Game_Mode == GameMode.Corruption)
                                {
                                    //Spawn a probe to a random stream, if there are not too many already on screen
                                    if (Error_Counter < Current_Streams + Difficulty_Offset && Error_Timer <= 0)
                                    {
                                        AddError();
                                        Error_Override = 0;
                                        Error_Timer = 25;
                                    }
                                    else
                                    {
                                        if (Error_Counter >= Current_Streams + Difficulty_Offset && Error_Timer <= 0)
                                        {
                                            Error_Override++;
                                            Error_Timer = 50;
                                            if (Error_Override > 2)
                                            {
                                                AddError();
                                                Error_Override = 0;
                                            }
                                        }
                                        else
                                        {
                                            if (Error_Counter <= 0)
                                            {
                                                AddError();
                                                Error_Override = 0;
                                            }
                                            else
                                            {
                                                Error_Timer--;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //add a new stream if the player has touched the 5 runs in a row
                        if (Game_Mode == GameMode.Arcade && Row_Points > Const_NewChannelCost * NewLineCost && Current_Streams < Const_MaxStreams)
                        {
                            // Row_Points must exceed 5 times NewLineCost: more than 5 for the
                            // first new lane, then more than 10, then more than 15. The cost is
                            // subtracted and any surplus carries over. Each new lane also raises
                            // Difficulty_Offset, and with it the error cap.
                            AddChannel();
                            Row_Points -= Const_NewChannelCost * NewLineCost;
                            NewLineCost++;
                            Difficulty_Offset += 1;
                            Screen.SoundEngine.Play(SFX.Arcade_AddLine);
                        }
                        else
                        {
                            // Corruption closes a lane once Row_Points passes 5 + NewLineCost;
                            // NewLineCost stays 0 there, so 6 points are needed. The top lane is
                            // closed unless the player is on it, in which case the lane below it
                            // goes. Closing the last lane starts the next wave.
                            if (Game_Mode == GameMode.Corruption && Row_Points > Const_NewChannelCost + NewLineCost)
                            {
                                if (Player_Stream == Current_Streams)
                                {
                                    if (Current_Streams > 1)
                                    {
                                        KillChannel(Current_Streams - 1);
                                    }
                                    else
                                    {
                                        // With Player_Stream already 0, KillChannel skips its own
                                        // move of the player, and NewWave then places the player
                                        // at x 497 on stream 0.
                                        Player_Stream = 0;
                                        KillChannel(Current_Streams);
                                        NewWave();
                                    }
                                }
                                else
                                {
                                    KillChannel(Current_Streams);
                                    if (Current_Streams == 0)
                                    {
                                        NewWave();
                                    }
                                }
                                Row_Points -= Const_NewChannelCost + NewLineCost;
                                Screen.SoundEngine.Play(SFX.Corruption_Close);
                            }
                        }

                        Controller.BeginUpdate();
                        //check for pause button
                        if (Controller.IsPressed("Paused", PlayerOne))
                        {
                            Game_State = GameState.Paused;
                            Counter = Const_Unpausetimer;
                        }
                        //check if we have to respawn and if so, run the respawn function
                        if (ReSpawning == true)
                        {
                            // During a respawn, the player's lane is updated here as well as in
                            // the loop below, and up/down input is ignored. Respawning ends on the
                            // first update where the lane's draw colour equals its blank colour.
                            // The death branches set the two apart by painting the lane in the
                            // player's colour.
                            Streams[Player_Stream].Update(theGameTime);
                            if (Streams[Player_Stream].Colour_DrawColor == Streams[Player_Stream].Colour_Blank)
                            {
                                ReSpawning = false;
                            }
                        }
                        else
                        {
                            //check for up input
                            if (Controller.IsPressed("Move_Up", PlayerOne))
                            {
                                if (Player_Stream < Current_Streams)
                                {

                                    // Moving up needs a live lane above, and in Waypoint a special
                                    // lane is locked. InsertPlayer carries the x over from the
                                    // lane just left.
                                    if (Streams[Player_Stream + 1].Stream_Alive == true)
                                    {
                                        if (!(Game_Mode == GameMode.Waypoint && Streams[Player_Stream + 1].Is_Special))
                                        {
                                            Player_Stream += 1;
                                            Streams[Player_Stream].InsertPlayer(Streams[Player_Stream - 1].Player_Position());
                                            if (Game_Mode == GameMode.Arcade || Game_Mode == GameMode.FlowRider || Game_Mode == GameMode.Corruption || Game_Mode == GameMode.Waypoint)
                                            {
                                                Screen.SoundEngine.Play(SFX.Arcade_ChangeStream);
                                            }
                                            else
                                            {
                                                if (Game_Mode == GameMode.Glitcher)
                                                {
                                                    Screen.SoundEngine.Play(SFX.Frogger_ChangeStream);
                                                }
                                            }
                                            // Reaching the top lane while still yellow delivers
                                            // the virus. The player turns white, and every lane is
                                            // recoloured with the second FlowRider palette;
                                            // Colour_Stream reads Colour_Player, so the colour
                                            // must change first. Stream 0 becomes the blue target
                                            // and the top lane turns yellow. With fewer than 3
                                            // lives, a red block is placed so one can be won back.
                                            if (Game_Mode == GameMode.FlowRider && Player_Stream == Current_Streams && Colour_Player == Color.Yellow)
                                            {
                                                Colour_Player = Color.White;
                                                Screen.SoundEngine.Play(SFX.FlowRider_Nether);
                                                for (int i = 0; i <= Current_Streams; i++)
                                                    Colour_Stream(i);
                                                Streams[0].Colour_Blank = Color.Blue;
                                                Streams[Current_Streams].Colour_Blank = Color.Yellow;
                                                if (Player_Deaths < 3)
                                                {
                                                    AddError();
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                //check for down input
                                if (Controller.IsPressed("Move_Down", PlayerOne))
                                {
                                    if (Player_Stream > 0)
                                    {
                                        if (Streams[Player_Stream - 1].Stream_Alive == true)
                                        {
                                            if (!(Game_Mode == GameMode.Waypoint && Streams[Player_Stream - 1].Is_Special))
                                            {
                                                Player_Stream -= 1;
                                                // Moving down mirrors moving up and copies the x
                                                // from the lane above.
                                                Streams[Player_Stream].InsertPlayer(Streams[Player_Stream + 1].Player_Position());
                                                if (Game_Mode == GameMode.Arcade || Game_Mode == GameMode.FlowRider || Game_Mode == GameMode.Corruption || Game_Mode == GameMode.Waypoint)
                                                {
                                                    Screen.SoundEngine.Play(SFX.Arcade_ChangeStream);
                                                }
                                                else
                                                {
                                                    if (Game_Mode == GameMode.Glitcher)
                                                    {
                                                        Screen.SoundEngine.Play(SFX.Frogger_ChangeStream);
                                                    }
                                                }
                                                // Reaching stream 0 while white completes the
                                                // sector, and NewWave builds the next one.
                                                if (Game_Mode == GameMode.FlowRider && Player_Stream == 0 && Colour_Player == Color.White)
                                                {
                                                    NewWave();
                                                    Screen.SoundEngine.Play(SFX.FlowRider_Return);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //check for left input
                        if (Controller.IsPressed("Move_Left", PlayerOne) && !(Game_Mode == GameMode.FlowRider && Player_Stream != 0 && Player_Stream != Current_Streams))
                        {
                            // Left and right still work during a respawn. In FlowRider they work
                            // only on stream 0 and the top lane, so on the middle lanes the player
                            // rides the flow.
                            Streams[Player_Stream].MovePlayer(true, theGameTime);
                        }
                        else
                        {
                            //check for right input
                            if (Controller.IsPressed("Move_Right", PlayerOne) && !(Game_Mode == GameMode.FlowRider && Player_Stream != 0 && Player_Stream != Current_Streams))
                            {
                                Streams[Player_Stream].MovePlayer(false, theGameTime);
                            }
                        }
                        //go through all the streams and do some basic updating...
                        for (int i = 0; i <= Current_Streams; i++)
                        {
                            // Every live lane is advanced. A lane that is no longer alive and has
                            // shrunk to height 0 is then handled by mode.
                            Streams[i].Update(theGameTime);
                            if (Streams[i].Stream_Alive == false && Streams[i].StreamHeight <= 0)
                            {
                                // Arcade removes the lane for good and raises Difficulty_Offset by
                                // 2. KillChannel shifts the higher lanes down one index, and
                                // losing every lane above stream 0 ends the game.
                                if (Game_Mode == GameMode.Arcade)
                                {
                                    //Sort out whether to close the line.
                                    Screen.SoundEngine.Play(SFX.Arcade_KillLine);
                                    KillChannel(i);
                                    Difficulty_Offset += 2;
                                    if (Current_Streams == 0)
                                    {
                                        Game_State = GameState.GameOver;
                                        Screen.SoundEngine.Play(Music.GameOver, true);
                                    }
                                }
                                else
                                {
                                    if (Game_Mode == GameMode.Corruption)
                                    {
                                        // In Corruption a dead lane is restored instead: its
                                        // probes leave the count and are cleared, the difficulty
                                        // rises, and a new lane is added. If 20 lanes are already
                                        // open, the game ends instead.
                                        Error_Counter -= Streams[i].Errors.Count;
                                        Streams[i].Errors.Clear();
                                        Difficulty_Offset++;
                                        Streams[i].Stream_Alive = true;
                                        Screen.SoundEngine.Play(SFX.Arcade_KillLine);
                                        if (Current_Streams >= Const_MaxStreams)
                                        {
                                            Game_State = GameState.GameOver;
                                            Screen.SoundEngine.Play(Music.GameOver, true);
                                        }
                                        else
                                        {
                                            AddChannel();
                                        }
                                    }
                                    else
                                    {
                                        if (Game_Mode == GameMode.Waypoint)
                                        {
                                            // Waypoint, FlowRider and Glitcher simply revive the
                                            // lane and paint it red.
                                            Streams[i].Stream_Alive = true;
                                            Streams[i].Colour_DrawColor = Color.Red;
                                        }
                                        else
                                        {
                                            if (Game_Mode == GameMode.FlowRider)
                                            {
                                                Streams[i].Stream_Alive = true;
                                                Streams[i].Colour_DrawColor = Color.Red;
                                            }
                                            else
                                            {
                                                if (Game_Mode == GameMode.Glitcher)
                                                {
                                                    Streams[i].Stream_Alive = true;
                                                    Streams[i].Colour_DrawColor = Color.Red;
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }

                        //Do collision detection on the current player
                        String Collision = Streams[Player_Stream].Collided();
                        // Only the strings "Error" and "Death" from Collided change anything;
                        // "Win" and any other value do nothing.
                        switch (Collision)
                        {
                            case "Error":

                                if (Game_Mode == GameMode.Arcade)
                                {
                                    // Arcade pays Combo points per error, refills the combo timer,
                                    // and raises Combo once Combo_Points reaches it. From Combo 1,
                                    // one catch makes it 2, two more make it 3, and three more
                                    // make it 4. While no special is open, each catch also
                                    // shortens the wait for the next special by Combo.
                                    score += Combo * ErrorPoints;
                                    Combo_Points++;
                                    Combo_timer = ComboFull;
                                    if (Combo_Points >= Combo)
                                    {
                                        Combo_Points -= Combo;
                                        Combo++;
                                        Difficulty_Offset += 1;
                                        Screen.SoundEngine.Play(SFX.Arcade_ComboUp);
                                    }
                                    if (Special_Channel == 0)
                                    {
                                        Special_Timer -= Combo;
                                    }
                                    Error_Counter--;
                                    Screen.SoundEngine.Play(SFX.Arcade_Error);
                                }
                                else
                                {
                                    if (Game_Mode == GameMode.Corruption)
                                    {
                                        // Corruption only lowers the count here. NewGame sets
                                        // ErrorPoints to 0 for this mode, so the special timer
                                        // stays unchanged.
                                        Error_Counter--;
                                        Screen.SoundEngine.Play(SFX.Arcade_Error);
                                        if (Special_Channel == 0)
                                        {
                                            Special_Timer -= ErrorPoints;
                                        }
                                    }
                                    else
                                    {
                                        if (Game_Mode == GameMode.Waypoint)
                                        {
                                            // Each Waypoint node adds ErrorPoints (2) seconds and
                                            // 1 point, and a new node is placed at once. Every
                                            // tenth node opens a lane if fewer than 20 exist, and
                                            // always raises Difficulty_Offset, which shortens the
                                            // special gap.
                                            Combo_Points++;
                                            Screen.SoundEngine.Play(SFX.Frogger_Error);
                                            if (Combo_Points > 9)
                                            {
                                                Combo_Points -= 10;
                                                if (Current_Streams < Const_MaxStreams)
                                                {
                                                    AddChannel();
                                                    Difficulty_Offset += 1;
                                                    Screen.SoundEngine.Play(SFX.Frogger_WinRound);
                                                }
                                                else
                                                {
                                                    Difficulty_Offset += 1;
                                                }
                                            }
                                            Combo += ErrorPoints;
                                            AddError();
                                            score += 1;
                                        }
                                        else
                                        {
                                            if (Game_Mode == GameMode.FlowRider)
                                            {
                                                // FlowRider counts red blocks: the third resets the
                                                // count and adds a life. Another block is placed
                                                // while fewer than 3 lives remain.
                                                Row_Points++;
                                                Screen.SoundEngine.Play(SFX.Frogger_Error);
                                                if (Row_Points > 2)
                                                {
                                                    Row_Points = 0;
                                                    Player_Deaths++;
                                                    Screen.SoundEngine.Play(SFX.Frogger_TimeZero);
                                                }
                                                if (Player_Deaths < 3)
                                                {
                                                    AddError();
                                                }
                                            }
                                            else
                                            {
                                                if (Game_Mode == GameMode.Glitcher)
                                                {
                                                    // Each Glitcher pad reached scores 150 and sends the
                                                    // player back to stream 0 at x 497. Player_Stream is
                                                    // assigned directly rather than moved, so stream
                                                    // 12's PlayerHere flag is cleared by hand.
                                                    score += 150;
                                                    Streams[0].InsertPlayer(497);
                                                    Streams[12].PlayerHere = false;
                                                    Player_Stream = 0;
                                                    Screen.SoundEngine.Play(SFX.Frogger_Error);
                                                    // When stream 12 reports exactly one error left, the
                                                    // wave ends: the remaining seconds are added to
                                                    // score and NewWave builds the next layout.
                                                    if (Streams[12].Errors.Count == 1)
                                                    {
                                                        score += Combo;
                                                        NewWave();
                                                        Screen.SoundEngine.Play(SFX.Frogger_WinRound);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case "Death":
                                if (Game_Mode == GameMode.Arcade)
                                {
                                    // On an Arcade death the player reappears on stream 0 at the
                                    // same x, and the death count and difficulty both rise. Stream
                                    // 0 is set to height 1 and painted the player's colour, which
                                    // starts the respawn; until it ends, lane changes, error
                                    // spawns and combo decay stop.
                                    Streams[0].InsertPlayer(Streams[Player_Stream].Player_Position());
                                    Player_Deaths++;
                                    Player_Stream = 0;
                                    Difficulty_Offset += 1;
                                    ReSpawning = true;
                                    Streams[Player_Stream].Colour_DrawColor = Colour_Player;
                                    Streams[Player_Stream].StreamHeight = 1;
                                    Screen.SoundEngine.Play(SFX.Arcade_Death);
                                }
                                else
                                {
                                    if (Game_Mode == GameMode.Corruption)
                                    {
                                        // Corruption and Waypoint respawn the same way but do not
                                        // count deaths.
                                        Streams[0].InsertPlayer(Streams[Player_Stream].Player_Position());
                                        Player_Stream = 0;
                                        ReSpawning = true;
                                        Streams[Player_Stream].Colour_DrawColor = Colour_Player;
                                        Streams[Player_Stream].StreamHeight = 1;
                                        Screen.SoundEngine.Play(SFX.Arcade_Death);
                                    }
                                    else
                                    {
                                        if (Game_Mode == GameMode.Waypoint)
                                        {
                                            Streams[0].InsertPlayer(Streams[Player_Stream].Player_Position());
                                            Player_Stream = 0;
                                            ReSpawning = true;
                                            Streams[Player_Stream].Colour_DrawColor = Colour_Player;
                                            Streams[Player_Stream].StreamHeight = 1;
                                            Screen.SoundEngine.Play(SFX.Arcade_Death);
                                            Screen.SoundEngine.Play(SFX.FlowRider_Return);
                                        }
                                        else
                                        {
                                            if (Game_Mode == GameMode.FlowRider)
                                            {
                                                // Before delivery, FlowRider sends the player back
                                                // to stream 0; after it, to the top lane. Either way
                                                // a life is lost, and the game ends at 0 lives. At 2
                                                // lives after delivery, a red block is placed so the
                                                // life can be regained.
                                                if (Colour_Player == Color.Yellow)
                                                {
                                                    Streams[0].InsertPlayer(Streams[Player_Stream].Player_Position());
                                                    Player_Stream = 0;
                                                    Screen.SoundEngine.Play(SFX.Frogger_Flash);

                                                }
                                                else
                                                {
                                                    Streams[Current_Streams].InsertPlayer(Streams[Player_Stream].Player_Position());
                                                    Player_Stream = Current_Streams;
                                                    Screen.SoundEngine.Play(SFX.FlowRider_Nether);
                                                }
                                                Player_Deaths -= 1;
                                                ReSpawning = true;
                                                Streams[Player_Stream].Colour_DrawColor = Colour_Player;
                                                Streams[Player_Stream].StreamHeight = 1;
                                                if (Player_Deaths == 0)
                                                {
                                                    Game_State = GameState.GameOver;
                                                    Screen.SoundEngine.Play(Music.GameOver, true);
                                                }
                                                else
                                                {
                                                    if (Player_Deaths == 2 && Colour_Player == Color.White)
                                                    {
                                                        AddError();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (Game_Mode == GameMode.Glitcher)
                                                {
                                                    // Glitcher takes a whole heart per death and ends at
                                                    // 0 hearts, whatever quarters Row_Points still
                                                    // holds.
                                                    Streams[0].InsertPlayer(Streams[Player_Stream].Player_Position());
                                                    Player_Stream = 0;
                                                    Player_Deaths -= 1;
                                                    ReSpawning = true;
                                                    Streams[Player_Stream].Colour_DrawColor = Colour_Player;
                                                    Streams[Player_Stream].StreamHeight = 1;
                                                    Screen.SoundEngine.Play(SFX.Frogger_Death);
                                                    if (Player_Deaths == 0)
                                                    {
                                                        Game_State = GameState.GameOver;
                                                        Screen.SoundEngine.Play(Music.GameOver, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case "Win":
                                break;
                        }


                        if ((Game_Mode == GameMode.FlowRider && Colour_Player == Color.White))
                        {
                            // In FlowRider's return phase, Error_Override grows each update by the
                            // number of middle lanes. Past 5000 those lanes flash translucent
                            // white, and the sound is played once per lane. With Current_Streams 6
                            // that is 5 per update, giving a flash every 1001 updates.
                            Error_Override += Current_Streams - 1;
                            if (Error_Override > 5000)
                            {
                                Error_Override = 0;
                                for (int i = 1; i <= Current_Streams - 1; i++)
                                {
                                    Streams[i].Colour_DrawColor = new Color(255, 255, 255, 100);
                                    Screen.SoundEngine.Play(SFX.FlowRider_Flash);
                                }
                            }
                        }
                        break;
                    case GameState.Paused:
                        // The pause menu wraps: up from 0 goes to 3, and down from 3 goes to 0.
                        if (Controller.IsPressed("Move_Up", PlayerOne))
                        {
                            Menu_Selected--;
                            if (Menu_Selected < 0)
                            {
                                Menu_Selected = 3;
                            }
                        }
                        else
                        {
                            if (Controller.IsPressed("Move_Down", PlayerOne))
                            {
                                Menu_Selected++;
                                if (Menu_Selected > 3)
                                {
                                    Menu_Selected = 0;
                                }
                            }
                            else
                            {
                                if (Controller.IsPressed("Tap_A", PlayerOne))
                                {
                                    switch (Menu_Selected)
                                    {
                                        case 0: //Resume Game
                                            // Resume goes back through Waiting_To_Begin with the
                                            // countdown already running, so play restarts after
                                            // about 100 frames or on an A press.
                                            Game_State = GameState.Waiting_To_Begin;
                                            Counter = Const_Unpausetimer;
                                            Do_CountDown = true;
                                            break;
                                        case 1: //Diaplay highscore table for this game mode
                                            // Leaves with Menu_Selected still 1. The ScreenEvent
                                            // handler receives only this screen and empty
                                            // EventArgs.
                                            ScreenEvent.Invoke(this, new EventArgs());
                                            break;
                                        case 2: //Show How to play
                                            Game_State = GameState.HowToPlay;
                                            FromMenu = true;
                                            break;
                                        case 3: //Quit to title
                                            string Title = "Really Quit?";
                                            string Text = "If you Quit now, you will lose any unsaved progress";
                                            string[] Buttons = { "Quit", "Cancel" };
                                            // The quit question is queued with Cancel focused, and
                                            // Quit acts on the answer once the Guide closes the
                                            // box.
                                            AddToGuideQueue(Title, Text, Buttons, 1, MessageBoxIcon.Alert, Quit);
                                            break;
                                    }
                                }
                            }
                        }
                        break;
                    case GameState.GameOver:
                        if (CheckedHS == false)
                        {
                            // CheckedHS makes the ranking run once per game, on the first GameOver
                            // update; NewGame clears it.
                            CheckHighScores();
                        }
                        if (Screen_Alpha > 0)
                        {
                            // Fades the lanes over 255 updates and then holds at 0.
                            Screen_Alpha -= 1;
                        }
                        if (Controller.IsPressed("Tap_A", PlayerOne) || Controller.IsPressed("Paused", PlayerOne))
                        {
                            Menu_Selected = 3;
                            
                            // A new high score asks to save first, with Yes focused; otherwise the
                            // screen is left at once.
                            if (HighScore == true)
                            {
                                string Title = "Save?";
                                string Text = "Would you like to save these high scores?";
                                string[] Buttons = { "Yes", "No" };
                                AddToGuideQueue(Title, Text, Buttons, 0, MessageBoxIcon.Alert, SaveHighScore);
                            }
                            else
                            {
                                DoSave = false;
                                // Leaving without a ranking clears DoSave and never touches the
                                // score tables.
                                ScreenEvent.Invoke(this, new EventArgs());
                                Screen.SoundEngine.Play(Music.Title, false);
                            }
                        }
                        break;
                    case GameState.HowToPlay:
                        if (Controller.IsPressed("Tap_A", PlayerOne))
                        {
                            if (FromMenu)
                            {
                                Game_State = GameState.Paused;
                            }
                            else
                            {
                                // A on the instructions either returns to the pause menu or starts
                                // the pre-game wait, with the countdown not yet running, and picks
                                // music by mode. Arcade (Error_Death 3) and ArcadeEasy
                                // (Error_Death 5) get different tracks even though both run as
                                // Arcade.
                                Game_State = GameState.Waiting_To_Begin;
                                Counter = Const_Unpausetimer;
                                Do_CountDown = false;
                                if (Game_Mode == GameMode.Arcade && Error_Death == 3)
                                    Screen.SoundEngine.Play(Music.Dark, false);
                                else
                                    if (Game_Mode == GameMode.Arcade && Error_Death == 5)
                                        Screen.SoundEngine.Play(Music.Title, false);
                                    else
                                        if (Game_Mode == GameMode.Corruption)
                                            Screen.SoundEngine.Play(Music.Dark, false);
                                        else
                                            if (Game_Mode == GameMode.FlowRider)
                                                Screen.SoundEngine.Play(Music.l202_150, false);
                                            else
                                                if (Game_Mode == GameMode.Glitcher)
                                                    Screen.SoundEngine.Play(Music.l202_120, false);
                                                else
                                                    if (Game_Mode == GameMode.Waypoint)
                                                        Screen.SoundEngine.Play(Music.l202_150, false);
                            }
                        }
                        // B returns to the pause menu, or, from a fresh game, leaves the screen
                        // with Menu_Selected set to 4.
                        if (Controller.IsPressed("Tap_B", PlayerOne))
                        {
                            if (FromMenu)
                            {
                                Game_State = GameState.Paused;
                            }
                            else
                            {
                                Menu_Selected = 4;
                                ScreenEvent.Invoke(this, new EventArgs());
                            }
                        }
                        //Timer for button presses
                        if (scroll_Delay)
                        {
                            // A held Repeat key scrolls one line every other update: the flag
                            // turns false after a move and back to true on the next update.
                            // HTP_CurCount stays between 0 and HTP_MaxCount.
                            if (Controller.IsPressed("Repeat_Down", PlayerOne))
                            {
                                if (HTP_CurCount < HTP_MaxCount)
                                {
                                    HTP_CurCount++;
                                }
                                scroll_Delay = false;
                            }
                            else
                            {
                                if (Controller.IsPressed("Repeat_Up", PlayerOne))
                                {
                                    if (HTP_CurCount > 0)
                                    {
                                        HTP_CurCount--;
                                    }
                                    scroll_Delay = false;
                                }
                            }
                        }
                        else
                        { scroll_Delay = !scroll_Delay; }
                        break;

                }
                Controller.EndUpdate();
                // The lanes are rendered after every processed update in every state, so DrawPic
                // matches the state that Draw is about to show.
                PreDraw();
            }
        }
        /// <summary>
        /// Setups the game
        /// </summary>
        /// <param name="Mode">the game mode to start</param>
        public void NewGame(GameMode Mode)
        {
            // Fields common to all modes are reset first. SetHighScores and Set_HTP receive the
            // requested Mode itself, so ArcadeEasy gets its own table and text even though it
            // plays as Arcade.
            ReSpawning = false;
            CheckedHS = false;
            SetHighScores(Mode);
            Actual_Mode = Mode;
            DoSave = false;
            HighScore = false;
            Screen_Alpha = 255;
            Do_CountDown = false;
            Row_Points = 0;
            Combo_Points = 0;
            Player_Stream = 0;
            score = 0;
            Special_Channel = 0;
            Menu_Selected = 0;
            Error_Override = 0;
            Error_Counter = 0;
            Counter = Const_Unpausetimer;
            Special_Timer = Const_SpecialTimer;
            Game_State = GameState.Waiting_To_Begin;
            HTP_CurCount = 0;
            Set_HTP(Mode);
            switch (Mode)
            {
                case GameMode.ArcadeEasy:
                    // ArcadeEasy uses five lanes above the start lane, passes Error_Death 5 to
                    // each Stream, and starts Difficulty_Offset at -10. That lowers the error cap
                    // and, in AddError, moves the spawn-timer range up to 60 through 309.
                    Game_Mode = GameMode.Arcade;
                    Do_Special = true;
                    ErrorPoints = 1;
                    Error_Death = 5;
                    Player_Deaths = 0;
                    Current_Streams = 5;
                    Combo = 1;
                    ComboFull = 255;

                    NewLineCost = 1;
                    Error_Timer = 300;
                    Difficulty_Offset = -10;
                    Colour_Player = Color.Yellow;

                    // Stream 0 is the start lane: flow 0, type 0, with the player at x 497.
                    Streams[0] = new Stream(0, 0, Error_Death);
                    Streams[0].Flow = 0;
                    Streams[0].PlayerHere = true;
                    Streams[0].PlayerPos = 497;
                    Colour_Stream(0);

                    for (int i = 1; i <= Current_Streams; i++)
                    {
                        // Random.Next(-4, 4) gives -4 to 3, and Next(1, 7) gives 1 to 6. The loop
                        // redraws until a lane's flow differs from the lane below, so neighbouring
                        // lanes never share a flow, and stream 1 is never 0 because stream 0 is.
                        float flow = RND.Next(-4, 4);
                        int type = RND.Next(1, 7);
                        while (flow == Streams[i - 1].Flow)
                        {
                            flow = RND.Next(-4, 4);
                        }
                        Streams[i] = new Stream(flow, type, Error_Death);
                        Colour_Stream(i);
                    }
                    break;
                case GameMode.Arcade:
                    Game_Mode = GameMode.Arcade;
                    ErrorPoints = 1;
                    Error_Death = 3;
                    Do_Special = true;
                    Player_Deaths = 0;
                    Current_Streams = 3;
                    Combo = 1;
                    Combo_Points = 0;
                    ComboFull = 255;

                    Streams[0] = new Stream(0, 0, Error_Death);
                    Streams[0].Flow = 0;
                    Streams[0].PlayerHere = true;
                    Streams[0].PlayerPos = 497;
                    Colour_Stream(0);

                    NewLineCost = 1;
                    Error_Timer = 300;
                    Difficulty_Offset = 0;

                    Colour_Player = Color.Yellow;

                    for (int i = 1; i <= Current_Streams; i++)
                    {
                        float flow = RND.Next(-4, 4);
                        int type = RND.Next(1, 7);
                        while (flow == Streams[i - 1].Flow)
                        {
                            flow = RND.Next(-4, 4);
                        }
                        Streams[i] = new Stream(flow, type, Error_Death);
                        Colour_Stream(i);
                    }
                    break;
                case GameMode.Corruption:
                    Game_Mode = GameMode.Corruption;
                    // Corruption, Waypoint, FlowRider and Glitcher seed WayRND with a fixed value,
                    // so their first layouts are the same every game. Arcade draws from the
                    // unseeded RND.
                    WayRND = new Random(64);
                    ErrorPoints = 0;
                    Error_Death = 10;
                    Do_Special = true;
                    Player_Deaths = 0;
                    Current_Streams = 3;
                    Combo = 1;
                    ComboFull = 255;
                    Game_State = GameState.Waiting_To_Begin;

                    Streams[0] = new Stream(0, 0, Error_Death);
                    Streams[0].Flow = 0;
                    Streams[0].PlayerHere = true;
                    Streams[0].PlayerPos = 497;
                    Colour_Stream(0);

                    NewLineCost = 0;
                    Error_Timer = 300;
                    Difficulty_Offset = 0;

                    Colour_Player = Color.White;

                    for (int i = 1; i <= Current_Streams; i++)
                    {
                        float flow = WayRND.Next(-4, 4);
                        int type = WayRND.Next(1, 7);
                        while (flow == Streams[i - 1].Flow)
                        {
                            flow = WayRND.Next(-4, 4);
                        }
                        Streams[i] = new Stream(flow, type, Error_Death);
                        Colour_Stream(i);
                    }
                    break;
                case GameMode.Waypoint:
                    WayRND = new Random(64);
                    Game_Mode = GameMode.Waypoint;
                    ErrorPoints = 2;
                    // Waypoint starts with 60 seconds in Combo, losing one every 60 updates.
                    // Difficulty_Offset starts at 1 as the divisor of its special gap, and one
                    // node is placed before play begins.
                    Error_Death = 0;
                    Do_Special = true;
                    Player_Deaths = 0;
                    Current_Streams = 5;
                    Combo = 60;
                    ComboFull = 60;
                    Game_State = GameState.Waiting_To_Begin;

                    Streams[0] = new Stream(0, 0, Error_Death);
                    Streams[0].Flow = 0;
                    Streams[0].PlayerHere = true;
                    Streams[0].PlayerPos = 497;
                    Colour_Stream(0);

                    NewLineCost = 0;
                    Error_Timer = 300;
                    Difficulty_Offset = 1;

                    Colour_Player = Color.Red;

                    for (int i = 1; i <= Current_Streams; i++)
                    {
                        float flow = WayRND.Next(-4, 4);
                        int type = WayRND.Next(1, 7);
                        while (flow == Streams[i - 1].Flow)
                        {
                            flow = WayRND.Next(-4, 4);
                        }
                        Streams[i] = new Stream(flow, type, Error_Death);
                        Colour_Stream(i);
                    }
                    AddError();
                    break;
                case GameMode.FlowRider:
                    WayRND = new Random(69);
                    Game_Mode = GameMode.FlowRider;
                    ErrorPoints = 0;
                    Error_Death = 0;
                    Do_Special = true;
                    // Player_Deaths starts at 3 and counts remaining lives in this mode.
                    Player_Deaths = 3;
                    Current_Streams = 5;
                    Combo = 1;
                    ComboFull = 255;
                    Game_State = GameState.Waiting_To_Begin;

                    // Colour_Player is set before the first Colour_Stream call because the
                    // FlowRider palette depends on it.
                    Colour_Player = Color.Yellow;
                    Streams[0] = new Stream(0, 0, Error_Death);
                    Streams[0].Flow = 0;
                    Streams[0].PlayerHere = true;
                    Streams[0].PlayerPos = 497;
                    Colour_Stream(0);

                    NewLineCost = 0;
                    Error_Timer = 300;
                    Difficulty_Offset = 0;

                    for (int i = 1; i <= Current_Streams; i++)
                    {
                        float flow = WayRND.Next(-4, 4);
                        int type = WayRND.Next(1, 7);
                        while (flow == Streams[i - 1].Flow)
                        {
                            flow = WayRND.Next(-4, 4);
                        }
                        Streams[i] = new Stream(flow, type, Error_Death);
                        Colour_Stream(i);

                    }
                    //special stream
                    Current_Streams++;
                    // An extra flow-0 lane goes on top as the delivery target, coloured blue.
                    Streams[Current_Streams] = new Stream(0, 0, Error_Death);
                    Streams[Current_Streams].Flow = 0;
                    Colour_Stream(Current_Streams);
                    Streams[Current_Streams].Colour_Blank = Color.Blue;
                    break;
                case GameMode.Glitcher:
                    WayRND = new Random(69);
                    Game_Mode = GameMode.Glitcher;
                    ErrorPoints = 0;
                    Error_Death = 0;
                    Do_Special = true;
                    Player_Deaths = 3;
                    Current_Streams = 12;
                    // Glitcher gives 120 seconds at 60 updates each, and three hearts.
                    Combo = 120;
                    ComboFull = 60;
                    Game_State = GameState.Waiting_To_Begin;

                    NewLineCost = 0;
                    Error_Timer = 300;
                    Difficulty_Offset = 0;

                    // Stream 6 is built only here, not in Setup_Glitcher, so its flow and block
                    // count carry over between waves and NewWave can escalate them. It must exist
                    // before Setup_Glitcher runs, because Colour_Stream's Glitcher case colours
                    // it.
                    Streams[6] = new Stream(0, 0, 0);
                    Streams[6].Flow = 0;
                    Setup_Glitcher();
                    break;
            }
            // Every mode has set ComboFull by this point, so the first drop of Combo comes a full
            // period after play starts.
            Combo_timer = ComboFull;
            // Every new game opens on the instructions, which lead to Waiting_To_Begin; the
            // per-mode Game_State writes above are replaced here.
            Game_State = GameState.HowToPlay;
            FromMenu = false;
            // Rendering once here gives Draw a texture before the first Update.
            PreDraw();
        }
        /// <summary>
        /// Closes a stream in Arcade
        /// </summary>
        /// <param name="Channel">the stream being closed</param>
        public void KillChannel(int Channel)
        {
            // Clears the current special flag first. With Special_Channel 0 this clears stream 0's
            // flag, which the special pickers never set.
            Streams[Special_Channel].Is_Special = false;

            // A player on the removed lane is moved to stream 0 at the same x. A player above it
            // drops one index, so they stay on the same lane after the shift.
            if (Player_Stream == Channel)
            {
                Player_Stream = 0;
                Streams[0].InsertPlayer(Streams[Channel].PlayerPos);
            }
            else
            {
                if (Player_Stream > Channel)
                {
                    Player_Stream--;
                }
            }
            Special_Channel = 0;
            Special_Timer = Const_SpecialTimer;

            // Errors on the removed lane leave the count before the lanes above shift down.
            // Removing lane 2 of 4 moves lane 3 into 2 and lane 4 into 3, and leaves
            // Current_Streams at 3.
            Error_Counter -= Streams[Channel].Errors.Count;
            Current_Streams--;
            for (int i = Channel; i <= Current_Streams; i++)
            {
                Streams[i] = Streams[i + 1];
            }
            // Combo 0 stops the combo countdown. In Arcade, the next update lifts it back to 1.
            Combo = 0;
            Combo_timer = ComboFull;
        }
        /// <summary>
        /// Adds a stream to arcade mode
        /// </summary>
        private void AddChannel()
        {
            // Adds one lane on top with a flow different from the lane below. Every caller checks
            // Const_MaxStreams first, since the array holds slots 0 to 20. Arcade draws from a new
            // local Random that hides the RND field, and the other modes draw from the seeded
            // WayRND.
            if ((Game_Mode == GameMode.ArcadeEasy) || (Game_Mode == GameMode.Arcade))
            {
                Current_Streams++;
                Random RND = new Random();

                float flow = RND.Next(-4, 4);
                int type = RND.Next(1, 7);
                while (flow == Streams[Current_Streams - 1].Flow)
                {
                    flow = RND.Next(-4, 4);
                }
                Streams[Current_Streams] = new Stream(flow, type, Error_Death);
                Colour_Stream(Current_Streams);
            }
            else
            {
                Current_Streams++;
                float flow = WayRND.Next(-4, 4);
                int type = WayRND.Next(1, 7);
                while (flow == Streams[Current_Streams - 1].Flow)
                {
                    flow = WayRND.Next(-4, 4);
                }
                Streams[Current_Streams] = new Stream(flow, type, Error_Death);
                Colour_Stream(Current_Streams);
            }
        }
        /// <summary>
        /// Adds an error somewhere on a random stream
        /// </summary>
        private void AddError()
        {
            // Arcade and Corruption place the error on a random lane from 1 to Current_Streams.
            // The other modes use WayRND: Glitcher picks lanes 1 to Current_Streams - 2, and the
            // rest pick 1 to Current_Streams - 1, which leaves FlowRider's top target lane out.
            if ((Game_Mode == GameMode.ArcadeEasy) || (Game_Mode == GameMode.Arcade) || (Game_Mode == GameMode.Corruption))
            {
                int stream = RND.Next(1, Current_Streams + 1);
                if (Game_Mode == GameMode.FlowRider && stream == Current_Streams)
                {
                    stream = 2;
                }

                // Makes up to 10 tries for an x from 90 to 903 that is not within ObstacleWidth of
                // an existing error on that lane. A success raises Error_Counter, draws a new
                // spawn timer and ends the loop by setting i to 10. If all tries collide, nothing
                // is added and the timer is left as it was.
                for (int i = 0; i < 10; i++)
                {
                    bool TooClose = false;
                    int NewError = RND.Next(90, 1024 - 120);
                    foreach (int OldError in Streams[stream].Errors)
                    {
                        if ((NewError > (OldError - Stream.ObstacleWidth)) && (NewError < (OldError + Stream.ObstacleWidth)))
                        {
                            TooClose = true;
                        }
                    }
                    if (!TooClose)
                    {
                        Streams[stream].Errors.Add(NewError);
                        Error_Counter += 1;
                        // Both bounds shift down by Player_Deaths + Difficulty_Offset, keeping a
                        // 250-update spread: with 2 deaths and an offset of 3, the timer is 45 to
                        // 294. The bounds can go negative, which makes the next spawn check due at
                        // once.
                        Error_Timer = RND.Next(50 - (Player_Deaths + Difficulty_Offset), 300 - (Player_Deaths + Difficulty_Offset));
                        i = 10;
                    }

                }
            }
            else
            {
                int stream = Player_Stream;
                if (Game_Mode == GameMode.Glitcher)
                {
                    stream = WayRND.Next(1, Current_Streams - 1);
                }
                else
                {

                    stream = WayRND.Next(1, Current_Streams);
                }

                for (int i = 0; i < 10; i++)
                {
                    bool TooClose = false;
                    int NewError = WayRND.Next(90, 1024 - 120);
                    foreach (int OldError in Streams[stream].Errors)
                    {
                        if ((NewError > (OldError - Stream.ObstacleWidth)) && (NewError < (OldError + Stream.ObstacleWidth)))
                        {
                            TooClose = true;
                        }
                    }
                    if (!TooClose)
                    {
                        Streams[stream].Errors.Add(NewError);
                        Error_Counter += 1;
                        // The WayRND modes use a 150-update spread instead: 50 to 199 before the
                        // shift.
                        Error_Timer = WayRND.Next(50 - (Player_Deaths + Difficulty_Offset), 200 - (Player_Deaths + Difficulty_Offset));
                        i = 10;
                    }

                }
            }
        }
        /// <summary>
        /// Starts a new wave of errors in a scenario where there are more than 1 waves
        /// </summary>
        private void NewWave()
        {
            // A cleared Corruption wave adds one to score and sets the difficulty to that count.
            // The board is rebuilt with score + 3 lanes, capped at 15, so there are 5 lanes after
            // the second wave. Play then waits for A again, because the countdown is not started.
            if (Game_Mode == GameMode.Corruption)
            {
                Screen.SoundEngine.Play(SFX.Arcade_ComboUp);
                score += 1;
                Difficulty_Offset = score;
                Row_Points = 0;
                Player_Stream = 0;
                Streams[0].PlayerHere = true;
                Streams[0].PlayerPos = 497;
                Current_Streams = score + 3;
                if (Current_Streams > 15)
                    Current_Streams = 15;
                Error_Counter = 0;
                Row_Points = 0;
                Special_Channel = 0;
                Special_Timer = Const_SpecialTimer;

                for (int i = 1; i <= Current_Streams; i++)
                {
                    float flow = RND.Next(-4, 4);
                    int type = RND.Next(1, 7);
                    while (flow == Streams[i - 1].Flow)
                    {
                        flow = RND.Next(-4, 4);
                    }
                    Streams[i] = new Stream(flow, type, Error_Death);
                    Colour_Stream(i);
                }

                Game_State = GameState.Waiting_To_Begin;
                Counter = Const_Unpausetimer;
                Do_CountDown = false;
            }
            else
            {
                // A FlowRider sector adds one to score and starts an automatic countdown, and the
                // player turns yellow again. The lanes are rebuilt from WayRND, including the old
                // target lane as an ordinary one. A new target is then added above, so each sector
                // has one more lane until the 20 cap, after which the top lane is simply replaced.
                if (Game_Mode == GameMode.FlowRider)
                {
                    score += 1;
                    Game_State = GameState.Waiting_To_Begin;
                    Counter = Const_Unpausetimer;
                    Do_CountDown = true;
                    Colour_Player = Color.Yellow;
                    // Stream 0 goes back to white, undoing the blue set on delivery. It is not
                    // rebuilt, so the player stays on it.
                    Streams[0].Colour_Blank = Color.White;
                    Streams[0].Colour_DrawColor = Color.White;
                    Streams[0].PlayerPos = 497;

                    for (int i = 1; i <= Current_Streams; i++)
                    {
                        float flow = WayRND.Next(-4, 4);
                        int type = WayRND.Next(1, 7);
                        while (flow == Streams[i - 1].Flow)
                        {
                            flow = WayRND.Next(-4, 4);
                        }
                        Streams[i] = new Stream(flow, type, Error_Death);
                        Colour_Stream(i);

                    }
                    Error_Counter = 0;
                    Error_Override = 0;

                    //special stream
                    if (Current_Streams < Const_MaxStreams)
                        Current_Streams++;
                    Streams[Current_Streams] = new Stream(0, 0, Error_Death);
                    Streams[Current_Streams].Flow = 0;
                    Colour_Stream(Current_Streams);
                    Streams[Current_Streams].Colour_Blank = Color.Blue;
                }
                else
                {
                    if (Game_Mode == GameMode.Glitcher)
                    {
                        // Glitcher rebuilds the lanes, adds 30 seconds and moves Difficulty_Offset
                        // to the next of four flow tables. Stream 6 alternates direction and
                        // speeds up each wave: 0 becomes 1 with one block at x 0, then 1, -2, 3,
                        // -4. The step that would give 5 resets it to 1 and adds one more evenly
                        // spaced block, up to 5 blocks.
                        Setup_Glitcher();
                        Combo += 30;
                        Combo_timer = ComboFull;
                        Difficulty_Offset += 1;
                        if (Streams[6].Flow == 0)
                        {
                            Streams[6].Flow = 1;
                            Streams[6].Obstacles.Add(0);
                        }
                        else
                        {
                            if (Streams[6].Flow > 0)
                            {
                                Streams[6].Flow = -Streams[6].Flow - 1;
                            }
                            else
                            {
                                Streams[6].Flow = -Streams[6].Flow + 1;
                            }
                        }
                        if (Streams[6].Flow > 3)
                        {
                            int Obs = Streams[6].Obstacles.Count;
                            if (Obs < 5)
                            {
                                Obs++;
                            }
                            Streams[6].Obstacles.Clear();
                            Streams[6].Flow = 1;
                            for (int i = 0; i < Obs; i++)
                            {
                                // Blocks are spaced 994 / Obs apart in whole pixels; with 3 blocks
                                // they sit at 0, 331 and 662.
                                Streams[6].Obstacles.Add(i * (994 / Obs));
                            }
                        }
                        // Difficulty_Offset cycles 1, 2, 3, 0, so the flow tables repeat every
                        // four waves. Table 0 is the same set of flows Setup_Glitcher gives lanes
                        // 1 to 5 and 7 to 11.
                        if (Difficulty_Offset > 3)
                        {
                            Difficulty_Offset = 0;
                        }
                        if (Difficulty_Offset == 0)
                        {
                            Streams[1].Flow = -1;
                            Streams[2].Flow = 1;
                            Streams[3].Flow = -2;
                            Streams[4].Flow = 2;
                            Streams[5].Flow = -1;
                            Streams[7].Flow = -1;
                            Streams[8].Flow = 1;
                            Streams[9].Flow = 2;
                            Streams[10].Flow = -2;
                            Streams[11].Flow = 1;
                        }
                        else
                        {
                            if (Difficulty_Offset == 1)
                            {
                                Streams[1].Flow = -1;
                                Streams[2].Flow = 2;
                                Streams[3].Flow = -2;
                                Streams[4].Flow = 4;
                                Streams[5].Flow = -1;
                                Streams[7].Flow = -1;
                                Streams[8].Flow = 2;
                                Streams[9].Flow = 3;
                                Streams[10].Flow = -2;
                                Streams[11].Flow = 1;
                            }
                            else
                            {
                                if (Difficulty_Offset == 2)
                                {
                                    Streams[1].Flow = -1;
                                    Streams[2].Flow = 3;
                                    Streams[3].Flow = -3;
                                    Streams[4].Flow = 3;
                                    Streams[5].Flow = -2;
                                    Streams[7].Flow = -1;
                                    Streams[8].Flow = 3;
                                    Streams[9].Flow = 1;
                                    Streams[10].Flow = -3;
                                    Streams[11].Flow = 2;
                                }
                                else
                                {
                                    if (Difficulty_Offset == 3)
                                    {
                                        Streams[1].Flow = -2;
                                        Streams[2].Flow = 3;
                                        Streams[3].Flow = -3;
                                        Streams[4].Flow = 3;
                                        Streams[5].Flow = -3;
                                        Streams[7].Flow = -2;
                                        Streams[8].Flow = 4;
                                        Streams[9].Flow = 2;
                                        Streams[10].Flow = -2;
                                        Streams[11].Flow = 3;
                                    }
                                }
                            }
                        }
                        // Every lane's height is set back to 1, and the board waits for A without
                        // a countdown.
                        for (int i = 0; i <= Current_Streams; i++)
                        {
                            Streams[i].StreamHeight = 1;
                        }
                        Game_State = GameState.Waiting_To_Begin;
                        Counter = Const_Unpausetimer;
                        Do_CountDown = false;
                    }
                }
            }
        }
        /// <summary>
        /// Setups the colour of a stream according to the gamemode being played
        /// </summary>
        /// <param name="Stream">the stream number to setup</param>
        private void Colour_Stream(int Stream)
        {
            // Sets the lane's colours according to Game_Mode. An ArcadeEasy run uses the Arcade
            // case, since its Game_Mode is Arcade.
            switch (Game_Mode)
            {
                case GameMode.Arcade:
                    Streams[Stream].Colour_DrawColor = new Color(255, 255, 255, 100);
                    Streams[Stream].Colour_Blank = Color.White;
                    Streams[Stream].Colour_Danger = Color.Red;
                    Streams[Stream].Colour_Error = Color.Firebrick;
                    Streams[Stream].Colour_Special = Color.Blue;
                    Streams[Stream].Colour_Block = new Color(34, 139, 34, 220);
                    break;
                case GameMode.Corruption:
                    Streams[Stream].Colour_DrawColor = Color.Black;
                    Streams[Stream].Colour_Blank = Color.Black;
                    Streams[Stream].Colour_Danger = Color.Black;
                    Streams[Stream].Colour_Error = Color.Red;
                    Streams[Stream].Colour_Special = Color.Yellow;
                    Streams[Stream].Colour_Block = Color.Purple;
                    break;
                case GameMode.Waypoint:
                    Streams[Stream].Colour_DrawColor = Color.Black;
                    Streams[Stream].Colour_Blank = Color.Black;
                    Streams[Stream].Colour_Danger = Color.Red;
                    Streams[Stream].Colour_Error = Color.Yellow;
                    Streams[Stream].Colour_Special = Color.White;
                    Streams[Stream].Colour_Block = Color.White;
                    break;
                case GameMode.FlowRider:
                    // FlowRider picks the palette from Colour_Player, so callers set the player's
                    // colour first. Yellow, before delivery, gets white lanes; white, after
                    // delivery, gets black lanes and a yellow special colour.
                    if (Colour_Player == Color.Yellow)
                    {
                        Streams[Stream].Colour_DrawColor = new Color(255, 255, 255, 100);
                        Streams[Stream].Colour_Blank = Color.White;
                        Streams[Stream].Colour_Danger = Color.Red;
                        Streams[Stream].Colour_Error = Color.Red;
                        Streams[Stream].Colour_Special = Color.White;
                        Streams[Stream].Colour_Block = new Color(0, 0, 0, 220);
                    }
                    else
                    {
                        Streams[Stream].Colour_DrawColor = new Color(255, 255, 255, 100);
                        Streams[Stream].Colour_Blank = Color.Black;
                        Streams[Stream].Colour_Danger = Color.Red;
                        Streams[Stream].Colour_Error = Color.Red;
                        Streams[Stream].Colour_Special = Color.Yellow;
                        Streams[Stream].Colour_Block = new Color(0, 0, 0, 220);
                    }
                    break;
                case GameMode.Glitcher:
                    // The Glitcher case ignores its argument and colours lanes 0 to 12 at once, so
                    // every one of them, stream 6 included, must already exist when it runs.
                    Streams[0].Colour_Blank = Color.LawnGreen;
                    Streams[0].Colour_DrawColor = Color.LawnGreen;
                    for (int i = 1; i <= 5; i++)
                    {
                        Streams[i].Colour_Blank = Color.Black;
                        Streams[i].Colour_DrawColor = Color.Black;
                    }
                    Streams[1].Colour_Block = Color.Blue;
                    Streams[2].Colour_Block = Color.Yellow;
                    Streams[3].Colour_Block = Color.Purple;
                    Streams[4].Colour_Block = Color.Red;
                    Streams[5].Colour_Block = Color.White;

                    Streams[6].Colour_Blank = Color.LawnGreen;
                    Streams[6].Colour_DrawColor = Color.LawnGreen;
                    Streams[6].Colour_Block = Color.Firebrick;

                    Streams[7].Colour_Blank = Color.OrangeRed;
                    Streams[8].Colour_Blank = Color.SaddleBrown;
                    Streams[9].Colour_Blank = Color.SaddleBrown;
                    Streams[10].Colour_Blank = Color.Red;
                    Streams[11].Colour_Blank = Color.SaddleBrown;

                    Streams[7].Colour_DrawColor = Color.OrangeRed;
                    Streams[8].Colour_DrawColor = Color.SaddleBrown;
                    Streams[9].Colour_DrawColor = Color.SaddleBrown;
                    Streams[10].Colour_DrawColor = Color.Red;
                    Streams[11].Colour_DrawColor = Color.SaddleBrown;

                    Streams[7].Colour_Block = Color.Blue;
                    Streams[8].Colour_Block = Color.Blue;
                    Streams[9].Colour_Block = Color.Blue;
                    Streams[10].Colour_Block = Color.Blue;
                    Streams[11].Colour_Block = Color.Blue;

                    Streams[12].Colour_Blank = Color.LawnGreen;
                    Streams[12].Colour_DrawColor = Color.LawnGreen;
                    Streams[12].Colour_Block = Color.Blue;
                    Streams[12].Colour_Error = Color.White;
                    break;
            }
        }
        /// <summary>
        /// Sets up the streams, timings and obstacles for glitcher mode
        /// </summary>
        private void Setup_Glitcher()
        {
            // Rebuilds every Glitcher lane except stream 6 with fixed flows and block patterns,
            // then colours them and places the player. NewWave calls it again each wave before
            // changing the flows.
            Colour_Player = Color.Green;
            Streams[0] = new Stream(0, 0, 0);
            Streams[0].Flow = 0;

            // Lanes 1 to 5 are created with types 1 to 4. Lanes 7 to 11 are created with type 0
            // and given hand-placed blocks.
            Streams[1] = new Stream(-1, 1, 0);
            Streams[2] = new Stream(1, 3, 0);
            Streams[3] = new Stream(-2, 2, 0);
            Streams[4] = new Stream(2, 1, 0);
            Streams[5] = new Stream(-1, 4, 0);

            Streams[7] = new Stream(-1, 0, 0);
            // Adds four blocks 30 pixels apart at every x equal to 99 times an even number from 0
            // to 10. The groups start at 0, 198, 396, 594, 792 and 990; the second group is 198,
            // 228, 258 and 288.
            for (int y = 0; y <= 3; y++)
            {
                for (int x = 0; x <= 10; x += 2)
                {
                    Streams[7].Obstacles.Add(99 * x + y * 30);
                }
            }

            Streams[8] = new Stream(1, 0, 0);
            // Each pass adds blocks at three starting points, 248, 496 and 744, plus copies 15
            // pixels further on. Over six passes the first start covers 248 to 413.
            for (int i = 0; i <= 5; i++)
            {
                Streams[8].Obstacles.Add(248 + i * 30);
                Streams[8].Obstacles.Add(248 + i * 30);
                Streams[8].Obstacles.Add(496 + i * 30);
                Streams[8].Obstacles.Add(744 + i * 30);
                Streams[8].Obstacles.Add(248 + i * 30 + 15);
                Streams[8].Obstacles.Add(248 + i * 30 + 15);
                Streams[8].Obstacles.Add(496 + i * 30 + 15);
                Streams[8].Obstacles.Add(744 + i * 30 + 15);
            }

            Streams[9] = new Stream(2, 0, 0);
            // Two runs of 11 blocks, 30 pixels apart, starting at 248 and at 744.
            for (int i = 0; i <= 10; i++)
            {
                Streams[9].Obstacles.Add(248 + i * 30);
                Streams[9].Obstacles.Add(744 + i * 30);
            }

            Streams[10] = new Stream(-2, 0, 0);
            for (int y = 0; y <= 3; y++)
            {
                for (int x = 0; x <= 10; x += 2)
                {
                    Streams[10].Obstacles.Add(99 * x + y * 30);
                }
            }

            Streams[11] = new Stream(1, 0, 0);
            for (int i = 0; i <= 10; i++)
            {
                Streams[11].Obstacles.Add(248 + i * 30);
                Streams[11].Obstacles.Add(744 + i * 30);
            }


            Streams[12] = new Stream(0, 0, 0);
            Streams[12].Flow = 0;

            // Lane 12 is a wall of blocks every 15 pixels from 0 to 1005. Five pads are then set
            // as errors at 165, 330, 495, 660 and 825, and the wall blocks within 30 pixels of
            // each are removed; around 165 that clears 135, 150, 165, 180 and 195.
            for (int i = 0; i <= 1014; i += 15)
            {
                Streams[12].Obstacles.Add(i);
            }
            for (int i = 1; i <= 5; i++)
            {
                Streams[12].Errors.Add(i * 165);
                for (int j = i * 165 - 30; j <= (i * 165 + 30); j++)
                {
                    // Remove deletes one matching entry per value. Only multiples of 15 are
                    // present, so most values of j in the 61-wide range match nothing.
                    Streams[12].Obstacles.Remove(j);
                }
            }
            Colour_Stream(0);
            Streams[0].InsertPlayer(497);
            Player_Stream = 0;
            // Lanes 0 to 6 have AutoMove turned off; lanes 7 to 12 keep whatever the constructor
            // set.
            for (int i = 0; i <= 6; i++)
            {
                Streams[i].AutoMove = false;
            }
        }
        /// <summary>
        /// Sets the strings for the how to play screen
        /// </summary>
        /// <param name="Mode">What game mode are we trying to play?</param>
        private void Set_HTP(GameMode Mode)
        {
            // Each mode fills indices 0 to 36 and sets HTP_MaxCount to 23, the scroll limit that
            // keeps Draw's 13-line window inside the filled lines.
            switch (Mode)
            {
                case GameMode.ArcadeEasy:
                    HTP_MaxCount = 23;
                    HTP_Strings[0] = "~ Arcade Mode (Casual) ~";
                    HTP_Strings[1] = "~ Instructions ~";
                    HTP_Strings[2] = "* Destroy the RED errors to prevent them corrupting";
                    HTP_Strings[3] = "and closing your streams.                        ";
                    HTP_Strings[4] = " ";
                    HTP_Strings[5] = "* If 3 errors occur on one stream, it will become     ";
                    HTP_Strings[6] = "corrupted and be destroyed.                      ";
                    HTP_Strings[7] = "";
                    HTP_Strings[8] = "* Build your combo by quickly destroying errors.    ";
                    HTP_Strings[9] = "";
                    HTP_Strings[10] = "* Enter BLUE streams to open additional streams      ";
                    HTP_Strings[11] = "* Avoid colliding with GREEN data blocks                 ";
                    HTP_Strings[12] = "* If all streams are corrupted, GAME OVER!              ";
                    HTP_Strings[13] = "";
                    HTP_Strings[14] = " ";
                    HTP_Strings[15] = "~ Story ~";
                    HTP_Strings[16] = " ";
                    HTP_Strings[17] = "The year is 2600 AD...";
                    HTP_Strings[18] = "In the past century, as the world's governments";
                    HTP_Strings[19] = "united and began striving to make Earth a fair";
                    HTP_Strings[20] = "and equal place for people to work and live,";
                    HTP_Strings[21] = "the evils of terrorism have evolved and likewise";
                    HTP_Strings[22] = "consolidated its power into the form of";
                    HTP_Strings[23] = "a massive international hacker group known as";
                    HTP_Strings[24] = "'The Collective'.";
                    HTP_Strings[25] = " ";
                    HTP_Strings[26] = "The Collective have assembled a vicious virus";
                    HTP_Strings[27] = "to attack the government's central internet";
                    HTP_Strings[28] = "monitoring hub, which is connected to every";
                    HTP_Strings[29] = "electronic device and utility on the planet,";
                    HTP_Strings[30] = "and use it to bring an end to this";
                    HTP_Strings[31] = "technological age.";
                    HTP_Strings[32] = " ";
                    HTP_Strings[33] = "I'm afraid that the virus's grasp is inescapable";
                    HTP_Strings[34] = "but if you can protect your server's streams for";
                    HTP_Strings[35] = "long enough, we can transmit our vital data to";
                    HTP_Strings[36] = "a secure hub and reduce the damage it causes.";
                    break;
                case GameMode.Arcade:
                    HTP_MaxCount = 23;
                    HTP_Strings[0] = "~ Arcade (Original) ~";
                    HTP_Strings[1] = "~ Instructions ~";
                    HTP_Strings[2] = "* Destroy the RED errors to prevent them corrupting";
                    HTP_Strings[3] = "and closing your streams.                        ";
                    HTP_Strings[4] = " ";
                    HTP_Strings[5] = "* If 5 errors occur on one stream, it will become     ";
                    HTP_Strings[6] = "corrupted and be destroyed.                      ";
                    HTP_Strings[7] = "";
                    HTP_Strings[8] = "* Build your combo by quickly destroying errors.    ";
                    HTP_Strings[9] = "";
                    HTP_Strings[10] = "* Enter BLUE streams to open additional streams      ";
                    HTP_Strings[11] = "* Avoid colliding with GREEN data blocks                 ";
                    HTP_Strings[12] = "* If all streams are corrupted, GAME OVER!              ";
                    HTP_Strings[13] = "";
                    HTP_Strings[14] = " ";
                    HTP_Strings[15] = "~ Story ~";
                    HTP_Strings[16] = " ";
                    HTP_Strings[17] = "The year is 2600 AD...";
                    HTP_Strings[18] = "In the past century, as the world's governments";
                    HTP_Strings[19] = "united and began striving to make Earth a fair";
                    HTP_Strings[20] = "and equal place for people to work and live,";
                    HTP_Strings[21] = "the evils of terrorism have evolved and likewise";
                    HTP_Strings[22] = "consolodated its power into the form of";
                    HTP_Strings[23] = "a massive international hacker group known as";
                    HTP_Strings[24] = "'The Collective'.";
                    HTP_Strings[25] = " ";
                    HTP_Strings[26] = "The Collective have assembled a vicious virus";
                    HTP_Strings[27] = "to attack the government's central internet";
                    HTP_Strings[28] = "monitoring hub, which is connected to every";
                    HTP_Strings[29] = "electronic device and utility on the planet,";
                    HTP_Strings[30] = "and use it to bring an end to this";
                    HTP_Strings[31] = "technological age.";
                    HTP_Strings[32] = " ";
                    HTP_Strings[33] = "I'm afraid that the virus's grasp is inescapable";
                    HTP_Strings[34] = "but if you can protect your server's streams for";
                    HTP_Strings[35] = "long enough, we can transmit our vital data to";
                    HTP_Strings[36] = "a secure hub and reduce the damage it causes.";
                    break;
                case GameMode.Corruption:
                    HTP_MaxCount = 23;
                    HTP_Strings[0] = "~ Corruption ~";
                    HTP_Strings[1] = "~ Instructions ~";
                    HTP_Strings[2] = "* Destroy the RED probes to prevent them securing   ";
                    HTP_Strings[3] = "that stream and opening another.                      ";
                    HTP_Strings[4] = " ";
                    HTP_Strings[5] = "* If 10 probes occupy a stream, the government tech ";
                    HTP_Strings[6] = "will be able to duplicate it and send more data out";
                    HTP_Strings[7] = "";
                    HTP_Strings[8] = "* Enter vulnerable YELLOW streams to close them     ";
                    HTP_Strings[9] = "";
                    HTP_Strings[10] = "* Avoid colliding with the PURPLE data blocks          ";
                    HTP_Strings[11] = "";
                    HTP_Strings[12] = "* If more than 20 streams are opened, GAME OVER     ";
                    HTP_Strings[13] = "";
                    HTP_Strings[14] = " ";
                    HTP_Strings[15] = "~ Story ~";
                    HTP_Strings[16] = " ";
                    HTP_Strings[17] = "The year is 2600 AD & we are in serious trouble";
                    HTP_Strings[18] = "The complacency of the masses has allowed truly";
                    HTP_Strings[19] = "evil men to gain power and control the planet.";
                    HTP_Strings[20] = "The 'United Nations of Earth' now control every";
                    HTP_Strings[21] = "aspect of peoples lives, and use that control";
                    HTP_Strings[22] = "to keep the rich getting richer and the poor";
                    HTP_Strings[23] = "working harder.";
                    HTP_Strings[24] = "";
                    HTP_Strings[25] = "These dispicable few have turned the technologies";
                    HTP_Strings[26] = "intended to enrich our lives into the tools of";
                    HTP_Strings[27] = "our enslavement, and we are left with only one";
                    HTP_Strings[28] = "desperate hope...";
                    HTP_Strings[29] = "To bring about the end of the technological age";
                    HTP_Strings[30] = "and reset mankind to an agrarian society so that";
                    HTP_Strings[31] = "we may attempt to right the wrongs of the past.";
                    HTP_Strings[32] = " ";
                    HTP_Strings[33] = "Your job is simple; during our attack, the";
                    HTP_Strings[34] = "Government will attempt to back-up their data";
                    HTP_Strings[35] = "so they can repair the damage.";
                    HTP_Strings[36] = "You must close their data streams and stop them";
                    break;
                case GameMode.FlowRider:
                    HTP_MaxCount = 23;
                    HTP_Strings[0] = "~ Flow Rider ~";
                    HTP_Strings[1] = "~ Instructions ~";
                    HTP_Strings[2] = "* Deliver the virus to the top-most stream and        ";
                    HTP_Strings[3] = "Then quickly escape to the bottom.                 ";
                    HTP_Strings[4] = " ";
                    HTP_Strings[5] = "* If you lose a life, you can recover it by collecting  ";
                    HTP_Strings[6] = "3 RED blocks once the virus is activated";
                    HTP_Strings[7] = "";
                    HTP_Strings[8] = "* Try to memorise the sector before your escape      ";
                    HTP_Strings[9] = "";
                    HTP_Strings[10] = "* Avoid colliding with the BLACK data blocks            ";
                    HTP_Strings[11] = "";
                    HTP_Strings[12] = "* If you lose all three lives, GAME OVER                   ";
                    HTP_Strings[13] = "";
                    HTP_Strings[14] = " ";
                    HTP_Strings[15] = "~ Story ~";
                    HTP_Strings[16] = " ";
                    HTP_Strings[17] = "The year is 2600 AD & we are in serious trouble";
                    HTP_Strings[18] = "The complacency of the masses has allowed truly";
                    HTP_Strings[19] = "evil men to gain power and control the planet.";
                    HTP_Strings[20] = "The 'United Nations of Earth' now control every";
                    HTP_Strings[21] = "aspect of peoples lives, and use that control";
                    HTP_Strings[22] = "to keep the rich getting richer and the poor";
                    HTP_Strings[23] = "working harder.";
                    HTP_Strings[24] = "";
                    HTP_Strings[25] = "These dispicable few have turned the technologies";
                    HTP_Strings[26] = "intended to enrich our lives into the tools of";
                    HTP_Strings[27] = "our enslavement, and we are left with only one";
                    HTP_Strings[28] = "desperate hope...";
                    HTP_Strings[29] = "To bring about the end of the technological age";
                    HTP_Strings[30] = "and reset mankind to an agrarian society so that";
                    HTP_Strings[31] = "we may attempt to right the wrongs of the past.";
                    HTP_Strings[32] = " ";
                    HTP_Strings[33] = "You must deliver a copy of the virus to each";
                    HTP_Strings[34] = "sector of the government's internet monitoring hub";
                    HTP_Strings[35] = "from which it will automagically spread to every";
                    HTP_Strings[36] = "last computer on the planet and give us a future.";
                    break;
                case GameMode.Waypoint:
                    HTP_MaxCount = 23;
                    HTP_Strings[0] = "~ WayPoint ~";
                    HTP_Strings[1] = "~ Instructions ~";
                    HTP_Strings[2] = "* Activate the vulnerable YELLOW nodes to disrupt  ";
                    HTP_Strings[3] = "the UNE's security protocols and buy us more time";
                    HTP_Strings[4] = " ";
                    HTP_Strings[5] = "* The security teams will eventually lock you out,  ";
                    HTP_Strings[6] = "but each node that is exploited will buy you time";
                    HTP_Strings[7] = "";
                    HTP_Strings[8] = "* GREY security scans temporarily lock that stream";
                    HTP_Strings[9] = "";
                    HTP_Strings[10] = "* Avoid colliding with the WHITE data blocks          ";
                    HTP_Strings[11] = "";
                    HTP_Strings[12] = "* When the time runs out it's GAME OVER                ";
                    HTP_Strings[13] = "";
                    HTP_Strings[14] = " ";
                    HTP_Strings[15] = "~ Story ~";
                    HTP_Strings[16] = " ";
                    HTP_Strings[17] = "The year is 2600 AD & we are in serious trouble";
                    HTP_Strings[18] = "The complacency of the masses has allowed truly";
                    HTP_Strings[19] = "evil men to gain power and control the planet.";
                    HTP_Strings[20] = "The 'United Nations of Earth' now control every";
                    HTP_Strings[21] = "aspect of peoples lives, and use that control";
                    HTP_Strings[22] = "to keep the rich getting richer and the poor";
                    HTP_Strings[23] = "working harder.";
                    HTP_Strings[24] = "";
                    HTP_Strings[25] = "These dispicable few have turned the technologies";
                    HTP_Strings[26] = "intended to enrich our lives into the tools of";
                    HTP_Strings[27] = "our enslavement, and we are left with only one";
                    HTP_Strings[28] = "desperate hope...";
                    HTP_Strings[29] = "To bring about the end of the technological age";
                    HTP_Strings[30] = "and reset mankind to an agrarian society so that";
                    HTP_Strings[31] = "we may attempt to right the wrongs of the past.";
                    HTP_Strings[32] = " ";
                    HTP_Strings[33] = "Our teams will need time to attack the hub,";
                    HTP_Strings[34] = "so you must do your best to sabotage the UNE's";
                    HTP_Strings[35] = "security protocols from inside their own system.";
                    HTP_Strings[36] = "Every last second is precious - We're counting on you";
                    break;
                case GameMode.Glitcher:
                    HTP_MaxCount = 23;
                    HTP_Strings[0] = "~ Glitcher ~";
                    HTP_Strings[1] = "~ Instructions ~";
                    HTP_Strings[2] = "* Make your way across the road and river to       ";
                    HTP_Strings[3] = "collect whatever the WHITE things at the top are.";
                    HTP_Strings[4] = " ";
                    HTP_Strings[5] = "* If time runs out, your hearts will start depleting";
                    HTP_Strings[6] = "and you will recieve 10 extra seconds per 1/4 heart";
                    HTP_Strings[7] = "";
                    HTP_Strings[8] = "* Watch out for the RED 'snakes' on the river bank   ";
                    HTP_Strings[9] = "";
                    HTP_Strings[10] = "* You will recieve an extra minute & a time bonus    ";
                    HTP_Strings[11] = "each time you complete a wave";
                    HTP_Strings[12] = "";
                    HTP_Strings[13] = "* If you lose all your hearts, GAME OVER!               ";
                    HTP_Strings[14] = " ";
                    HTP_Strings[15] = "~ Story ~";
                    HTP_Strings[16] = " ";
                    HTP_Strings[17] = "";
                    HTP_Strings[18] = "So... Ah... Hmmm..?";
                    HTP_Strings[19] = "Ok, so the year is 2600 AD and you are...";
                    HTP_Strings[20] = "I dunno, a big green robot or something.";
                    HTP_Strings[21] = "";
                    HTP_Strings[22] = "The UNE has intercepted a Collective datastream";
                    HTP_Strings[23] = "and traced the IP back to... well, this river.";
                    HTP_Strings[24] = "";
                    HTP_Strings[25] = "The Collective has left valuable data storage";
                    HTP_Strings[26] = "devices on lilypads on the opposite side of the";
                    HTP_Strings[27] = "river for safe keeping.";
                    HTP_Strings[28] = "(or something; You try to come up with a better plot)";
                    HTP_Strings[29] = "";
                    HTP_Strings[30] = "The UNE send their big green road/river crossing";
                    HTP_Strings[31] = "robot to retrieve the crucial data pads.";
                    HTP_Strings[32] = " ";
                    HTP_Strings[33] = "Also... the robot seems to have an aversion to snakes.";
                    HTP_Strings[34] = "";
                    HTP_Strings[35] = "So yeah... Go play some Fro... I mean, 'Glitcher'!";
                    HTP_Strings[36] = "*<#:-)";
                    break;
            }

        }
        /// <summary>
        /// Save the score for this gamemode
        /// </summary>
        /// <param name="Result">trigger</param>
        private void SaveHighScore(IAsyncResult Result)
        {
            // Callback for the save question. EndShowMessageBox returns a nullable index, and a
            // null result makes .Value throw. That, like any other exception, is read as button 1,
            // the No answer.
            if (Result.IsCompleted)
            {
                int Button;
                try
                {
                    Button = Guide.EndShowMessageBox(Result).Value;
                }
                catch
                {
                    Button = 1;
                }
                if (Button == 0)
                {
                    DoSave = true;
                    // Yes sets DoSave, spins until Guide.IsVisible is false, then opens the
                    // keyboard prompt whose result goes to NameEntry.
                    while (Guide.IsVisible)
                    {
                    }
                    Guide.BeginShowKeyboardInput(PlayerOne, "New High Score Entry!", "Enter Your Name", "", new AsyncCallback(NameEntry), null);
                }
                else
                {
                    string Title = "Quit without saving?";
                    string Text = "If you quit without saving you will lose your score.";
                    string[] Buttons = { "Save", "Quit" };
                    // No does not leave yet. It queues a second question, with Save focused, whose
                    // answer RetryHighScore handles.
                    AddToGuideQueue(Title, Text, Buttons, 0, MessageBoxIcon.Warning, RetryHighScore);
                }
            }
        }
        /// <summary>
        /// Returns to the save message
        /// </summary>
        /// <param name="Result">trigger</param>
        private void RetryHighScore(IAsyncResult Result)
        {
            if (Result.IsCompleted)
            {
                int Button;
                try
                {
                    Button = Guide.EndShowMessageBox(Result).Value;
                }
                catch
                {
                    Button = 1;
                }
                // The answer is read the same way. Here button 0 is Save and leads to name entry;
                // anything else clears DoSave, leaves the screen and restarts the title music.
                if (Button == 0)
                {
                    DoSave = true;
                    while (Guide.IsVisible)
                    {
                    }
                    Guide.BeginShowKeyboardInput(PlayerOne, "New High Score Entry!", "Enter Your Name", "", new AsyncCallback(NameEntry), null);
                }
                else
                {
                    DoSave = false;
                    ScreenEvent.Invoke(this, new EventArgs());
                    Screen.SoundEngine.Play(Music.Title, false);
                }
            }
        }
        /// <summary>
        /// gets the name of the high score player
        /// </summary>
        /// <param name="NewName">Trigger</param>
        private void NameEntry(IAsyncResult NewName)
        {
            string Name = " ";
            try
            {

                // A null name or any exception re-queues the save question. The player keeps going
                // round until a name is saved or the save is declined.
                Name = Guide.EndShowKeyboardInput(NewName);
                if (Name == null)
                {
                    string Title = "Save?";
                    string Text = "Would you like to save these high scores?";
                    string[] Buttons = { "Yes", "No" };
                    AddToGuideQueue(Title, Text, Buttons, 0, MessageBoxIcon.Alert, SaveHighScore);
                }
            }
            catch
            {
                Name = null;
                string Title = "Save?";
                string Text = "Would you like to save these high scores?";
                string[] Buttons = { "Yes", "No" };
                AddToGuideQueue(Title, Text, Buttons, 0, MessageBoxIcon.Alert, SaveHighScore);

            }
            if (Name != null)
            {
                // A name of up to 19 characters replaces the "<New Entry>" placeholder at
                // FinalPlace and is copied out by SaveScores before the screen is left. A name of
                // 20 or more characters asks again through SaveHighScore.
                if (Name.Length < 20)
                {
                    HNames[FinalPlace] = Name;
                    SaveScores();
                    ScreenEvent.Invoke(this, new EventArgs());
                }
                else
                {
                    string Title = "Name too long";
                    string Text = "Would you like to try again with a name of less than 20 characters?";
                    string[] Buttons = { "Yes", "No" };
                    AddToGuideQueue(Title, Text, Buttons, 0, MessageBoxIcon.Alert, SaveHighScore);
                }
            }
        }
        /// <summary>
        /// Unloads the high scores from the game to this screen
        /// </summary>
        /// <param name="Mode">the game mode whose scores are loaded</param>
        private void SetHighScores(GameMode Mode)
        {
            // Copies the ten entries of the mode's table from Screen.Scores: ArcadeEasy uses table
            // 0, Arcade 1, Corruption 2, FlowRider 3, Glitcher 4 and Waypoint 5. Slot 10 of the
            // local arrays is not loaded; CheckHighScores uses it as overflow.
            if (Mode == GameMode.ArcadeEasy)
            {
                for (int i = 0; i < 10; i++)
                {
                    HScores[i] = Screen.Scores.Scores_0[i];
                    HNames[i] = Screen.Scores.Names_0[i];
                }
            }
            else
                if (Mode == GameMode.Arcade)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        HScores[i] = Screen.Scores.Scores_1[i];
                        HNames[i] = Screen.Scores.Names_1[i];
                    }
                }
                else
                    if (Mode == GameMode.Corruption)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            HScores[i] = Screen.Scores.Scores_2[i];
                            HNames[i] = Screen.Scores.Names_2[i];
                        }
                    }
                    else
                        if (Mode == GameMode.FlowRider)
                        {
                            for (int i = 0; i < 10; i++)
                            {
                                HScores[i] = Screen.Scores.Scores_3[i];
                                HNames[i] = Screen.Scores.Names_3[i];
                            }
                        }
                        else
                            if (Mode == GameMode.Glitcher)
                            {
                                for (int i = 0; i < 10; i++)
                                {
                                    HScores[i] = Screen.Scores.Scores_4[i];
                                    HNames[i] = Screen.Scores.Names_4[i];
                                }
                            }
                            else
                                if (Mode == GameMode.Waypoint)
                                {
                                    for (int i = 0; i < 10; i++)
                                    {
                                        HScores[i] = Screen.Scores.Scores_5[i];
                                        HNames[i] = Screen.Scores.Names_5[i];
                                    }
                                }
        }

        /// <summary>
        /// Checks for new high scores
        /// </summary>
        private void CheckHighScores()
        {
            // Walks up from slot 10, moving each entry the score beats down one slot, and stops at
            // the first entry it does not beat. FinalPlace is that stopping index, or 0 if every
            // entry is beaten. A tie ranks below the existing entry, because the test is strictly
            // greater.
            FinalPlace = 10;
            for (int i = 10; i >= 0; i--)
            {
                if (i == 0)
                {
                    FinalPlace = 0;
                }
                else
                {
                    // Suppose the top three scores are 500, 400 and 300, and a run of 350 beats
                    // every lower entry. Slots 9 down to 2 each move down one place, the walk
                    // stops at 400, and 350 goes into slot 2, shown as #3. The old tenth entry
                    // ends up in slot 10, which SaveScores never copies back.
                    if (score > HScores[i - 1])
                    {
                        HScores[i] = HScores[i - 1];
                        HNames[i] = HNames[i - 1];
                    }
                    else
                    {
                        FinalPlace = i;
                        i = -1;
                    }
                }
            }
            // FinalPlace 10 means the score did not beat the tenth entry, so nothing was shifted
            // and no row is added.
            if (FinalPlace < 10)
            {
                HighScore = true;
                HScores[FinalPlace] = score;
                HNames[FinalPlace] = "<New Entry>";
            }
            else
            {
                HighScore = false;
            }
            CheckedHS = true;
        }
        //Queue the Guide call for whenever the screen allows it

        /// <summary>
        /// Queue for the Guide class
        /// </summary>
        /// <param name="Title">The title of the guide</param>
        /// <param name="Text">The test shown on the guide</param>
        /// <param name="Buttons">The buttons shown on the guide</param>
        /// <param name="Focus">Where is focus placed on the guide</param>
        /// <param name="Icon">What icon is displayed on the guide</param>
        /// <param name="Callback">What method should be called by the guide</param>
        private void AddToGuideQueue(string Title, string Text, string[] Buttons, int Focus, MessageBoxIcon Icon, AsyncCallback Callback)
        {
            // Only stores the request. Update_Guide_Queue opens it later, once Guide.IsVisible is
            // false, which is how one callback chains the next box.
            Guide_Title = Title;
            Guide_Text = Text;
            Guide_Buttons = Buttons;
            Guide_Focus = Focus;
            Guide_Icon = Icon;
            GuideCallback = Callback;
            Guide_Waiting = true;
        }
        /// <summary>
        /// Updates the queue when the guide becomes available
        /// </summary>
        private void Update_Guide_Queue()
        {
            // Guide_Waiting stays true until the box is actually begun, so Update retries every
            // frame while the Guide is busy.
            if (!Guide.IsVisible)
            {
                Guide.BeginShowMessageBox(Guide_Title, Guide_Text, Guide_Buttons, Guide_Focus, Guide_Icon, GuideCallback, null);
                Guide_Waiting = false;
            }
        }
        /// <summary>
        /// Copies this screen's high scores back to the shared score tables
        /// </summary>
        private void SaveScores()
        {
            // Mirrors SetHighScores but chooses the table by Actual_Mode, so ArcadeEasy writes
            // table 0. Only slots 0 to 9 are copied back, so whatever CheckHighScores pushed into
            // slot 10 is dropped.
            if (Actual_Mode == GameMode.ArcadeEasy)
            {
                for (int i = 0; i < 10; i++)
                {
                    Screen.Scores.Scores_0[i] = HScores[i];
                    Screen.Scores.Names_0[i] = HNames[i];
                }
            }
            else
                if (Actual_Mode == GameMode.Arcade)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        Screen.Scores.Scores_1[i] = HScores[i];
                        Screen.Scores.Names_1[i] = HNames[i];
                    }
                }
                else
                    if (Actual_Mode == GameMode.Corruption)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            Screen.Scores.Scores_2[i] = HScores[i];
                            Screen.Scores.Names_2[i] = HNames[i];
                        }
                    }
                    else
                        if (Actual_Mode == GameMode.FlowRider)
                        {
                            for (int i = 0; i < 10; i++)
                            {
                                Screen.Scores.Scores_3[i] = HScores[i];
                                Screen.Scores.Names_3[i] = HNames[i];
                            }
                        }
                        else
                            if (Actual_Mode == GameMode.Glitcher)
                            {
                                for (int i = 0; i < 10; i++)
                                {
                                    Screen.Scores.Scores_4[i] = HScores[i];
                                    Screen.Scores.Names_4[i] = HNames[i];
                                }
                            }
                            else
                                if (Actual_Mode == GameMode.Waypoint)
                                {
                                    for (int i = 0; i < 10; i++)
                                    {
                                        Screen.Scores.Scores_5[i] = HScores[i];
                                        Screen.Scores.Names_5[i] = HNames[i];
                                    }
                                }
        }
        /// <summary>
        /// Dispatcher check to quit to menu
        /// </summary>
        /// <param name="Result">test</param>
        private void Quit(IAsyncResult Result)
        {
            // Button 0 is Quit, which leaves through ScreenEvent and restarts the title music.
            // Cancel, a null result or any exception is read as 1 and leaves the pause menu in
            // place.
            int Button = 0;
            try
            {
                Button = Guide.EndShowMessageBox(Result).Value;
            }
            catch
            {
                Button = 1;
            }
            if (Button == 0)
            {
                ScreenEvent.Invoke(this, new EventArgs());
                Screen.SoundEngine.Play(Music.Title, false);
            }
        }
    }
}
