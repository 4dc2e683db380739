/*
 * Each test starts a fresh Player, which runs the real program, and drives it the way a person
 * would: key presses go to the window and Guide boxes are answered by clicking one of their
 * buttons. The test then reads game fields back through dotted reflection paths such as
 * "Screen_Game.Game_State". The helpers build on each other: Pick moves the title menu cursor,
 * Play uses Pick and then passes How To Play and the countdown, and LoseGlitcher uses Play to
 * reach game over. Save and Saved write and read the score file as XML in the same container
 * folder and file name the game opens under the Player's STORAGE_ROOT folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using Xunit;

namespace DataStream.Tests
{
    /// <summary>
    /// One test for each thing a player does, through the program as it starts.
    /// </summary>
    public class Actions
    {
        static string State(Player P)
        {
            // The state is an enum, so its name is compared as a string with names such as
            // "Playing" and "GameOver".
            return P.Get("Screen_Game.Game_State").ToString();
        }

        /// <summary>
        /// Moves down the title menu to the option and picks it.
        /// </summary>
        static void Pick(Player P, int option)
        {
            // The menu wraps between 0 and 8, which makes nine entries, so nine Down presses visit
            // every option once. The bound keeps an unreachable option from looping forever and
            // leaves the failure to the Assert below.
            for (int Loop = 0; Loop < 9 && (int)P.Get("Screen_Title.Menu_Selection") != option; Loop++)
            {
                P.Press("Down");
            }
            Assert.Equal(option, P.Get("Screen_Title.Menu_Selection"));
            P.Press("space");
        }

        /// <summary>
        /// Picks a mode, checks its How To Play and set-up, then begins and skips the countdown.
        /// </summary>
        static void Play(Player P, int option, string mode, int streams)
        {
            Pick(P, option);
            // The screen switch takes effect on a later frame, so the checks wait for it instead
            // of reading at once.
            Player.Until(() => P.Current == P.Get("Screen_Game"));
            Assert.Equal("HowToPlay", State(P));
            Assert.Equal(mode, P.Get("Screen_Game.Actual_Mode").ToString());
            Assert.Equal(streams, P.Get("Screen_Game.Current_Streams"));
            // Down on How To Play must move HTP_CurCount above zero before Space leaves that
            // screen.
            P.Press("Down");
            Assert.True((int)P.Get("Screen_Game.HTP_CurCount") > 0);
            P.Press("space");
            Assert.Equal("Waiting_To_Begin", State(P));
            // Two more presses, then a wait, because the countdown can still take frames after the
            // second press.
            P.Press("space");
            P.Press("space");
            Player.Until(() => State(P) == "Playing");
        }

        /// <summary>
        /// In Glitcher the first stream's blocks reach the player at once: three climbs, three
        /// deaths, game over.
        /// </summary>
        static void LoseGlitcher(Player P, int score)
        {
            Play(P, 4, "Glitcher", 12);
            // The score is set before the deaths so the game-over result depends on it: 0 gives an
            // unranked score, and 500 gives one the tests expect to rank.
            typeof(GameScreen).GetField("score").SetValue(P.Get("Screen_Game"), score);
            // At most 100 presses of 200 ms each; the loop stops as soon as game over is reached.
            for (int Loop = 0; Loop < 100 && State(P) != "GameOver"; Loop++)
            {
                P.Press("Up", 200);
            }
            Assert.Equal("GameOver", State(P));
            // Gives the game-over screen time to settle before Space moves on from it.
            Thread.Sleep(500);
            P.Press("space");
        }

        /// <summary>
        /// The names of the cues the sound engine is playing now.
        /// </summary>
        static string[] Cues(Player P)
        {
            object Engine = P.Get("Screen_Title.SoundEngine.Audio_Engine");
            // The engine's update changes ActiveCues under UpdateLock, so the names are copied out
            // by ToArray while the lock is held.
            lock (Player.Field(Engine, "UpdateLock"))
            {
                return ((System.Collections.Generic.List<Microsoft.Xna.Framework.Audio.Cue>)Player.Field(Engine, "ActiveCues")).Select(Cue => Cue.Name).ToArray();
            }
        }

        /// <summary>
        /// A screen's render target is freed once the next frame's replaces it.
        /// </summary>
        static void FreesLastFrame(Player P, string screen)
        {
            var Frame = (Microsoft.Xna.Framework.Graphics.Texture2D)P.Get(screen + ".DrawPic");
            // The old frame is held and checked only after the next frame has replaced it.
            Player.Until(() => P.Get(screen + ".DrawPic") != Frame);
            Assert.True(Frame.IsDisposed);
        }

        static void Save(string saves, SaveFile file)
        {
            Directory.CreateDirectory(Path.Combine(saves, "Tordatro_DataStream"));
            using (FileStream Out = File.Create(Path.Combine(saves, "Tordatro_DataStream", "Scores.sav")))
            {
                new XmlSerializer(typeof(SaveFile)).Serialize(Out, file);
            }
        }

        static SaveFile Saved(Player P)
        {
            using (FileStream In = File.OpenRead(Path.Combine(P.Saves, "Tordatro_DataStream", "Scores.sav")))
            {
                return (SaveFile)new XmlSerializer(typeof(SaveFile)).Deserialize(In);
            }
        }

        [Fact]
        public void Start_OpensTheWindowOnTheSplash()
        {
            // With false, the Player stops on the splash instead of playing on to the title.
            using (Player P = new Player(false))
            {
                Assert.Equal(1280, P.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(720, P.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.Same(P.Get("Screen_Splash"), P.Current);
                int Before = (int)P.Get("Background_BaseY");
                // A change in the background offset shows that frames are being drawn.
                Player.Until(() => (int)P.Get("Background_BaseY") != Before);
            }
        }

        [Fact]
        public void Splash_FadesInAndSpaceSkipsIt()
        {
            using (Player P = new Player(false))
            {
                // Alpha above 20 shows the fade-in is under way before Space skips it.
                Player.Until(() => (int)P.Get("Screen_Splash.Alpha") > 20);
                Assert.Equal("FadeIn_DRANORIX", P.Get("Screen_Splash.Epoch").ToString());
                FreesLastFrame(P, "Screen_Splash");
                P.Press("space", 100);
                Player.Until(() => P.Current != P.Get("Screen_Splash"));
                Assert.Equal("Hold_Retro", P.Get("Screen_Splash.Epoch").ToString());
            }
        }

        [Fact]
        public void PressA_SpacePicksPlayerOneAndAFreshTable()
        {
            using (Player P = new Player(false))
            {
                P.Press("space", 100);
                Player.Until(() => P.Current == P.Get("Screen_Controller"));
                // The table is held by reference so the test can tell that the Space press put a
                // new one in its place.
                object Before = P.Get("Screen_Controller.Scores");
                P.Press("space");
                Player.Until(() => P.Current == P.Get("Screen_Title"));
                Assert.Equal(Microsoft.Xna.Framework.PlayerIndex.One, P.Get("Screen_Controller.PlayerOne"));
                Assert.NotSame(Before, P.Get("Screen_Controller.Scores"));
                // With an empty saves folder there is no file to load, so the table holds its
                // default entries.
                Assert.Equal("DRANORIX Entertainment", ((SaveFile)P.Get("Screen_Controller.Scores")).Names_1[0]);
            }
        }

        [Fact]
        public void Load_ReadsScoresAndTheHighScoresScreenShowsEachModesTable()
        {
            // Every table gets its own top name, so the shown name tells which table is on screen;
            // only table 1 gets a score.
            string Saves = Directory.CreateTempSubdirectory("saves").FullName;
            SaveFile File = new SaveFile();
            File.Names_0[0] = "Set 0";
            File.Names_1[0] = "Set 1";
            File.Names_2[0] = "Set 2";
            File.Names_3[0] = "Set 3";
            File.Names_4[0] = "Set 4";
            File.Names_5[0] = "Set 5";
            File.Scores_1[0] = 77;
            Save(Saves, File);
            using (Player P = new Player(true, Saves))
            {
                Pick(P, 6);
                Player.Until(() => P.Current == P.Get("Screen_HS"));
                Thread.Sleep(300);
                // The 77 from Scores_1 shows that the table on screen first is table 1.
                Assert.Equal(77, ((int[])P.Get("Screen_HS.Score"))[0]);
                // Left from Arcade wraps past Arcade Easy to Flow Rider; Right comes back round.
                string[] Expected = { "Set 0", "Set 3", "Set 0", "Set 1", "Set 2", "Set 5", "Set 4", "Set 3" };
                // Going right, the expected names run 0, 1, 2, 5, 4, 3, so the screen does not
                // step through the tables in their index order.
                string[] Keys = { "Left", "Left", "Right", "Right", "Right", "Right", "Right", "Right" };
                for (int Loop = 0; Loop < Keys.Length; Loop++)
                {
                    P.Press(Keys[Loop]);
                    // Each step waits up to five seconds for the top name to change.
                    Player.Until(() => ((string[])P.Get("Screen_HS.Name"))[0] == Expected[Loop], 5);
                }
                P.Press("Escape");
                Player.Until(() => P.Current == P.Get("Screen_Title"));
            }
        }

        [Fact]
        public void Load_FailedDeviceOffersRetryAndDisableSaving()
        {
            // GetTempFileName creates a plain file, so the saves folder beneath it cannot be
            // created. The storage selector then gives back a null device.
            string Blocker = Path.GetTempFileName();
            using (Player P = new Player(false, Path.Combine(Blocker, "saves")))
            {
                P.PassStart();
                // Button 0 brings the loading box back, and the folder fails again; button 1 then
                // leads to the Saving Disabled box.
                P.Answer("Loading...", 0);
                P.Answer("Loading...", 1);
                P.Answer("Saving Disabled", 0);
                Player.Until(() => P.Current == P.Get("Screen_Title"));
                // The save screen's text is still "Loading" because no load succeeded.
                Assert.Equal("Loading", P.Get("Screen_Save.Text"));
            }
        }

        [Fact]
        public void Load_UnreadableFileOffersRetryAndKeepsTheFreshTable()
        {
            string Saves = Directory.CreateTempSubdirectory("saves").FullName;
            Directory.CreateDirectory(Path.Combine(Saves, "Tordatro_DataStream"));
            // The XML is cut off, so reading the file fails even though it exists.
            File.WriteAllText(Path.Combine(Saves, "Tordatro_DataStream", "Scores.sav"), "<SaveFile><Scores_0>");
            using (Player P = new Player(false, Saves))
            {
                P.PassStart();
                P.Answer("Loading...", 1);
                P.Answer("Saving Disabled", 0);
                Player.Until(() => P.Current == P.Get("Screen_Title"));
                // After the failed read, the default table is the one in use.
                Assert.Equal("DRANORIX Entertainment", ((SaveFile)P.Get("Screen_Title.Scores")).Names_1[0]);
            }
        }

        [Fact]
        public void Title_UpDownWrapOnePressAtATimeAndNoKeepsTheMenu()
        {
            using (Player P = new Player())
            {
                // The menu starts at 0, so Up wraps to the last option, 8.
                P.Press("Up");
                Assert.Equal(8, P.Get("Screen_Title.Menu_Selection"));
                P.Press("Down");
                Assert.Equal(0, P.Get("Screen_Title.Menu_Selection"));
                FreesLastFrame(P, "Screen_Title");
                // Holding Down for 1.5 seconds still moves the menu only once, because the binding
                // counts only a fresh press.
                P.Press("Down", 1500);
                Assert.Equal(1, P.Get("Screen_Title.Menu_Selection"));
                P.Press("Up");
                // Two Ups from 1 reach option 8, which brings up the Quit? box.
                P.Press("Up");
                P.Press("space");
                P.Answer("Quit?", 1);
                Thread.Sleep(500);
                // Answering with button 1 leaves the program running on the title.
                Assert.False(P.Ended);
                Assert.Same(P.Get("Screen_Title"), P.Current);
            }
        }

        [Fact]
        public void ArcadeEasy_Plays()
        {
            using (Player P = new Player())
            {
                Play(P, 0, "ArcadeEasy", 5);
                Assert.Equal("Arcade", P.Get("Screen_Game.Game_Mode").ToString());
                Assert.Equal(5, P.Get("Screen_Game.Error_Death"));
                Stream Lane = ((Stream[])P.Get("Screen_Game.Streams"))[0];
                float Start = Lane.PlayerPos;
                // Holding Right for one second must carry the player more than 30 units along the
                // first stream.
                P.Press("Right", 1000);
                Assert.True(Lane.PlayerPos > Start + 30);
                FreesLastFrame(P, "Screen_Game");
            }
        }

        [Fact]
        public void ArcadeOriginal_Plays()
        {
            using (Player P = new Player())
            {
                Play(P, 1, "Arcade", 3);
                Assert.Equal(3, P.Get("Screen_Game.Error_Death"));
                // One stream up however long Up is held, with its effect. A block on the new
                // stream may send the player straight back to the bottom one.
                Player.Run("xdotool", "keydown Up");
                Player.Until(() => Cues(P).Contains("Arcade_ChangeStream"), 5);
                int Highest = 0;
                for (int Loop = 0; Loop < 20; Loop++)
                {
                    Highest = Math.Max(Highest, (int)P.Get("Screen_Game.Player_Stream"));
                    Thread.Sleep(50);
                }
                Player.Run("xdotool", "keyup Up");
                // Player_Stream never goes above 1 while Up is held, whatever the sampling
                // catches.
                Assert.True(Highest <= 1);
            }
        }

        [Fact]
        public void Corruption_Plays()
        {
            using (Player P = new Player())
            {
                Pick(P, 2);
                Player.Until(() => P.Current == P.Get("Screen_Game"));
                // Escape on How To Play returns to the title before the mode is entered again and
                // played.
                P.Press("Escape");
                Player.Until(() => P.Current == P.Get("Screen_Title"));
                Play(P, 2, "Corruption", 3);
                Assert.Equal(10, P.Get("Screen_Game.Error_Death"));
                Assert.Equal(Microsoft.Xna.Framework.Color.White, P.Get("Screen_Game.Colour_Player"));
            }
        }

        [Fact]
        public void Waypoint_Plays()
        {
            using (Player P = new Player())
            {
                Play(P, 3, "Waypoint", 5);
                Assert.Equal(1, P.Get("Screen_Game.Error_Counter"));
                // Combo falling over time is taken as this mode's clock running.
                int Time = (int)P.Get("Screen_Game.Combo");
                Player.Until(() => (int)P.Get("Screen_Game.Combo") < Time);
            }
        }

        [Fact]
        public void Glitcher_PlaysToGameOverAndAnUnrankedScoreReturnsToTheTitle()
        {
            using (Player P = new Player())
            {
                LoseGlitcher(P, 0);
                Player.Until(() => P.Current == P.Get("Screen_Title"));
                // A score of 0 does not rank, so the game returns to the title without a
                // high-score flag.
                Assert.False((bool)P.Get("Screen_Game.HighScore"));
            }
        }

        [Fact]
        public void FlowRider_Plays()
        {
            using (Player P = new Player())
            {
                Play(P, 5, "FlowRider", 6);
                Assert.Equal(3, P.Get("Screen_Game.Player_Deaths"));
                P.Press("Escape");
                // Three Downs from Resume reach the quit entry; button 1 on its box keeps the game
                // paused.
                P.Press("Down");
                P.Press("Down");
                P.Press("Down");
                P.Press("space");
                P.Answer("Really Quit?", 1);
                Assert.Equal("Paused", State(P));
                // Fifteen sectors won while the box holds the game: a stream each, up to the last slot.
                P.Press("space");
                Player.Until(() => Microsoft.Xna.Framework.GamerServices.Guide.IsVisible);
                // NewWave is a private instance method, so it is called through reflection.
                MethodInfo NewWave = typeof(GameScreen).GetMethod("NewWave", BindingFlags.Instance | BindingFlags.NonPublic);
                // The game starts with 6 streams; 15 waves would make 21, and the assertion below
                // expects 20.
                for (int Loop = 0; Loop < 15; Loop++)
                {
                    NewWave.Invoke(P.Get("Screen_Game"), null);
                }
                P.Answer("Really Quit?", 1);
                Player.Until(() => State(P) == "Playing");
                Assert.Equal(20, P.Get("Screen_Game.Current_Streams"));
            }
        }

        [Fact]
        public void Pause_ResumesShowsScoresAndHowToPlayAndQuitsToTheMenu()
        {
            using (Player P = new Player())
            {
                // Pausing and resuming goes through Waiting_To_Begin before Playing.
                Play(P, 1, "Arcade", 3);
                P.Press("Escape");
                Assert.Equal("Paused", State(P));
                P.Press("space");
                Assert.Equal("Waiting_To_Begin", State(P));
                Player.Until(() => State(P) == "Playing");
                P.Press("Escape");
                P.Press("Down");
                P.Press("space");
                Player.Until(() => P.Current == P.Get("Screen_HS"));
                // The high-score screen opens on the table of the mode being played.
                Assert.Equal("Arcade", P.Get("Screen_HS.SetMode").ToString());
                P.Press("Escape");
                // Escape from the scores returns to the paused game, not to the title.
                Player.Until(() => P.Current == P.Get("Screen_Game"));
                Assert.Equal("Paused", State(P));
                P.Press("Down");
                P.Press("space");
                Assert.Equal("HowToPlay", State(P));
                P.Press("space");
                Assert.Equal("Paused", State(P));
                P.Press("Down");
                P.Press("space");
                P.Answer("Really Quit?", 0);
                Player.Until(() => P.Current == P.Get("Screen_Title"));
            }
        }

        [Fact]
        public void GameOver_RankingScoreIsNamedSavedAndShown()
        {
            // Each keyboard prompt reads one line. The first line has 22 characters, which brings
            // up the Name too long box; the second line is then used.
            using (Player P = new Player(true, null, "A Name Of Twenty Chars\nAlice\n"))
            {
                LoseGlitcher(P, 500);
                P.Answer("Save?", 0);
                P.Answer("Name too long", 0);
                P.Answer("Saving...", 0);
                Player.Until(() => P.Current == P.Get("Screen_HS"));
                Assert.Equal("Glitcher", P.Get("Screen_HS.SetMode").ToString());
                // Glitcher's table is Names_4 and Scores_4 in the file.
                Assert.Equal("Alice", Saved(P).Names_4[0]);
                Assert.Equal(500, Saved(P).Scores_4[0]);
                P.Press("Escape");
                Player.Until(() => P.Current == P.Get("Screen_Title"));
            }
        }

        [Fact]
        public void GameOver_AFailedSaveOffersRetryAndShowsTheTable()
        {
            string Saves = Directory.CreateTempSubdirectory("saves").FullName;
            // A folder named like the score file stops the file from being created, so saving
            // fails.
            Directory.CreateDirectory(Path.Combine(Saves, "Tordatro_DataStream", "Scores.sav"));
            using (Player P = new Player(true, Saves, "Alice\n"))
            {
                LoseGlitcher(P, 500);
                P.Answer("Save?", 0);
                P.Answer("Saving...", 1);
                P.Answer("Saving Disabled", 0);
                Player.Until(() => P.Current == P.Get("Screen_HS"));
                // Even after the failed save, the table shown has the typed name at the top.
                Assert.Equal("Alice", ((string[])P.Get("Screen_HS.Name"))[0]);
            }
        }

        [Fact]
        public void GameOver_DecliningToSaveAsksAgainThenQuits()
        {
            using (Player P = new Player())
            {
                LoseGlitcher(P, 500);
                P.Answer("Save?", 1);
                // Declining twice ends at the title, and the check below shows that no score file
                // was written.
                P.Answer("Quit without saving?", 1);
                Player.Until(() => P.Current == P.Get("Screen_Title"));
                Assert.False(File.Exists(Path.Combine(P.Saves, "Tordatro_DataStream", "Scores.sav")));
            }
        }

        [Fact]
        public void Credits_ShowAndEnterLeaves()
        {
            using (Player P = new Player())
            {
                Pick(P, 7);
                Player.Until(() => P.Current == P.Get("Screen_Credits"));
                Thread.Sleep(500);
                // Return, not Space, leaves the credits.
                P.Press("Return");
                Player.Until(() => P.Current == P.Get("Screen_Title"));
            }
        }

        [Fact]
        public void Music_FollowsTheScreensAndLoops()
        {
            using (Player P = new Player())
            {
                Assert.Equal("Title", P.Get("Screen_Title.SoundEngine.CurrentTrack").ToString());
                object First = P.Get("Screen_Title.SoundEngine.BGM");
                // The music cue object is replaced when the track loops, and the new cue keeps the
                // title track's name.
                Player.Until(() => P.Get("Screen_Title.SoundEngine.BGM") != First);
                Assert.Equal("Music_Title", ((Microsoft.Xna.Framework.Audio.Cue)P.Get("Screen_Title.SoundEngine.BGM")).Name);
                Pick(P, 2);
                Player.Until(() => P.Current == P.Get("Screen_Game"));
                P.Press("space");
                // Leaving How To Play in Corruption switches the track to Dark.
                Assert.Equal("Dark", P.Get("Screen_Title.SoundEngine.CurrentTrack").ToString());
            }
        }

        [Fact]
        public void Exit_QuitOnTheTitleEndsTheProgram()
        {
            using (Player P = new Player())
            {
                P.Press("Up");
                P.Press("space");
                P.Answer("Quit?", 0);
                // Ended becomes true once Program.Main returns on the Player's game thread.
                Player.Until(() => P.Ended);
            }
        }
    }
}
