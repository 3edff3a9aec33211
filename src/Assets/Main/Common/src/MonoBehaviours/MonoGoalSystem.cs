using System;
using System.Linq;
using Assets.Main.Common.src.GameModels;
using Assets.Main.src.app.storage;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.UI.Popup;
using UnityEngine;
using RenbeVik.Samples;
using Newtonsoft.Json.Utilities;
using Assets.Main.Common.src.Screen.engine;


namespace Assets.Main.Common.src.MonoBehaviours
{
    public class MonoGoalSystem : SingletonMono<MonoGoalSystem>
    {
        public Goal[] _Goals;
        public Sprite[] _GoalGraphics;
        public Goal[] _ActiveGoals;
        public int _ActiveGoal;
        public bool _Active = true;
        public GoalRewards[] _GoalRewards;

        public Goal _CurrentGoal => _ActiveGoals[_ActiveGoal];

        void Start()
        {
            Load();
            DontDestroyOnLoad(this.gameObject);
        }

        public const string GOALS_STORAGE = "GoalSystem";
        public const string ACTIVE_GOAL_STORAGE = "AciveGoal";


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
            if (Instance._ActiveGoal < Instance._ActiveGoals.Length 
                && Instance._ActiveGoal >= 0 
                && Instance._ActiveGoals[Instance._ActiveGoal] != null)
            {
                return Instance._ActiveGoals[Instance._ActiveGoal];
            }

            return null;
        }


        public void UpdateGoals()
        {
            if (!_Active)
            {
                return;
            }

            if (
                _ActiveGoal < _ActiveGoals.Length
                && _ActiveGoal >= 0
                && _ActiveGoals[_ActiveGoal] != null
                )
            {
                _ActiveGoals[_ActiveGoal].UpdadeGoal();
                if (_ActiveGoals[_ActiveGoal]._Finished)
                {
                    ProcessGoalRewards(GetGoalRewards(_ActiveGoals[_ActiveGoal]), _ActiveGoals[_ActiveGoal]);
                    // FIND other
                    if (
                        _ActiveGoal < _ActiveGoals.Length
                        && (_ActiveGoal + 1 < _ActiveGoals.Length)
                        && !_ActiveGoals[_ActiveGoal + 1]._Finished)
                    {
                        _ActiveGoal = _ActiveGoal + 1;
                    }
                    else
                    {
                        var goalsWithPosibility = _ActiveGoals
                            .Where(
                                y => y._Recuring
                                && y._Id != _ActiveGoals[_ActiveGoal]._Id
                                )
                                .ToList();
                        if (goalsWithPosibility.Any())
                        {
                            Goal goalToReturn = goalsWithPosibility.SelectRandom();

                            var newIndex = _ActiveGoals.IndexOf(x => x._Id == goalToReturn._Id);
                            if(newIndex != -1)
                            {
                                _ActiveGoal = newIndex;
                                _ActiveGoals[_ActiveGoal].Reset(
                                    _Goals.First(x => x._Id == _ActiveGoals[_ActiveGoal]._Id)._ValueToAchieve);
                            }                            
                        }
                        else
                        {
                            _ActiveGoal = -1;
                        }
                    }

                }
            }
        }

        public virtual void ProcessGoalRewards(GoalRewards rewards, Goal goal)
        {
            var videoPopup = new GenericPopupSetup()
            {
                Type = GenericPopupType.Ok,
                Caption = "Goal unlocked",
                Description = "You unlocked " + goal._Name,
                icon = GetGoalGraphic(goal),
                ConfirmButtonCaption = "Claim!",
            };
            TimeoutSingleton.Add(1, () => {
                videoPopup.Setup(ScreenHolder.Instance.ShowScreen<GenericPopup>(ScreenIds.GenericPopup));
            }   
            );
        }

        public static Sprite GetGoalGraphic(Goal goal)
        {
            if (goal._Id - 1 >= 0 && goal._Id - 1 < Instance._GoalGraphics.Length)
            {
             return Instance._GoalGraphics[goal._Id - 1];   
            }

            return DynamicSpritesHolder._Instance.GetTutorialIcon();
            
        }

        public virtual GoalRewards GetGoalRewards(Goal goal) {
            return Instance._GoalRewards.FirstOrDefault(x => x._GoalId == goal._Id);
        }

        protected static void Save()
        {
            SimpleLocalStorage.Set(GOALS_STORAGE, Instance._ActiveGoals);
            SimpleLocalStorage.Set(ACTIVE_GOAL_STORAGE, Instance._ActiveGoal);
        }

        private static void Load()
        {
            Instance._ActiveGoals = SimpleLocalStorage.GetOrNull<Goal[]>(GOALS_STORAGE) ?? (Goal[])Instance._Goals.Clone();
            foreach (var goal in Instance._Goals)
            {
                var savedGoal = Instance._ActiveGoals.FirstOrDefault(x => x._Id == goal._Id);
                if (savedGoal == null)
                {
                    Array.Resize(ref Instance._ActiveGoals, Instance._ActiveGoals.Length + 1);
                    Instance._ActiveGoals[Instance._ActiveGoals.Length - 1] = goal.Clone();
                }
                else
                {
                    if (!goal.Equals(savedGoal))
                    {
                        goal.UpdateBasedOnMe(savedGoal);    
                    }
                    savedGoal._Condition = goal._Condition;
                }
            }
            Instance._ActiveGoal = SimpleLocalStorage.GetOrNull<int?>(ACTIVE_GOAL_STORAGE) ?? 0;
        }


        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                Save();
            }
            else
            {
                Load();
            }
        }

        private void OnApplicationQuit()
        {
            Save();
        }
    }
}
