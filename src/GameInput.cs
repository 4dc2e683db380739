/*
 * Maps named actions to keyboard keys and gamepad buttons. Each screen owns one GameInput with its
 * own bindings, but the keyboard and pad states read by BeginUpdate, and the previous states kept
 * by EndUpdate, are shared by every GameInput, so a press that leaves one screen is not a fresh
 * press on the next.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Crescendo
{
    class GameInput
    {
        #region Variables

        /// <summary>
        /// One input history for every screen: what BeginUpdate last read, and what EndUpdate
        /// last kept.
        /// </summary>
        static KeyboardState Keyboard_Current, Keyboard_Previous;
        static GamePadState[] GamePad_Current = new GamePadState[4];
        static GamePadState[] GamePad_Previous = new GamePadState[4];

        /// <summary>
        /// Several bindings may share one action name. The bool is true when only a fresh press
        /// counts, false when the binding counts for as long as it is held.
        /// </summary>
        Dictionary<string, List<KeyValuePair<Keys, bool>>> Keyboard_Inputs = new Dictionary<string, List<KeyValuePair<Keys, bool>>>();
        Dictionary<string, List<KeyValuePair<Buttons, bool>>> GamePad_Inputs = new Dictionary<string, List<KeyValuePair<Buttons, bool>>>();

        #endregion

        #region Set up

        public void AddKeyboardInput(string theAction, Keys theKey, bool theFreshPressOnly)
        {
            if (!Keyboard_Inputs.ContainsKey(theAction))
            {
                Keyboard_Inputs.Add(theAction, new List<KeyValuePair<Keys, bool>>());
            }
            Keyboard_Inputs[theAction].Add(new KeyValuePair<Keys, bool>(theKey, theFreshPressOnly));
        }

        public void AddGamePadInput(string theAction, Buttons theButton, bool theFreshPressOnly)
        {
            if (!GamePad_Inputs.ContainsKey(theAction))
            {
                GamePad_Inputs.Add(theAction, new List<KeyValuePair<Buttons, bool>>());
            }
            GamePad_Inputs[theAction].Add(new KeyValuePair<Buttons, bool>(theButton, theFreshPressOnly));
        }

        #endregion

        #region Update

        /// <summary>
        /// Reads the keyboard and the four pads. Reading twice in one frame leaves the previous
        /// state alone, so it changes no result.
        /// </summary>
        public void BeginUpdate()
        {
            Keyboard_Current = Keyboard.GetState();
            for (int Loop = 0; Loop < 4; Loop++)
            {
                GamePad_Current[Loop] = GamePad.GetState((PlayerIndex)Loop);
            }
        }

        /// <summary>
        /// Keeps what BeginUpdate read as the previous state for the next fresh-press test.
        /// </summary>
        public void EndUpdate()
        {
            Keyboard_Previous = Keyboard_Current;
            for (int Loop = 0; Loop < 4; Loop++)
            {
                GamePad_Previous[Loop] = GamePad_Current[Loop];
            }
        }

        /// <summary>
        /// True when a key bound to the action, or a button bound to it on thePlayer's pad, is
        /// down, and for a fresh-press binding was up in the previous state.
        /// </summary>
        public bool IsPressed(string theAction, PlayerIndex thePlayer)
        {
            if (Keyboard_Inputs.ContainsKey(theAction))
            {
                foreach (KeyValuePair<Keys, bool> Input in Keyboard_Inputs[theAction])
                {
                    if (Keyboard_Current.IsKeyDown(Input.Key) && (!Input.Value || Keyboard_Previous.IsKeyUp(Input.Key)))
                    {
                        return true;
                    }
                }
            }
            if (GamePad_Inputs.ContainsKey(theAction))
            {
                foreach (KeyValuePair<Buttons, bool> Input in GamePad_Inputs[theAction])
                {
                    if (GamePad_Current[(int)thePlayer].IsButtonDown(Input.Key) && (!Input.Value || GamePad_Previous[(int)thePlayer].IsButtonUp(Input.Key)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
