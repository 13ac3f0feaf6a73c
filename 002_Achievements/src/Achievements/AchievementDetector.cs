/*
 * Base for achievement detectors: subclasses override the empty hooks and call Trigger, which
 * counts the achievement and notifies AchievementsManager the first time, or every time when
 * Repeatable.
 */
using Achievements;
using static Game;

namespace Achievements
{
    public abstract class AchievementDetector
    {
        public AchievementData Data;

        public virtual void Init() { }
        public virtual void OnLevelStart() { }
        public virtual void OnGameEvent(GameEventType type) { }
        public virtual void OnLevelComplete(float distanceTraveled) { }
        public virtual void Update() { }

        public void Trigger()
        {
            // Data must be set before Trigger runs; the count rises even when the manager is not
            // told.
            Data.TimesAchieved++;
            if (Data.TimesAchieved == 1 || Data.Repeatable)
                Dependencies.Get<AchievementsManager>().Achieved(this);
        }
    }
}
