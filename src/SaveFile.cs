/*
 * Holds the saved high-score tables for six game modes and a format version number. Each mode has
 * a scores array and a names array of ten slots, and matching indexes form one entry. The
 * constructor fills every slot with a score of 0 and the same default name, so a fresh save has a
 * complete table for every mode. All fields are public and are arrays sized once at declaration.
 */
using System;

namespace DataStream
{
    /// <summary>
    /// This class is used to hold the information that is saved to disk, allowing
    /// this infomation to be loaded and saved at a later time or on another computer.
    /// </summary>
    public class SaveFile
    {
        /// <summary>
        /// This is a simple integer that is used to check the version of the save 
        /// file that is being used when the game is played.
        /// </summary>
        public int Save_Format_Version = 1;

        //These are the scores for the Easy mode
        public int[] Scores_0 = new int[10];
        //These are the Scores for the Arcade mode
        public int[] Scores_1 = new int[10];
        //These are the Scores for the Corruption mode
        public int[] Scores_2 = new int[10];
        //These are the Scores for the Waypoint mode
        public int[] Scores_3 = new int[10];
        //These are the Scores for the Glitcher mode
        public int[] Scores_4 = new int[10];
        //These are the Scores for the FlowRider mode
        public int[] Scores_5 = new int[10];

        //These are the Names for the Easy mode
        public String[] Names_0 = new String[10];
        //These are the Names for the Arcade mode
        public String[] Names_1 = new String[10];
        //These are the Names for the Corruption mode
        public String[] Names_2 = new String[10];
        //These are the Names for the Waypoint mode
        public String[] Names_3 = new String[10];
        //These are the Names for the Glitcher mode
        public String[] Names_4 = new String[10];
        //These are the Names for the FlowRider mode
        public String[] Names_5 = new String[10];


        //Constructor that fills in the default scores and names.
        public SaveFile()
        {
            // Fills every slot in all twelve arrays in one pass. Scores_n[i] and Names_n[i]
            // describe the same entry, so any code that reorders one array must reorder its
            // partner the same way.
            for (int i = 0; i < 10; i++)
            {
                Scores_0[i] = 0;
                Scores_1[i] = 0;
                Scores_2[i] = 0;
                Scores_3[i] = 0;
                Scores_4[i] = 0;
                Scores_5[i] = 0;

                // Every name slot gets the same fixed string, so a new save shows ten identical
                // default entries per mode.
                Names_0[i] = "DRANORIX Entertainment";
                Names_1[i] = "DRANORIX Entertainment";
                Names_2[i] = "DRANORIX Entertainment";
                Names_3[i] = "DRANORIX Entertainment";
                Names_4[i] = "DRANORIX Entertainment";
                Names_5[i] = "DRANORIX Entertainment";
            }
        }

    }
}
