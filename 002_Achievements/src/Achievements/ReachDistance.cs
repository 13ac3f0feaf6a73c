/*
 * Triggers its achievement when a finished run covers distanceReq. Otherwise it records the best
 * fraction reached and reports it when signed in. It acts only at level completion.
 */
#region Using Directives

using UnityEngine;
using UnityEngine.SocialPlatforms;

#endregion

namespace Achievements
{
    public class ReachDistance : AchievementDetector
    {
        #region Fields

        private readonly float distanceReq;
        private readonly int countReq;

        #endregion

        #region Constructors

        public ReachDistance(int countReq, float distance)
        {
            this.countReq = countReq;
            distanceReq = distance;
        }

        #endregion

        #region Methods

        public override void OnLevelComplete(float distanceTraveled)
        {
            // Trigger is called on every qualifying run.
            if (distanceTraveled >= distanceReq)
                Trigger();
            else
            {
                // For example, 250 of 500 gives 0.5. Only a new best updates ProgressPercent, and
                // it is reported as 50.
                var v = distanceTraveled / distanceReq;
                if (v > Data.ProgressPercent)
                {
                    Data.ProgressPercent = v;

                    if (Social.localUser.authenticated)
                    {
                        double percent = Data.ProgressPercent * 100d;
                        AchievementQueue.ReportProgress(Data.Id, percent);
                    }
                }
            }
        }

        #endregion
    }
}
