/*
 * Plays a timed intro: a full-screen splash image fades in, holds and fades out while a PRESENTS
 * caption fades in, then the logo and title fade in and hold before ScreenEvent is raised. The
 * constructor starts the title music; each Update steps the Epoch state machine, moving Alpha by
 * one or counting Timer down, then calls PreDraw. PreDraw renders the current frame into a fresh
 * off-screen texture kept in DrawPic, and Draw only copies that texture to the screen. An A or
 * Start press on any of four pads, or Space, jumps to the final hold.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace DataStream
{
    class Splash:Screen
    {
        Texture2D DRANORIXSplash;
        Texture2D Tordatro_Logo, DrawPic;
        SpriteFont Text, Text2;
        /// <summary>
        /// Alpha is the 0 to 255 opacity used by PreDraw; Timer counts the Updates left in a wait
        /// or hold.
        /// </summary>
        int Timer,Alpha;
        State Epoch;
        GraphicsDevice Graphics_Device;

        private enum State
        {
            Start_Wait,
            FadeIn_DRANORIX,
            Hold_DRANORIX,
            FadeOut_DRANORIX,
            FadeIn_Retro,
            Hold_Retro
        }
        public Splash(GraphicsDevice Grafx, ContentManager Content_Manager, EventHandler ScreenEvent)
            : base(ScreenEvent)
        {
            SoundEngine = new crescendo();
            SoundEngine.Play(crescendo.Music.Title,false);
            Graphics_Device = Grafx;
            DRANORIXSplash = Content_Manager.Load<Texture2D>("Graphics//RBGlogo");
            Tordatro_Logo = Content_Manager.Load<Texture2D>("Graphics//Tordatro logo");
            Text = Content_Manager.Load<SpriteFont>("Fonts//MainMenuLarge");
            Text2 = Content_Manager.Load<SpriteFont>("Fonts//GremlinsHuge");
            Alpha = 0;
            Timer = 100;
            Epoch = State.Start_Wait;
        }
        public override void Update(GameTime theGameTime)
        {
            base.Update(theGameTime);
            //Check for player input
            for (int i = 0; i < 4; i++)
            {
                // Pressing resets Timer to 10 on every Update it is held, so the screen ends 10
                // Updates after release; Alpha is left as it was, so skipping from Start_Wait
                // shows the logo at opacity 0.
                if (GamePad.GetState((PlayerIndex)i).Buttons.A == ButtonState.Pressed ||
                    GamePad.GetState((PlayerIndex)i).Buttons.Start == ButtonState.Pressed ||
                    Keyboard.GetState().IsKeyDown(Keys.Space))
                {
                    Epoch = State.Hold_Retro;
                    Timer = 10;
                }
            }
            switch (Epoch)
            {
                case State.Start_Wait:
                    Timer--;
                    if (Timer <= 0)
                    {
                        Epoch = State.FadeIn_DRANORIX;
                    }
                    break;
                case State.FadeIn_DRANORIX:
                    // One step per Update, so each fade lasts 255 Updates.
                    Alpha++;
                    if (Alpha >= 255)
                    {
                        Epoch = State.Hold_DRANORIX;
                        Timer = 100;
                    }
                    break;
                case State.Hold_DRANORIX:
                    Timer--;
                    if (Timer <= 0)
                    {
                        Epoch = State.FadeOut_DRANORIX;
                    }
                    break;
                case State.FadeOut_DRANORIX:
                    // Counts 255 back to 0; PRESENTS is drawn at 255 - Alpha, so it fades in over
                    // these same Updates.
                    Alpha--;
                    if (Alpha <= 0)
                    {
                        Epoch = State.FadeIn_Retro;
                    }
                    break;
                case State.FadeIn_Retro:
                    Alpha++;
                    if (Alpha >= 255)
                    {
                        Epoch = State.Hold_Retro;
                        Timer = 100;
                    }
                    break;
                case State.Hold_Retro:
                    Timer--;
                    if (Timer <= 0)
                    {
                        // Raised on every Update from here on while Timer stays at or below zero.
                        ScreenEvent(this, new EventArgs());
                    }
                    break;
            }
            PreDraw();
        }
        public override void Draw(SpriteBatch SBatch)
        {
            // Places the 1024x576 frame at 128,72, which centres it in a 1280x720 area; DrawPic is
            // set only by PreDraw, so at least one Update must run first.
            SBatch.Draw(DrawPic, new Rectangle(128, 72, 1024, 576), Color.White);
        }
        private void PreDraw()
        {
            RenderTarget2D r = new RenderTarget2D(Graphics_Device, 1024, 576, true, SurfaceFormat.Color, DepthFormat.Depth24); 
            Graphics_Device.SetRenderTarget(r);
            SpriteBatch SBatch = new SpriteBatch(Graphics_Device);
            Graphics_Device.Clear(Color.Transparent);
            // NonPremultiplied blending treats the Alpha in each Color as straight opacity, so the
            // colour channels need no scaling.
            SBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
            if (Epoch == State.Start_Wait || Epoch == State.FadeIn_DRANORIX || Epoch == State.Hold_DRANORIX || Epoch == State.FadeOut_DRANORIX)
            {
                SBatch.Draw(DRANORIXSplash, new Rectangle(0, 0, 1024, 576), new Color(255, 255, 255, Alpha));
            }
            else
            {
                SBatch.Draw(Tordatro_Logo, new Rectangle(512 - Tordatro_Logo.Width / 2, 180 - Tordatro_Logo.Height / 2, Tordatro_Logo.Width, Tordatro_Logo.Height), new Color(255, 255, 255, Alpha));
                // These RGB values match ForestGreen, DarkRed and Red, the same layered title
                // SaveLoad draws, with Alpha added for the fade.
                SBatch.DrawString(Text, "DATA STREAM Y2K600", new Vector2(430, 190), new Color(34,139,34, Alpha));
                SBatch.DrawString(Text, "DATA STREAM Y2K600", new Vector2(432, 188), new Color(139, 0, 0, Alpha));
                SBatch.DrawString(Text, "DATA STREAM Y2K600", new Vector2(434, 186), new Color(255, 0, 0, Alpha));
            }
            if (Epoch == State.FadeOut_DRANORIX || Epoch == State.FadeIn_Retro)
            {
                // At Alpha 100 the caption is drawn at 155, so it brightens as the splash fades
                // out and fades away as the logo comes in.
                SBatch.DrawString(Text2, "PRESENTS", new Vector2(500, 360), new Color(255, 255, 100, 255 - Alpha));
            }
            SBatch.End();
            Graphics_Device.SetRenderTarget(null);
            // Frees the previous frame so that only one render target is held between Updates.
            if (DrawPic != null) DrawPic.Dispose();
            DrawPic = r;
            SBatch.Dispose();
        }
    }

}
