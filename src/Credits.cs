/*
 * Shows a static credits page. The constructor loads a logo and two fonts and binds six buttons
 * and keys to one "Quit" action. Update raises the screen event as soon as any of them is pressed.
 * Draw places the logo, a layered title and sixteen centred text rows, each drawn with an
 * eight-step drop shadow.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace DataStream
{
    /// <summary>
    /// Has no state besides loaded content, so every Draw produces the same picture.
    /// </summary>
    class Credits : Screen
    {
        Texture2D Logo, Blank;
        SpriteFont Font, CreditFont;
        

        public Credits(ContentManager Content_Manager, EventHandler ScreenEvent) : base(ScreenEvent)
        {
            Logo = Content_Manager.Load<Texture2D>("Graphics//RetroCade logo");
            Blank = Content_Manager.Load<Texture2D>("Graphics//Blank");
            Font = Content_Manager.Load<SpriteFont>("Fonts//MainMenuLarge");
            CreditFont = Content_Manager.Load<SpriteFont>("Fonts//Instructions");

            // All six bindings share the action name "Quit", so A, B, Start, Enter, Space or
            // Escape each leaves the screen.
            Controller.AddGamePadInput("Quit", Buttons.A, true);
            Controller.AddGamePadInput("Quit", Buttons.Start, true);
            Controller.AddKeyboardInput("Quit", Keys.Enter, true);
            Controller.AddKeyboardInput("Quit", Keys.Space, true);
            Controller.AddGamePadInput("Quit", Buttons.B, true);
            Controller.AddKeyboardInput("Quit", Keys.Escape, true);
        }

        public override void Update(GameTime theGameTime)
        {
            base.Update(theGameTime);

            //Update the Controller
            Controller.BeginUpdate();


            // Leaving is the only action, and the event carries only this screen and empty
            // EventArgs.
            if (Controller.IsPressed("Quit", PlayerOne) == true)
            {
                ScreenEvent.Invoke(this, new EventArgs());
            }

            //End Update
            Controller.EndUpdate();
        }



        public override void Draw(SpriteBatch SBatch)
        {
                // Centres the logo on (644, 120).
                SBatch.Draw(Logo
                    , new Rectangle(644 - Logo.Width/2
                        , 120 -Logo.Height/2
                        , Logo.Width
                        , Logo.Height)
                    , Color.White);

                // Three copies of the title, each 2 px further up and to the right, are layered
                // green, dark red, then red on top.
                SBatch.DrawString(Font
                    , "DATA STREAM Y2K600"
                    , new Vector2(560, 130)
                    , Color.ForestGreen);
                SBatch.DrawString(Font
                    , "DATA STREAM Y2K600"
                    , new Vector2(562, 128)
                    , Color.DarkRed);
                SBatch.DrawString(Font
                    , "DATA STREAM Y2K600"
                    , new Vector2(564, 126)
                    , Color.Red);

                // The colour is not reset inside the loop, but rows left as a space draw nothing
                // visible, so the carried-over colour does not show.
                String CreditString = " ";
                Color CreditColor = Color.White;

                //Loop once for each of the 16 lines
                for (int i = 0; i <= 15; i++)
                {
                    // The text is reset to a single space on every row, so rows 1, 4, 7 and 13,
                    // which match no branch, become blank spacer lines.
                    CreditString = " ";
                    // This chain maps a row index to text and colour: row 0 is the translucent
                    // green header, section headings are white, and the entries under them are
                    // red.
                    if (i == 0)
                    {
                        CreditString = "Credits";
                        CreditColor = new Color(34,139,34, 200);
                    }
                    else if (i == 2)
                    {
                        CreditString = "Game Design";
                        CreditColor = Color.White;
                    }
                    else if (i == 3)
                    {
                        CreditString = "Sam Carter - DRANORIX Entertainment";
                        CreditColor = Color.Red;
                    }
                    else if (i == 5)
                    {
                        CreditString = "Music";
                        CreditColor = Color.White;
                    }
                    else if (i == 6)
                    {
                        CreditString = "DJ Sample (Pat Morgan) - WWW.TUNES.EXAMPLE";
                        CreditColor = Color.Red;
                    }
                    else if (i == 8)
                    {
                        CreditString = "Special Thanks";
                        CreditColor = Color.White;
                    }
                    else if (i == 9)
                    {
                        CreditString = "Jordan Lee - devsite.example";
                        CreditColor = Color.Red;
                    }
                    else if (i == 10)
                    {
                        CreditString = "Casey Brooks";
                        CreditColor = Color.Red;
                    }
                    else if (i == 11)
                    {
                        CreditString = "Taylor Reed";
                        CreditColor = Color.Red;
                    }
                    else if (i == 12)
                    {
                        CreditString = "Riley Carter";
                        CreditColor = Color.Red;
                    }
                    else if (i == 14)
                    {
                        CreditString = "Play Testing";
                        CreditColor = Color.White;
                    }
                    else if(i == 15)
                    {
                        CreditString = "Morgan Hale * TSTRX * Chris Young";
                        CreditColor = Color.Red;
                    }

                    // Each row is drawn nine times. Eight shadow copies step from offset (+8, +8)
                    // down to (+1, +1), lightening in pairs from Black to LightGray as they
                    // approach the text, and the final copy at offset 0 uses CreditColor. Each
                    // copy is centred on 640 plus its offset by subtracting half the measured
                    // width.
                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(648 - CreditFont.MeasureString(CreditString).X / 2, 208 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , Color.Black);

                    // Rows are spaced by half the height of "|", so row i sits at 200 + i·h/2. If
                    // "|" measures 40 px, row 3 lands at y 260.
                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(647 - CreditFont.MeasureString(CreditString).X / 2, 207 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , Color.Black);

                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(646 - CreditFont.MeasureString(CreditString).X / 2, 206 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , Color.DarkSlateGray);

                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(645 - CreditFont.MeasureString(CreditString).X / 2, 205 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , Color.DarkSlateGray);

                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(644 - CreditFont.MeasureString(CreditString).X / 2, 204 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , Color.Gray);

                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(643 - CreditFont.MeasureString(CreditString).X / 2, 203 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , Color.Gray);

                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(642 - CreditFont.MeasureString(CreditString).X / 2, 202 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , Color.LightGray);

                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(641 - CreditFont.MeasureString(CreditString).X / 2, 201 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , Color.LightGray);

                    // This is the visible text, drawn last so it covers all eight shadow copies.
                    SBatch.DrawString(CreditFont
                        , CreditString
                        , new Vector2(640 - CreditFont.MeasureString(CreditString).X / 2, 200 + (CreditFont.MeasureString("|").Y / 2) * i)
                        , CreditColor);
                }
        }
    }
}
