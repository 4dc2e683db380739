/*
 * Base for the game's screens, holding one sound engine, player index and save file shared by all
 * screens, plus a per-screen event callback and input reader. Update advances the shared sound
 * engine, so SoundEngine must be assigned before any screen updates, and subclasses that override
 * Update need to call the base version to keep audio advancing.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

using Crescendo;

namespace DataStream
{
    class Screen
    {
        protected static crescendo SoundEngine;
        protected static PlayerIndex PlayerOne;
        protected EventHandler ScreenEvent;
        protected GameInput Controller;
        protected static SaveFile Scores;
        protected StorageDevice SaveDevice;

        /// <summary>
        /// Stores the callback and creates this screen's own GameInput instance.
        /// </summary>
        public Screen(EventHandler theScreenEvent)
        {
            ScreenEvent = theScreenEvent;
            Controller = new GameInput();
        }

        public virtual void Update(GameTime theGameTime)
        {
            SoundEngine.Update();
        }
        public virtual void Draw(SpriteBatch SBatch)
        {
        }
    }
}
