/*
 * Counts power-up pickups and triggers its achievement at countReq. It can reset the count on a
 * miss and can keep the count across levels in Data.PersistentCount. OnLevelStart loads or zeroes
 * the count, and OnGameEvent updates it along with the best ProgressPercent. OnLevelComplete
 * reports progress only when it has risen, only while the achievement was never earned, and only
 * when signed in.
 */
#region Using Directives

using UnityEngine;
using UnityEngine.SocialPlatforms;

#endregion

namespace Achievements
{
    public class CollectPowerUp : AchievementDetector
    {
        #region Fields

        private readonly int countReq;
        private int count;
        /// <summary>
        /// This belongs to the instance, so repeat reports are suppressed only within one session.
        /// </summary>
        private double lastReportedValue = 0;
        private readonly bool withoutMisses;
        private readonly bool persistent;

        #endregion

        #region Constructors

        public CollectPowerUp(int countReq, bool withoutMisses, bool persistent)
        {
            this.countReq = countReq;
            this.withoutMisses = withoutMisses;
            this.persistent = persistent;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A non-persistent streak starts at zero each level, while a persistent one resumes the
        /// saved total.
        /// </summary>
        public override void OnLevelStart()
        {
            if (persistent)
                count = Data.PersistentCount;
            else
                count = 0;
        }

        public override void OnGameEvent(Game.GameEventType type)
        {
            if (type == Game.GameEventType.PowerupCollected)
            {
                count++;
                if (persistent)
                    Data.PersistentCount = count;

                // Trigger is called on every pickup once count reaches countReq, not only the
                // first time.
                if (count >= countReq)
                    Trigger();
                else
                {
                    // For example, 3 of 5 gives 0.6. ProgressPercent only rises, so after a reset
                    // streak the best fraction is kept.
                    var v = ((float)count) / countReq;
                    if (v > Data.ProgressPercent)
                        Data.ProgressPercent = v;
                }
            }
            if (type == Game.GameEventType.PowerupMissed)
            {
                if (withoutMisses)
                    count = 0;
                // The saved total is cleared only when both flags are set, and none of the
                // configured detectors sets both.
                if (withoutMisses && persistent)
                    Data.PersistentCount = 0;
            }
        }

        public override void OnLevelComplete(float distanceTraveled)
        {
            if (Data.TimesAchieved == 0 && Social.localUser.authenticated)
            {
                // Scales progress to 0–100, so 0.6 becomes 60.
                double progress = (Data.ProgressPercent * 100d);
                if (progress <= lastReportedValue)
                    return;

                lastReportedValue = progress;
                AchievementQueue.ReportProgress(Data.Id, progress);
            }
        }

        #endregion
    }
}
