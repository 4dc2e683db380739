/*
 * Waits on a start screen for a press from any of four gamepads or the keyboard. It records the
 * pad that pressed as PlayerOne, puts a fresh SaveFile in the shared Scores and raises ScreenEvent
 * so the game moves on. Draw centres a logo, a layered title and two prompt lines on the 1280-wide
 * screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace DataStream
{
    class ControllerDetectScreen : Screen
    {
        #region Variables

        SpriteFont MenuFont;
        Texture2D Logo;
        SpriteFont Text;

        /// <summary>
        /// Index 0 is drawn at y 350 and index 1 at y 400, each centred by its measured width.
        /// </summary>
        string[] Message = new string[] {"Stream Intercepted", "Press A To Run DS2K600"};

        #endregion

        #region Set up

        public ControllerDetectScreen(ContentManager Content_Manager, EventHandler ScreenEvent) : base(ScreenEvent)
        {
            MenuFont = Content_Manager.Load<SpriteFont>("Fonts//Instructions");
            Logo = Content_Manager.Load<Texture2D>("Graphics//Tordatro logo");
            Text = Content_Manager.Load<SpriteFont>("Fonts//MainMenuLarge");
        }

        #endregion

        #region Update

        public override void Update(GameTime theGameTime)
        {
            base.Update(theGameTime);

            // Pads are checked from index 0 upward and the first match wins. Space is tested on
            // every pass, so a keyboard press always selects pad index 0.
            for (int Loop = 0; Loop < 4; Loop++)
            {
                if (GamePad.GetState((PlayerIndex)Loop).Buttons.A == ButtonState.Pressed || GamePad.GetState((PlayerIndex)Loop).Buttons.Start == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Space))
                {
                    PlayerOne = (PlayerIndex)Loop;
                    // Runs one Controller begin/end cycle before this screen hands over.
                    Controller.BeginUpdate();
                    Controller.EndUpdate();

                    // Scores is replaced before the event fires, so whichever screen runs next
                    // already sees the new SaveFile.
                    Scores = new SaveFile();
                    
                    ScreenEvent.Invoke(this, new EventArgs());
                    // Returning stops the scan, so a later pad can't overwrite PlayerOne, and
                    // skips the rest of Update.
                    return;
                }
            }

            base.Update(theGameTime);
        }

        #endregion
            
        #region Draw

        public override void Draw(SpriteBatch SBatch)
        {
            // 640 is half the 1280 back buffer width, so subtracting half the logo width centres
            // it.
            SBatch.Draw(Logo, new Rectangle(640 - Logo.Width / 2, (256 - Logo.Height / 2) - 4, Logo.Width, Logo.Height), Color.White);
            // The title is drawn three times, each copy 2 pixels right of and 2 pixels above the
            // last, which gives a layered shadow.
            SBatch.DrawString(Text, "DATA STREAM Y2K600", new Vector2(558, 262), Color.ForestGreen);
            SBatch.DrawString(Text, "DATA STREAM Y2K600", new Vector2(560, 260), Color.DarkRed);
            SBatch.DrawString(Text, "DATA STREAM Y2K600", new Vector2(562, 258), Color.Red);
            
            SBatch.DrawString(MenuFont, Message[0], new Vector2(640 - MenuFont.MeasureString(Message[0]).X / 2, 350), Color.White);
            SBatch.DrawString(MenuFont, Message[1], new Vector2(640 - MenuFont.MeasureString(Message[1]).X / 2, 400), Color.White);

            base.Draw(SBatch);
        }

        #endregion
    }
}
