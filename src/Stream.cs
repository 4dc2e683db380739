/*
 * Models one horizontal lane holding obstacles that slide along it and wrap around, an optional
 * player position, and a list of error positions that can slowly kill the lane. The owner calls
 * Update every frame, then Collided to test the player, and a matched error is removed on the
 * following Update. InsertPlayer and Player_Position hand the player into and out of a lane. The
 * draw colour is never set directly; each Update steps it one unit per channel toward the colour
 * the lane's state calls for.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace DataStream
{
    class Stream
    {
        public const int ObstacleWidth = 30;
        private const int PlayerSpeed = 5;
        /// <summary>
        /// Rightmost player or obstacle start so a full obstacle width still fits inside the lane.
        /// </summary>
        public const int MaxPosition = TitleScreen.Stream_Width - ObstacleWidth;
        private const int Stream_Height = 15;
        private const int Kill_Timing = 200;

        public enum StreamType
        {
            Safe, // Safe Stream
            Even2, // 2 Evenly Spaced Obstacles
            Even3, // 3
            Even4, // 4
            Clusters,
            HalfFull,
            HalfClusters
        }

        public bool AutoMove = true;

        /// <summary>
        /// Error count that starts the kill countdown; zero disables error kills.
        /// </summary>
        private int Kill_Amount;
        /// <summary>
        /// -999 means no error is waiting to be removed.
        /// </summary>
        private int ToKill = -999;
        private int Kill_Counter = 0;

        public Color Colour_Blank = Color.Black;
        public Color Colour_Block = new Color(0, 0, 200);
        public Color Colour_Error = new Color(200, 200, 0);
        public Color Colour_Special = new Color(200, 200, 200);
        public Color Colour_Danger = new Color(200, 0, 0);

        public List<float> Obstacles;
        public List<int> Errors;

        public Color Colour_DrawColor;

        public float Flow = 0;

        private bool Colour_ToBlank = true;

        public bool PlayerHere = false;
        public float PlayerPos = 0;

        public float StreamHeight = 0;

        public bool Stream_Alive = true;

        public bool Is_Special;

        public Stream(float Flow_Speed, int FlowType, int Error_Death)
        {
            Kill_Amount = Error_Death;

            Flow = Flow_Speed;
            // A zero flow is replaced with 1 so obstacles and an auto-moving player keep moving.
            if (Flow == 0) // Dead stop fix
            {
                Flow = 1;
            }

            Obstacles = new List<float>();
            Errors = new List<int>();

            StreamHeight = 1;

            if (FlowType == (int)StreamType.Safe)
            {
                Obstacles.Clear();
            }
            // Each layout places obstacle left edges, starting off-screen at -ObstacleWidth; for
            // Even3 the positions are -30, MaxPosition/3 - 30 and 2*MaxPosition/3 - 30.
            if (FlowType == (int)StreamType.Even2)
            {
                Obstacles.Add(-ObstacleWidth);
                Obstacles.Add(ObstacleWidth + MaxPosition / 2);
            }
            if (FlowType == (int)StreamType.Even3)
            {
                for (int I = 0; I < 3; I++)
                {
                    Obstacles.Add(-ObstacleWidth + (MaxPosition / 3) * I);
                }
            }
            if (FlowType == (int)StreamType.Even4)
            {
                for (int I = 0; I < 4; I++)
                {
                    Obstacles.Add(-ObstacleWidth + (MaxPosition / 4) * I);
                }
            }
            if (FlowType == (int)StreamType.Clusters)
            {
                Obstacles.Add(-ObstacleWidth);
                Obstacles.Add(0 * ObstacleWidth);
                Obstacles.Add(1 * ObstacleWidth);
                Obstacles.Add(MaxPosition / 2 - ObstacleWidth);
                Obstacles.Add(MaxPosition / 2);
                Obstacles.Add(MaxPosition / 2 + ObstacleWidth);
            }
            if (FlowType == (int)StreamType.HalfFull)
            {
                // Places obstacles every 126 units from -30 to the lane's right edge.
                for (int I = -ObstacleWidth; I < TitleScreen.Stream_Width; I += 126)
                {
                    Obstacles.Add(I);
                }
            }
            if (FlowType == (int)StreamType.HalfClusters)
            {
                for (int I = ObstacleWidth * 2; I < MaxPosition / 2; I += ObstacleWidth)
                {
                    Obstacles.Add(I);
                }
            }
        }

        public void Update(GameTime Time)
        {
            // Removes the error matched by the last Collided call here, because Collided finds it
            // while enumerating Errors and removing it there would throw.
            if (ToKill != -999)
            {
                Errors.Remove(ToKill);
                ToKill = -999;
            }

            Color NeededColor = Colour_Blank;
            if (Stream_Alive)
            {
                // While the lane holds at least Kill_Amount errors, the colour turns to danger and
                // Kill_Counter grows by one per Update; after more than 200 such updates in a row
                // the lane dies, and dropping below the threshold resets the count.
                if ((Errors.Count >= Kill_Amount && Kill_Amount != 0)) // Error Kill
                {
                    NeededColor = Colour_Danger;
                    Kill_Counter += 1;
                    if (Kill_Counter > Kill_Timing)
                    {
                        Stream_Alive = false;
                    }
                }
                else if (Kill_Counter > 0)
                {
                    Kill_Counter = 0;
                }

                if (Is_Special)
                {
                    NeededColor = Colour_Special;
                }

                // The height grows by one per Update up to 15, so a new lane grows in over 14
                // updates.
                if (StreamHeight < Stream_Height)
                {
                    StreamHeight += 1;
                }
                else if (StreamHeight > Stream_Height)
                {
                    StreamHeight = Stream_Height;
                }

                if (Obstacles.Count > 0)
                {
                    for (int I = 0; I < Obstacles.Count; I++)
                    {
                        // Elapsed milliseconds are divided as integers first, so a 16 ms frame
                        // moves by Flow * 1 and a frame under 10 ms moves nothing.
                        Obstacles[I] += Flow * (Time.ElapsedGameTime.Milliseconds / 10);

                        // Wrapping lets a negative Flow move obstacles left and a positive one
                        // move them right, each reappearing at the opposite edge.
                        if (Obstacles[I] < -ObstacleWidth)
                        {
                            Obstacles[I] = TitleScreen.Stream_Width;
                        }
                        else if (Obstacles[I] > TitleScreen.Stream_Width)
                        {
                            Obstacles[I] = -ObstacleWidth;
                        }
                    }
                }

                if (PlayerHere)
                {
                    if (AutoMove)
                    { 
                        PlayerPos += Flow * (Time.ElapsedGameTime.Milliseconds / 10); 
                    }

                    // Clamps the player to the lane, including moves made by MovePlayer since the
                    // last Update.
                    if (PlayerPos < 0)
                    {
                        PlayerPos = 0;
                    }
                    else if (PlayerPos > MaxPosition)
                    {
                        PlayerPos = MaxPosition;
                    }
                }
            }
            else
            {
                // A dead lane shrinks by the elapsed milliseconds each Update, so its height can
                // go below zero.
                StreamHeight -= Time.ElapsedGameTime.Milliseconds;

                NeededColor = Color.Black;
            }

            if (Colour_DrawColor != NeededColor)
            {
                // Holds the current channels first and the target channels after them, so RGB[I +
                // 3] is the target for RGB[I].
                int[] RGB = {
                Colour_DrawColor.R, Colour_DrawColor.G, Colour_DrawColor.B,
                NeededColor.R,NeededColor.G,NeededColor.B
            };

                if (Colour_ToBlank)
                {
                    if (Colour_DrawColor == Colour_Blank)
                    {
                        Colour_ToBlank = false;
                    }

                    // Each channel steps one unit toward the target, so fading from black to
                    // Colour_Danger (200, 0, 0) takes 200 updates.
                    for (int I = 0; I < 3; I++)
                    {
                        if (RGB[I] < RGB[I + 3])
                        {
                            RGB[I] += 1;
                        }
                        else if (RGB[I] > RGB[I + 3])
                        {
                            RGB[I] -= 1;
                        }
                    }
                }
                else
                {
                    if (Colour_DrawColor == NeededColor)
                    {
                        if (Errors.Count > Kill_Amount && !Is_Special) // Brutal Death
                        {
                            Kill_Counter += 1;
                        }

                        Colour_ToBlank = true;
                    }

                    for (int I = 0; I < 3; I++)
                    {
                        if (RGB[I] < RGB[I + 3])
                        {
                            RGB[I] += 1;
                        }
                        else if (RGB[I] > RGB[I + 3])
                        {
                            RGB[I] -= 1;
                        }
                    }
                }

                // Fading ends once all three channels match the target, because the outer test
                // then fails.
                Colour_DrawColor = new Color(RGB[0], RGB[1], RGB[2]);
            }
        }
        /// <summary>
        /// Returns "No", "Error" or "Death"; "Death" also kills the lane and cancels any pending
        /// error removal, so an obstacle hit overrides an error hit.
        /// </summary>
        public string Collided()
        {
            string Outcome = "No";

            foreach (int x in Errors)
            {
                // The overlap test is strict: for an error at 100, a player at 75 matches (70 < 75
                // < 130) but one at 70 does not; if several errors match, only the last is queued
                // for removal.
                if (PlayerPos > x - ObstacleWidth && PlayerPos < x + ObstacleWidth)
                {
                    Outcome = "Error";
                    ToKill = x;
                }
            }

            foreach (float x in Obstacles)
            {
                if (PlayerPos > x - ObstacleWidth && PlayerPos < x + ObstacleWidth)
                {
                    Outcome = "Death";
                    Stream_Alive = false;
                    ToKill = -999;
                }
            }

            return Outcome;
        }

        /// <summary>
        /// Moves by elapsed milliseconds divided as integers by 3, so a 16 ms frame moves 5 units,
        /// with no clamping until the next Update.
        /// </summary>
        public void MovePlayer(bool Left, GameTime Time)
        {
            if (Left)
            {
                PlayerPos -= Time.ElapsedGameTime.Milliseconds / 3;
            }
            else
            {
                PlayerPos += Time.ElapsedGameTime.Milliseconds / 3;
            }
        }

        /// <summary>
        /// Marks the player as present in this lane so Update moves and clamps them here.
        /// </summary>
        public void InsertPlayer(float Player_Position)
        {
            PlayerHere = true;
            PlayerPos = Player_Position;
        }

        /// <summary>
        /// Removes the player from this lane and returns their last position so it can be passed to
        /// another lane's InsertPlayer.
        /// </summary>
        public float Player_Position()
        {
            PlayerHere = false;
            return PlayerPos;
        }
    }
}
