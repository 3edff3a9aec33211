/*
 * A persistent singleton that walks through a sequence of goals. _ActiveGoals is a working copy of
 * the configured _Goals, and _ActiveGoal holds the id of the goal being tracked. Each UpdateGoals
 * call refreshes that goal. When the goal finishes, its rewards are processed through the
 * subclass, the next unfinished goal in order becomes active (or else a random recurring one), and
 * the state is saved. Load rebuilds the copy and restores the stored progress. It runs on Start
 * and again when the app resumes, and Save runs on pause and on quit.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Utilities;
using RenbeVik.Samples;
using Assets.Main.src.app.storage;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals
{

    public abstract class MonoGoalSystem : SingletonMono<MonoGoalSystem>
    {
        public Goal[] _Goals;
        public Sprite[] _GoalGraphics;

        public bool _Active = true;

        /// <summary>
        /// Filled by Load. Array.Clone copies the array shallowly, so its elements are the same
        /// Goal objects as in _Goals.
        /// </summary>
        public Goal[] _ActiveGoals;
        /// <summary>
        /// Holds a goal _Id, not an array index. It is -1 when no goal could be chosen.
        /// </summary>
        public int _ActiveGoal;

        //this can be only changed in code
        public Goal _CurrentGoal { get { return _ActiveGoals[_ActiveGoal]; } }

        public const string GOALS_STORAGE = "GoalSystem";
        public const string ACTIVE_GOAL_STORAGE = "AciveGoal";

        void Start()
        {
            Load();
            // Keeping the object across scene loads preserves the singleton and its goal state.
            DontDestroyOnLoad(gameObject);
        }

        public static bool IsActive()
        {
            return Instance._Active;
        }

        public static void SetActive(bool active)
        {
            Instance._Active = active;
        }

        public static Goal GetActiveGoal()
        {
            Instance.UpdateGoals();
            return Instance.GetActive();
        }

        private Goal GetActive()
        {
            // Returns null when there are no working goals or when no goal has the stored id.
            if (_ActiveGoals != null && _ActiveGoals.Any())
            {
                return _ActiveGoals.FirstOrDefault(x => x._Id == Instance._ActiveGoal);
            }
            return null;
        }

        public abstract void ProcessGoalRewards(Goal goal);

        public void UpdateGoals()
        {
            if (!_Active)
            {
                return;
            }
            var g = GetActive();
            //active
            if (g != null)
            {
                //update goal value and inform about completion
                g.UpdadeGoal();

                //update goal if complete
                if (g._Finished)
                {
                        // Rewards are processed before the active goal moves on, and before the
                        // state is saved.
                        ProcessGoalRewards(g);
                        //move to next goal if any
                        int nextGoalIndex = _ActiveGoals.IndexOf(x => x._Id == g._Id) + 1;
                        // The next goal is the one after the finished goal in array order. For
                        // example, with ids 1, 2 and 3, finishing goal 2 makes goal 3 active,
                        // unless goal 3 is already finished or goal 2 is last.
                        if (nextGoalIndex >= 0 && nextGoalIndex <_ActiveGoals.Length &&  !_ActiveGoals[nextGoalIndex]._Finished)
                        {
                            _ActiveGoal = _ActiveGoals[nextGoalIndex]._Id;
                        }
                        else
                        {
                            //at the end set a new recuring goal but random
                            var recuringGoals = _ActiveGoals.Where(y => y._Recuring && y._Id != g._Id).ToList();

                            if (recuringGoals.Any())
                            {
                                var newActiveGoal = recuringGoals.SelectRandom();
                                int newId = newActiveGoal._Id;
                                if (newId != -1)
                                {
                                    // Reset clears progress and re-reads the condition, so an
                                    // interval goal counts from the current value again.
                                    newActiveGoal.Reset();
                                    _ActiveGoal = newId;
                                }
                            }
                            else
                            {
                                //no active goal - this should not happen as it should be caught with first any check
                                _ActiveGoal = -1;
                            }
                        }
                        Save();
                    
                }
            }
        }

        public static Sprite GetGoalGraphic(Goal goal)
        {
            var index = Instance._Goals.IndexOf(x => x._Id == goal._Id);
            // _GoalGraphics runs parallel to _Goals. A goal whose position has no matching sprite
            // gets null.
            return index >= 0 && index < Instance._GoalGraphics.Length ? Instance._GoalGraphics[index] : null;
        }
        
        public static string GetGoalCaption(Goal goal)
        {
            var index = Instance._Goals.IndexOf(x => x._Id == goal._Id);
            // Goals not found in _Goals show their raw name instead of the overridable caption.
            return index >= 0 ? Instance.GetCaption(goal) : goal._Name;
        }

        public virtual string GetCaption(Goal goal)
        {
            return goal._Name;
        }

        protected static void Save()
        {
            SimpleLocalStorage.Set(GOALS_STORAGE, Instance._ActiveGoals);
            SimpleLocalStorage.Set(ACTIVE_GOAL_STORAGE, Instance._ActiveGoal);
        }

        static void Load()
        {
            //set fresh memory object for active goals
            Instance._ActiveGoals = (Goal[])Instance._Goals.Clone();

            // Only progress fields are restored from storage. Id, name, condition and target come
            // from the configured goals, so edits to the configuration take effect.
            var storedGoals = SimpleLocalStorage.GetOrNull<Goal[]>(GOALS_STORAGE);
            //update values based on storage
            if (storedGoals != null)
            {
                foreach (var goal in Instance._ActiveGoals)
                {
                    var stored = storedGoals.FirstOrDefault(x => x._Id == goal._Id);
                    if (stored != null)
                    {
                        goal.m_baseValue = stored.m_baseValue;
                        goal.m_initialised = stored.m_initialised;
                        goal._Value = stored._Value;
                        goal._Finished = stored._Finished;
                    }
                }
            }

            // With nothing stored, the goal id 0 is tried first.
            Instance._ActiveGoal = SimpleLocalStorage.GetOrNull<int?>(ACTIVE_GOAL_STORAGE) ?? 0;

            //check if stored goal is unlocked or out of range
            if (Instance._ActiveGoals.All(x => x._Id != Instance._ActiveGoal))
            {
                //get first unfinished
                var firstUnlocked = Instance._ActiveGoals.FirstOrDefault(x => !x._Finished);
                if (firstUnlocked != null)
                {
                    Instance._ActiveGoal = firstUnlocked._Id;
                }
                else
                {
                    //set the first recuring goal
                        var recuringGoal = Instance._ActiveGoals.FirstOrDefault(x => x._Recuring);
                        if (recuringGoal != null)
                        {
                            recuringGoal.Reset();
                            Instance._ActiveGoal = recuringGoal._Id;    
                        }
                }
            }
        }

        #region Unity_calls

        void OnApplicationPause(bool pause)
        {
            // Saving on pause protects progress if the app is killed in the background. Resuming
            // reloads the state that was just saved.
            if(pause) { Save(); }
            else { Load(); }
        }
	
        void OnApplicationQuit()
        {
            Save();
        }

        #endregion

    }
}
