/*
 * Drives one mission panel of level markers. It looks up the mission's level definitions in
 * GameSettings and its progress in GameModel by _MisionId, fades the background by locked or
 * completed state, and draws the constellation path between reached levels. OnEnable and Start set
 * _Redraw, and the next Update rebuilds the path once from the level models. Clicking an unlocked
 * level, or the path animation reaching the current level, sends a TicTacToeGameLevelSetup to
 * _CallbackMethod on _CallBackHolder. Scroll callbacks hide the renderer's particles and show them
 * again at the newest unlocked level.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.Common.src.GameModels;
using Assets.Main.Common.src.MonoBehaviours;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    public class TicTacToeMission : MonoMission<LevelDefVO>
    {
        public ConstelationRenderer _ConstelatonRenderer;
        /// <summary>
        /// When true, the next Update redraws the path from the level models and then clears the
        /// flag.
        /// </summary>
        public bool _Redraw;
        /// <summary>
        /// Chooses how an unlocked, uncompleted level is joined to the path: animated, with that
        /// level started when the animation ends, or drawn at once like completed levels.
        /// </summary>
        public bool _AnimateLine;

        public Text _Title;
        public DynamicMaterial _Background;
        public GameObject _LockedPanel,
                          _MissionPanel;

        public bool _Completed,_Locked;
        public Transform _CallBackHolder;

        public string _CallbackMethod;
        
        public override List<LevelDefVO> GetLevelDefinitions()
        {
            // First throws if GameSettings has no mission with this ID, and the other lookups by
            // _MisionId behave the same way.
            return GameSettings._TicTacToeMissionLevels.First(x => x.Key._ID == _MisionId).Value;
        }

        /// <summary>
        /// Rotiåste missione u odreÄenom smeru
        /// </summary>
        public void RotateBackground(Vector3 scale)
        {
            // The vector is applied as the mission panel's local Euler angles.
            _MissionPanel.transform.localEulerAngles = scale;
        }

        public Vector3 GetRotateBackground()
        {
            return _MissionPanel.transform.localEulerAngles;
        }

        /// <summary>
        /// Å kaliranje missione u odreÄenom smeru
        /// </summary>
        public void ScaleBackground(Vector3 scale)
        {
            _MissionPanel.transform.localScale = scale;
        }

        public Vector3 GetScaleBackground()
        {
            return _MissionPanel.transform.localScale;
        }

        public override void LevelClick(MonoLevel<LevelDefVO> tableLevel)
        {
            // Locked levels ignore clicks and send nothing.
            if (tableLevel._Level._IsLocked)
            {
                return;
            }
            Log.Debug("Level " + tableLevel._Id + " Clicked");
            if (_CallBackHolder != null && !string.IsNullOrEmpty(_CallbackMethod))
            {
                Log.Debug("Send callback");
                // The message is sent by name with DontRequireReceiver, so a holder without a
                // matching method is skipped silently. The setup always marks the game as played
                // against the AI and carries the level's local position.
                _CallBackHolder.SendMessage(_CallbackMethod, new TicTacToeGameLevelSetup
                {
                    _AiPlay = true,
                    _Mission = _MisionId,
                    _LevelDefinition = tableLevel._LevelDefinition,
                    _Position = tableLevel.transform.localPosition
                },
                    SendMessageOptions.DontRequireReceiver);
            }

        }

        public override int GetLevelsInMission()
        {
            return GameSettings._TicTacToeMissionLevels.First(x => x.Key._ID == _MisionId).Value.Count;
        }

        public override Mission GetMissionData()
        {
            // Progress comes from the saved game state, kept apart from the static definitions in
            // GameSettings.
            return GameModel.Instance._GameState._TicTacToeGameState._MissionStats.First(x => x._ID == _MisionId);
        }

        public override bool IsLocked()
        {
            return GetMissionData()._IsLocked;
        }

        private void Start()
        {               
                base.Start();
                // All returns true for an empty level list, so a mission without levels counts as
                // completed.
                _Completed =
                    GetMissionData()
                        ._Levels.All(x => x._Completed);
                _Redraw = true;
        }

        public void OnEnable()
        {
            // Re-read each time the panel is enabled, so unlocks made while it was hidden take
            // effect.
            _Locked = GetMissionData()._IsLocked;
                var missionData = GetMissionData();
                _Title.text = GetMissionData()._MissionTitle;
                if (_Locked)
                {
                    _LockedPanel.Activate();
                    _Background.DOFade(0.07F, 0);
                    Log.Debug("Mission " + missionData._ID + " Locked Activated");
                    // A locked mission keeps no level objects: existing ones are destroyed and the
                    // list is replaced with an empty one.
                    _Levels.ForEach(x => Destroy(x.gameObject));
                    _Levels = new List<MonoLevel<LevelDefVO>>();
                    _Redraw = true;
                }
                else
                {
                    _LockedPanel.Deactivate();
                    Log.Debug("Mission " + missionData._ID + " Locked DeActivated");
                    // Integer division: with 5 levels, 5 completed gives 5 / 5 = 1 and 4 completed
                    // gives 4 / 5 = 0, so only a full count passes.
                    var isCompleted = GetMissionData()
                                       ._Levels
                                       .Count(x => x._Completed)/GetLevelsInMission() == 1;
                    if (isCompleted)
                    {
                        // Fades in over 2.5 seconds the first time completion is seen, and
                        // instantly if _Completed was already true, so a mission finished earlier
                        // does not replay the fade.
                        _Background.DOFade(1, _Completed ? 0 : 2.5F);
                        _Completed = true;
                    }
                    else
                    {
                        _Background.DOFade(0.07F, 0);
                        _Completed = false;
                    }
                    LevelsChanged();
                
                    _Redraw = true;
                }
        }

        public void OnScrollStart()
        {
            _ConstelatonRenderer.ParticlesActive(false);
        }

        public void OnScrollDisplay()
        {
            if (!_Locked && !_Completed)
            {
            var lastLevel = GetMissionData()._Levels.LastOrDefault(x=>!x._IsLocked);
            // Level IDs are 1-based, so ID n uses _LevelPositions[n - 1]; for example, last
            // unlocked ID 3 places the particles at index 2. With no unlocked level, the first
            // level's position is used.
            _ConstelatonRenderer.SetParticlesPorsition(_LevelPositions[lastLevel?.ID-1 ??GetMissionData()._Levels.First().ID-1].position);
            DisplayParticlesReneder();
            }
        }

        public void DisplayParticlesReneder()
        {
            // Particles show only for unlocked missions that are not completed.
            _ConstelatonRenderer.ParticlesActive(!(_Locked || _Completed));
        }
    
    
        private void LevelsChanged()
        {
            var completed = GetMissionData()._Levels.Count(x => x._Completed);
            if (completed == GetLevelsInMission())
            {
                _Background.DOFade(1, _Completed?0: 2.5F);
                _Completed = true;
            }
            // ReloadLevelStats runs whether or not the mission is complete.
            ReloadLevelStats();
        }

        private void Update()
        {
           if(_Redraw)
            {
                SetupLines(GetMissionData()._Levels);
                _Redraw = false;
            }
        }

        private void SetupLines(List<Level> levels)
        {
            // Levels are walked in list order, so the path grows from level 1 outward and the
            // particles end at the last level drawn statically.
            foreach (var level in levels)
            {
                // The first level only anchors the path start; no segment leads into it.
                if (level.ID == 1)
                    _ConstelatonRenderer.SetStart( _LevelPositions[level.ID - 1]);
                else
                {
                    // Completed levels, and unlocked ones when animation is off, are added at once
                    // and move the particles along with them.
                    if (level._Completed || (!level._IsLocked && !_AnimateLine))
                    {
                        if (level.ID == 1)
                        {
                            _ConstelatonRenderer.SetStart(_LevelPositions[level.ID - 1]);
                        }
                        else
                        {
                            // Optional stops on the way to a level are added before the level
                            // point, so the line bends through them.
                            if (_LevelPositions[level.ID - 1].GetComponent<ConstelationLevelPosition>()._HasPathStops)
                            {
                                foreach (var stopPosition in _LevelPositions[level.ID - 1].GetComponent<ConstelationLevelPosition>()._StopsOnPath)
                                {
                                    _ConstelatonRenderer.AddPoint(stopPosition);
                                }
                            }

                            _ConstelatonRenderer.AddPoint(_LevelPositions[level.ID - 1]);
                            _ConstelatonRenderer.SetParticlesPorsition(_LevelPositions[level.ID - 1].transform.position);
                        }
                    }
                    else if (!level._IsLocked && _AnimateLine)
                    {
                        
                            var levelIndex = level.ID - 1;
                            if (_LevelPositions[levelIndex].GetComponent<ConstelationLevelPosition>()._HasPathStops)
                            {
                                foreach (var stopPosition in _LevelPositions[levelIndex].GetComponent<ConstelationLevelPosition>()._StopsOnPath)
                                {
                                    _ConstelatonRenderer.AnimateLine(stopPosition);
                                }
                            }

                            // When the line reaches the newly unlocked level, LevelClick is called
                            // with its marker, which starts that level through the callback.
                            _ConstelatonRenderer.AnimateLine(_LevelPositions[levelIndex]).OnCompleteAnimation(() =>
                            {
                                LevelClick(_Levels[levelIndex]);
                            });
                    }
                }
         }
        }
    }
}
