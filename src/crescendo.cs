/*
 * Wraps an XACT audio engine, wave bank and sound bank loaded from fixed content paths. It keeps
 * one background music cue and fires one-shot sound effects chosen by enum. Play(Music, bool)
 * starts a track only when it differs from the current one. Update, which must be called
 * regularly, pumps the engine and replaces a stopped background cue with a fresh one of the same
 * name, which is how music loops. Two lookup methods translate enum values into sound-bank cue
 * names.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;


namespace DataStream
{
    class crescendo
    {
        /// <summary>
        /// blank is value 0, so it is also CurrentTrack's starting value and means no track has
        /// been chosen.
        /// </summary>
        public enum Music
        {
            blank,
            Title,
            Dark,
            GameOver,
            l202_120,
            l202_150
        }

        public enum SFX
        {
            Arcade_AddLine,
            Arcade_ChangeStream,
            Arcade_ComboDown,
            Arcade_ComboUp,
            Arcade_Death,
            Arcade_Error,
            Arcade_KillLine,
            Frogger_Error,
            Frogger_Death,
            Frogger_TimeDown,
            Frogger_TimeZero,
            Frogger_WinRound,
            Frogger_ChangeStream,
            Frogger_Flash,
            FlowRider_Nether,
            FlowRider_Return,
            FlowRider_Flash,
            Corruption_Close
        }

        AudioEngine Audio_Engine;
        WaveBank Wave_Bank;
        SoundBank Sound_Bank;
        Music CurrentTrack;
        /// <summary>
        /// Assigned only by Play(Music, bool) and by the restart in Update.
        /// </summary>
        Cue BGM;

        public crescendo()
        {
            //Initialize things
            Audio_Engine = new AudioEngine("Content/DataStream.xgs");
            // The wave and sound banks attach to Audio_Engine, so the engine must be created
            // first.
            Wave_Bank = new WaveBank(Audio_Engine, "Content/WaveBank.xwb");
            Sound_Bank = new SoundBank(Audio_Engine, "Content/SoundBank.xsb");
        }

        public void Update()
        {
            // While no track is set, Update does nothing at all, not even Audio_Engine.Update.
            // This guard also keeps BGM from being read before the first Play assigns it.
            if (CurrentTrack != Music.blank)
            {
                Audio_Engine.Update();
                // A finished XACT Cue cannot be played again, so a new cue with the same name is
                // fetched and started. This is what repeats the music.
                if (BGM.IsStopped)
                {
                    BGM = Sound_Bank.GetCue(BGM.Name);
                    BGM.Play();
                }
            }
        }

        public void Play(Music NewTrack, bool Immediate)
        {
            // Asking for the track that is already current does nothing, so repeated calls with
            // the same track do not restart it.
            if (NewTrack != CurrentTrack)
            {
                // With Immediate false the old cue is not stopped here. It keeps playing to its
                // own end while BGM points at the new cue.
                if (Immediate == true && BGM != null)
                {
                    BGM.Stop(AudioStopOptions.Immediate);
                }
                CurrentTrack = NewTrack;
                // Music.blank has no cue, so no new track starts.
                if (NewTrack != Music.blank)
                {
                    BGM = Sound_Bank.GetCue(MusicName(NewTrack));
                    BGM.Play();
                }
            }
        }

        /// <summary>
        /// PlayCue starts the effect without keeping a Cue, so effects are not tracked and cannot
        /// be stopped here.
        /// </summary>
        public void Play(SFX SoundEffect)
        {
            Sound_Bank.PlayCue(SFXName(SoundEffect));
        }

        private String MusicName(Music Track)
        {
            // Each if maps one track independently. Music.blank matches none of them and returns
            // temp's initial value.
            String temp = "";
            if (Track == Music.Title)
            { temp = "Music_Title"; }

            if (Track == Music.Dark)
            { temp = "Dark Tone"; }

            if (Track == Music.GameOver)
            { temp = "Game Over"; }

            if (Track == Music.l202_120)
            { temp = "202_120"; }

            if (Track == Music.l202_150)
            { temp = "202_150"; }

            return temp;
        }

        private String SFXName(SFX Effect)
        {
            // Every SFX member has a branch, so the initial single space is returned only for a
            // value outside the enum. The returned strings must match cue names in the sound bank
            // exactly.
            string temp = " ";


            if (Effect == SFX.Arcade_AddLine)
            {
                temp = "Arcade_Addline";
            }
            else if (Effect == SFX.Arcade_ChangeStream)
            {
                temp = "Arcade_ChangeStream";
            }
            else if (Effect == SFX.Arcade_ComboDown)
            {
                temp = "Arcade_ComboDown";
            }
            else if (Effect == SFX.Arcade_ComboUp)
            {
                temp = "Arcade_ComboUp";
            }
            else if (Effect == SFX.Arcade_Death)
            {
                temp = "Arcade_Death";
            }
            else if (Effect == SFX.Arcade_Error)
            {
                temp = "Arcade_Error";
            }
            else if (Effect == SFX.Arcade_KillLine)
            {
                temp = "Arcade_KillLine";
            }
            else if (Effect == SFX.Frogger_Death)
            {
                temp = "Frogger_Death";
            }
            else if (Effect == SFX.Frogger_Error)
            {
                temp = "Frogger_Error";
            }
            else if (Effect == SFX.Frogger_TimeDown)
            {
                temp = "Frogger_TimeDown";
            }
            else if (Effect == SFX.Frogger_TimeZero)
            {
                temp = "Frogger_TimeZero";
            }
            else if (Effect == SFX.Frogger_WinRound)
            {
                temp = "Frogger_WinRound";
            }
            else if (Effect == SFX.Frogger_Flash)
            {
                temp = "Frogger_Flash";
            }
            else if (Effect == SFX.Frogger_ChangeStream)
            {
                temp = "Frogger_ChangeStream";
            }
            else if (Effect == SFX.FlowRider_Return)
            {
                temp = "FlowRider_Return";
            }
            else if (Effect == SFX.FlowRider_Nether)
            {
                temp = "FlowRider_Nether";
            }
            else if (Effect == SFX.FlowRider_Flash)
            {
                temp = "FlowRider_Flash";
            }
            else if (Effect == SFX.Corruption_Close)
            {
                temp = "Corruption_Close";
            }

            return temp;
        }
    }
}
