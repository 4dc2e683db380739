/*
 * These xUnit tests pin down the game's rules. Stream tests build lanes directly and step them
 * with hand-made frames to check obstacle layouts, edge wrapping, collision results and death
 * timing. The other tests go through the Player helper to reach game objects and their private
 * fields by name. The input test drives a running game with xdotool key events, the high-score
 * test calls a private method by reflection, and the sound test reads the current music cue.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Xunit;

namespace DataStream.Tests
{
    /// <summary>
    /// The rules that the player's actions rest on.
    /// </summary>
    public class Rules
    {
        static GameTime Frame(int milliseconds)
        {
            // Total time stays zero and elapsed time is the given milliseconds, so each Update
            // call advances the lane by exactly that step.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        [Fact]
        public void Stream_PlacesObstaclesForEachType()
        {
            Assert.Empty(new Stream(1, (int)Stream.StreamType.Safe, 3).Obstacles);
            Assert.Equal(new float[] { -30, 527 }, new Stream(1, (int)Stream.StreamType.Even2, 3).Obstacles);
            Assert.Equal(new float[] { -30, 301, 632 }, new Stream(1, (int)Stream.StreamType.Even3, 3).Obstacles);
            Assert.Equal(new float[] { -30, 218, 466, 714 }, new Stream(1, (int)Stream.StreamType.Even4, 3).Obstacles);
            Assert.Equal(new float[] { -30, 0, 30, 467, 497, 527 }, new Stream(1, (int)Stream.StreamType.Clusters, 3).Obstacles);
            Assert.Equal(9, new Stream(1, (int)Stream.StreamType.HalfFull, 3).Obstacles.Count);
            // HalfClusters expects fifteen obstacles spaced 30 apart, from 60 up to 480 (60 + 30 ×
            // 14).
            Assert.Equal(Enumerable.Range(0, 15).Select(I => 60f + 30 * I), new Stream(1, (int)Stream.StreamType.HalfClusters, 3).Obstacles);
            // A flow of 0 would never move: it becomes 1.
            Assert.Equal(1, new Stream(0, 0, 3).Flow);
        }

        [Fact]
        public void Stream_WrapsObstaclesAtTheFieldsEdgesAndClampsThePlayer()
        {
            // A flow of 4 moving right for 100 ms carries both the obstacle and the player past
            // the right edge. The obstacle wraps to -30, and the player stops where an obstacle's
            // width still fits.
            Stream Right = new Stream(4, (int)Stream.StreamType.Safe, 3);
            Right.Obstacles.Add(1000);
            Right.InsertPlayer(1000);
            Right.Update(Frame(100));
            Assert.Equal(-30, Right.Obstacles[0]);
            Assert.Equal(TitleScreen.Stream_Width - Stream.ObstacleWidth, Right.PlayerPos);

            // With a flow of -4, the obstacle at -20 wraps to 1024 on the right, and the player at
            // 10 is held at 0.
            Stream Left = new Stream(-4, (int)Stream.StreamType.Safe, 3);
            Left.Obstacles.Add(-20);
            Left.InsertPlayer(10);
            Left.Update(Frame(100));
            Assert.Equal(1024, Left.Obstacles[0]);
            Assert.Equal(0, Left.PlayerPos);

            Assert.Equal(0, Left.Player_Position());
            Assert.False(Left.PlayerHere);
        }

        [Fact]
        public void Stream_CollidedGivesErrorDeathOrNo()
        {
            Stream Lane = new Stream(1, (int)Stream.StreamType.Safe, 3);
            Lane.InsertPlayer(500);
            // A player at 500 with no errors or obstacles in the lane gives "No".
            Assert.Equal("No", Lane.Collided());

            // The error at 510 is close enough to the player at 500 to count, but 700 is not.
            // Update then removes only the error that was touched.
            Lane.Errors.Add(510);
            Lane.Errors.Add(700);
            Assert.Equal("Error", Lane.Collided());
            Lane.Update(Frame(0));
            Assert.Equal(new[] { 700 }, Lane.Errors);

            // Once an obstacle at 480 overlaps the player, the result is "Death" and the lane is
            // no longer alive.
            Lane.Obstacles.Add(480);
            Assert.Equal("Death", Lane.Collided());
            Assert.False(Lane.Stream_Alive);
        }

        [Fact]
        public void Stream_DiesOnlyAfterItsErrorCountHasHeldForItsTiming()
        {
            Stream Lane = new Stream(1, (int)Stream.StreamType.Safe, 3);
            // The limit is 3, so two errors held for 300 updates leave the lane alive.
            Lane.Errors.AddRange(new[] { 100, 300 });
            for (int Loop = 0; Loop < 300; Loop++)
            {
                Lane.Update(Frame(0));
            }
            Assert.True(Lane.Stream_Alive);

            Lane.Errors.Add(500);
            // The third error reaches the limit. The lane survives 150 updates but is dead within
            // 250, so the timing falls between those counts. Frame(0) means it is counted in
            // updates, not elapsed time.
            for (int Loop = 0; Loop < 150; Loop++)
            {
                Lane.Update(Frame(0));
            }
            Assert.True(Lane.Stream_Alive);
            for (int Loop = 0; Loop < 100; Loop++)
            {
                Lane.Update(Frame(0));
            }
            Assert.False(Lane.Stream_Alive);

            // With no error limit a stream never dies of errors.
            Stream Unlimited = new Stream(1, (int)Stream.StreamType.Safe, 0);
            Unlimited.Errors.AddRange(new[] { 100, 300, 500 });
            for (int Loop = 0; Loop < 300; Loop++)
            {
                Unlimited.Update(Frame(0));
            }
            Assert.True(Unlimited.Stream_Alive);
        }

        [Fact]
        public void GameInput_ThePressThatLeftOneScreenIsNotFreshOnTheNext()
        {
            using (Player P = new Player(false))
            {
                // Space moves the game on to the controller screen. Space is then held down across
                // the switch to the title screen and released there. The menu selection must stay
                // 0, so the held key did not count as a fresh press.
                P.Press("space", 100);
                Player.Until(() => P.Current == P.Get("Screen_Controller"));
                Player.Run("xdotool", "keydown space");
                Player.Until(() => P.Current == P.Get("Screen_Title"));
                Thread.Sleep(1000);
                Player.Run("xdotool", "keyup space");
                Thread.Sleep(500);
                Assert.Same(P.Get("Screen_Title"), P.Current);
                Assert.Equal(0, P.Get("Screen_Title.Menu_Selection"));
            }
        }

        [Fact]
        public void CheckHighScores_PlacesAScoreAndPushesTheRestDown()
        {
            using (Player P = new Player())
            {
                object Game = P.Get("Screen_Game");
                // CheckHighScores is private. The arrays read here are the game's own, so the
                // changes it makes show up in Scores and Names.
                MethodInfo Check = typeof(GameScreen).GetMethod("CheckHighScores", BindingFlags.Instance | BindingFlags.NonPublic);
                int[] Scores = (int[])Player.Field(Game, "HScores");
                string[] Names = (string[])Player.Field(Game, "HNames");
                for (int Loop = 0; Loop < 10; Loop++)
                {
                    // This seeds the table as 100, 90, …, 10 with names N0 to N9.
                    Scores[Loop] = 100 - 10 * Loop;
                    Names[Loop] = "N" + Loop;
                }

                ((GameScreen)Game).score = 75;
                // 75 goes in at index 3, the rest shift down, 10 falls off the end, and the name
                // slot reads "<New Entry>".
                Check.Invoke(Game, null);
                Assert.Equal(new[] { 100, 90, 80, 75, 70, 60, 50, 40, 30, 20 }, Scores.Take(10));
                Assert.Equal(new[] { "N0", "N1", "N2", "<New Entry>", "N3" }, Names.Take(5));
                Assert.Equal(3, Player.Field(Game, "FinalPlace"));
                Assert.True((bool)Player.Field(Game, "HighScore"));

                ((GameScreen)Game).score = 500;
                Check.Invoke(Game, null);
                Assert.Equal(0, Player.Field(Game, "FinalPlace"));
                Assert.Equal(500, Scores[0]);

                ((GameScreen)Game).score = 1;
                // After 500 was placed, the lowest score is 30, so 1 does not place.
                Check.Invoke(Game, null);
                Assert.False((bool)Player.Field(Game, "HighScore"));
            }
        }

        [Fact]
        public void Crescendo_DoesNotRestartTheCurrentTrack()
        {
            crescendo Sound = new crescendo();
            // An immediate first track has no track before it to stop; blank starts no cue.
            Sound.Play(crescendo.Music.GameOver, true);
            // Blank starts no cue, so the cue held after it is stopped.
            Sound.Play(crescendo.Music.blank, true);
            Assert.True(((Microsoft.Xna.Framework.Audio.Cue)Player.Field(Sound, "BGM")).IsStopped);
            Sound.Play(crescendo.Music.Title, false);
            object First = Player.Field(Sound, "BGM");
            // Asking for the track that is already playing keeps the same cue object.
            Sound.Play(crescendo.Music.Title, true);
            Assert.Same(First, Player.Field(Sound, "BGM"));

            Sound.Play(crescendo.Music.GameOver, true);
            Assert.Equal("Game Over", ((Microsoft.Xna.Framework.Audio.Cue)Player.Field(Sound, "BGM")).Name);
            // Switching tracks stops the earlier Title cue.
            Assert.True(((Microsoft.Xna.Framework.Audio.Cue)First).IsStopped);
            // This only checks that playing a sound effect does not throw.
            Sound.Play(crescendo.SFX.Arcade_AddLine);
        }
    }
}
