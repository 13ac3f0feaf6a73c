/*
 * Stores one achievement's settings and progress, and writes its progress to a comma-separated
 * line and reads it back. Both directions use invariant culture, so decimals always use a dot.
 */
using System;
using System.Globalization;

namespace Achievements
{
    //NOTE:
    //THIS DATA IS SERIALIZED!
    //Do not remove entries from the enum - only additions.
    [Serializable]
    public class AchievementData
    {
        public enum ID
        {
            First100Steps = 0,
            First500Steps = 1,
            First1000Steps = 2,
            PowerupStreak = 3,
            PowerupStreak2 = 4,
            PowerupKing = 5,
        }

        public ID Id;
        public int ScoreValue;
        public bool Repeatable;

        public int TimesAchieved;
        public float ProgressPercent;
        public int PersistentCount;

        public string TextKey { get { return Id.ToString(); } }

        public void SetFromString(string data)
        {
            // Field 0 holds the numeric Id written by ToString and is skipped, so Id is never
            // changed here; "3,2,50.5,7" sets TimesAchieved 2, ProgressPercent 50.5,
            // PersistentCount 7, and fewer than four fields throw.
            string[] dataEntries = data.Split(',');

            int i = 1;
            TimesAchieved = Convert.ToInt32(dataEntries[i++]);
            ProgressPercent = (float)Convert.ToDouble(dataEntries[i++], CultureInfo.InvariantCulture);
            PersistentCount = Convert.ToInt32(dataEntries[i++]);
        }

        public override string ToString()
        {
            // ScoreValue and Repeatable are not written, so they do not round-trip.
            return ((int)Id).ToString() + "," + Convert.ToString(TimesAchieved)
                + "," + Convert.ToString(ProgressPercent, CultureInfo.InvariantCulture) + "," + Convert.ToString(PersistentCount);
        }
    }
}
