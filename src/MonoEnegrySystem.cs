/*
 * A singleton that owns the working copies of all energy pools. It spends and grants energy, ticks
 * refill countdowns every frame, and saves the pools as JSON in local storage under
 * ENERGY_STORAGE. Load restores the saved array, or else clones the inspector templates, or else
 * uses GetStaticSystemConfig, and then credits the units earned while the app was not running,
 * measured from each pool's _LastRefresh ticks. The static entry points look pools up by type and,
 * on an exception, reload state and pass the exception to the overridable LogException. State is
 * saved on spends, grants, each refill, pause and quit, and reloaded on resume.
 */
using System.Collections;
using System.Collections.Generic;
using Nordedor.Framework.UnityComponents.EnergySystems;
using UnityEngine;
using System.Linq;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using System;
using Nordedor.Framework.Utils.Extensions;
using Assets.Main.src.app.storage;

public class MonoEnegrySystem : RenbeVik.Samples.SingletonMono<MonoEnegrySystem> {
    /// <summary>
    /// Inital systems, you can change this from unity if you need
    /// </summary>
    public EnergySystem[] _Systems;
    /// <summary>
    /// When load systems saved in local and after that refresh them and lastly return resulting array
    /// </summary>
    public EnergySystem[] _ActiveSystems;
    /// <summary>
    /// Is this active in game
    /// </summary>
    public bool _IsActive;
    public const string ENERGY_STORAGE = "EnergySystems";

    /// <summary>
    /// Pools are loaded before other code reads _ActiveSystems, and the object persists across
    /// scene loads so the pools keep ticking.
    /// </summary>
    void Start() {
        Load();
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Is energy system active in game
    /// </summary>
    public static bool IsActive() {
        return Instance._IsActive;
    }
    /// <summary>
    /// Check play with energy
    /// </summary>
    /// <param name="system">What battery or potion ..</param>
    /// <param name="cost">How much it takes energy</param>
    /// <param name="playCallback">Callback to call after requirements are met., use it when you want to return to corresponding button view state</param>
    public static bool TryToPlay(EnergySystemType system, int cost, System.Action playCallback = null) {
        // When the system is inactive, the callback runs and the call returns true without
        // spending anything.
        if(IsActive()) {
            try {
                EnergySystem _system = Instance._ActiveSystems.FirstOrDefault(x => x._Type == system);
                if(_system != null) {
                    // For example, value 3 and cost 2 leaves 1, saves, runs the callback and
                    // returns true. Value 1 and cost 2 spends nothing, queues the low-energy popup
                    // and returns false.
                    if(_system._Value >= cost) {
                        _system._Value -= cost;
                        Save();
                        if(playCallback != null) {
                            playCallback();
                        }
                        return true;
                    } else {
                        instance.ShowEnergyLowPopup(system);
                        return false;
                    }
                }
            } catch(Exception ex) {
                //If some error occurs, load systems, and return default result
                Instance.LogException(ex);
                // On an error, play is still allowed and the reload is deferred by half a second
                // through TimeoutSingleton.
                float _time = 0.5f;
                TimeoutSingleton.Add(_time, Load);
                return true;
            } 
            //Bypass play
            return true;
        } else {
            if(playCallback != null) {
                playCallback();
            }
            //Bypass play
            return true;
        }
    }

    public virtual void LogException(Exception ex) {
        
    }
    /// <summary>
    /// Show energy low pop up
    /// </summary>
    /// <param name="systemtype"></param>
    public static void ShowEnergyChargePopup(EnergySystemType systemtype) {
        Instance.ShowEnergyLowPopup(systemtype);
    }

    public static void FillUp(EnergySystemType systemType) {
        try {
            var sys = Instance._ActiveSystems.FirstOrDefault(x => x._Type == systemType);
            if(sys != null) {
                // A full max is added on top of the current value, so it can exceed the maximum; 4
                // of 10 becomes 14. The new value is persisted by a later save, not here.
                sys._Value += sys._MaxValue;
            }
        } catch(Exception ex) {
            Load();
            Instance.LogException(ex);
        }
    }

    public static void SetUnlimited(EnergySystemType systemType, bool unlimited) {
        try {
            EnergySystem sys = Instance._ActiveSystems.FirstOrDefault(x => x._Type == systemType);
            if(sys != null) {
                sys._Unlimited = unlimited;
                // Turning unlimited on or off also refills the pool to max, and the setter then
                // stops the countdown.
                sys._Value = sys._MaxValue;
                Save();
            }
        } catch(Exception ex) {
            Load();
            Instance.LogException(ex);
        }
    }
    void ShowEnergyLowPopup(EnergySystemType systemtype) {
        StartCoroutine(ShowLowEnergyPopup(systemtype));
    }
    /// <summary>
    /// Waits 0.2 seconds, then looks the pool up again and hands it to LowEnergyPopup, which a
    /// subclass overrides to show its UI.
    /// </summary>
    IEnumerator ShowLowEnergyPopup(EnergySystemType systemtype) {
        yield return new WaitForSeconds(.2f);
        try {
            var _sys = Instance._ActiveSystems.FirstOrDefault(x => x._Type == systemtype );
            if(_sys != null) {
                LowEnergyPopup(_sys);
            }
        } catch(Exception ex) {
            Load();
            Instance.LogException(ex);
        }
    }

    protected virtual void LowEnergyPopup(EnergySystem system) {
        //Show add potion popup
    }

    public static void AddEnergy(EnergySystemType systemType, int count) {
        try {
            var sys = Instance._ActiveSystems.FirstOrDefault(x => x._Type == systemType);
            if(sys != null) {
                sys._Value += count;
                Save();
            }
        } catch(Exception ex) {
            Load();
            Instance.LogException(ex);
        }
    }

    protected static void Save() {
        SimpleLocalStorage.Set(ENERGY_STORAGE, Instance._ActiveSystems);
    }
    static void Load() {
        // Fallback order: saved array, then clones of the inspector templates, then the hard-coded
        // configuration below.
        Instance._ActiveSystems = SimpleLocalStorage.GetOrNull<EnergySystem[]>(ENERGY_STORAGE)
            ?? Instance._Systems.Select(x => x.Clone()).ToArray();

        // An empty array, whether saved or built from empty templates, also falls back to the
        // static configuration.
        if(Instance._ActiveSystems == null || !Instance._ActiveSystems.Any()) {
            Instance._ActiveSystems = Instance.GetStaticSystemConfig();
        }
        for(var i = 0; i < Instance._ActiveSystems.Length; i++) {
            var _activeSys = Instance._ActiveSystems[i];
            if(_activeSys != null) {
                try {
                    //Lets generate new value, as app wasn't active
                    long _time = (DateTime.UtcNow.Ticks - _activeSys._LastRefresh);
                    // Whole units earned offline. For example, 1000 seconds at a 300-second
                    // interval gives 3.
                    int _generatedEnergyAmount = (int)(new TimeSpan(_time).TotalSeconds / _activeSys._RefillInterval);
                    // Full pools are skipped, and their _LastRefresh is left unchanged.
                    if(_activeSys._Value >= _activeSys._MaxValue) {
                        //Dont Do Anything
                        continue;
                    } else if(_activeSys._Value + _generatedEnergyAmount >= _activeSys._MaxValue) {
                        _activeSys._Value = _activeSys._MaxValue;
                        //Stop timer
                        _activeSys._TimeForRefreshRemainig = 0;
                        _activeSys._LastRefresh = DateTime.UtcNow.Ticks; //Because it will be calculated on next use
                    } else if(_generatedEnergyAmount > 0) {
                        _activeSys._Value += _generatedEnergyAmount;
                        //Update last refresh time and decrease
                        _activeSys._LastRefresh = DateTime.UtcNow.Ticks; //Because it will be calculated on next use
                        // For example, 4 plus 3 earned gives 7. The 100 leftover seconds (1000
                        // minus 900) are taken off the countdown, so 250 becomes 150.
                        _activeSys._TimeForRefreshRemainig -= (float)(new TimeSpan(_time).TotalSeconds - ((_generatedEnergyAmount) * _activeSys._RefillInterval));
                    } else {
                        // Less than one interval has passed, so the whole elapsed time comes off
                        // the countdown and _LastRefresh is kept. A countdown of 120 with 200
                        // seconds elapsed becomes -80, and the next frame's RefreshSystems then
                        // adds a unit.
                        _activeSys._TimeForRefreshRemainig -= (float)new TimeSpan(_time).TotalSeconds;
                    }
                } catch(Exception ex) {
                    RefreshProblematicActiveSystem(i);                   
                    Instance.LogException(ex);
                }
            } else {
                RefreshProblematicActiveSystem(i);
            }
        }
    }

    /// <summary>
    /// A slot within the template range is replaced by a fresh clone of the template at the same
    /// index. Otherwise the array is replaced with the result of RemoveAt for that index.
    /// </summary>
    private static void RefreshProblematicActiveSystem(int i) {
        if(i < Instance._Systems.Length &&
                        i >= 0) {
            Instance._ActiveSystems[i] = Instance._Systems[i].Clone();
        } else {
            Instance._ActiveSystems = Instance._ActiveSystems.RemoveAt(i);              
        }
    }

    /// <summary>
    /// Get remaining time for potions to fill
    /// </summary>
    /// <param name="systemType"></param>
    /// <returns></returns>
    public static TimeSpan GetRemaining(EnergySystemType systemType) {
        try {
            var sys = Instance._ActiveSystems.FirstOrDefault(x => x._Type == systemType);
            if(sys != null) {
                // The countdown is returned as a TimeSpan. A missing pool or an error yields a
                // zero span.
                return TimeSpan.FromSeconds(sys._TimeForRefreshRemainig);
            }
        } catch(Exception ex) {
            Load();
            Instance.LogException(ex);
        }
        return new TimeSpan();
    }
    /// <summary>
    /// Get active system by type
    /// </summary>
    public static EnergySystem GetActive(EnergySystemType systemType) {
        try {
            // Returns null when no pool has that type.
            return Instance._ActiveSystems.FirstOrDefault(x => x._Type == systemType);
        } catch(Exception ex) {
            Load();
            Instance.LogException(ex);
            return null;
        }
    }
    /// <summary>
    /// Count in delta time
    /// </summary>
    void Update() {
        RefreshSystems(Time.deltaTime);
    }
    /// <summary>
    /// Save data if application is pause
    /// Load data if app is resumeds
    /// </summary>
    /// <param name="pause"></param>
    protected virtual void OnApplicationPause(bool pause) {
        // Saving on pause and loading on resume lets Load credit the time spent in the background
        // through _LastRefresh.
        if(pause) {
            Save();
        } else {
            Load();
        }
    }
    /// <summary>
    /// Save data on quit out from aplication
    /// </summary>
    private void OnApplicationQuit() {
        Save();
    }

    private void RefreshSystems(float deltaTime) {
        // Loads the pools if there are none and skips ticking for this frame.
        if(_ActiveSystems == null) {
            Load();
            return;
        }
        for(var i = 0; i < _ActiveSystems.Length; i++) {
            try {
                //Foreach active potions, battery, refil etc..
                EnergySystem _energySystem = _ActiveSystems[i];
                if(_energySystem == null) {
                    RefreshProblematicActiveSystem(i);
                }
                // Read again because RefreshProblematicActiveSystem may have replaced the slot.
                _energySystem = _ActiveSystems[i]; //ReferesData
                if(_energySystem._Value < _energySystem._MaxValue) {
                    _energySystem._TimeForRefreshRemainig -= deltaTime;
                    // Stamped on every ticking frame so that Load measures offline time from the
                    // last frame the app ran.
                    _energySystem._LastRefresh = DateTime.UtcNow.Ticks;
                    if(_energySystem._TimeForRefreshRemainig <= 0) {   // new refill
                        // Goes through the setter. Below max a countdown at or under zero restarts
                        // at the full interval; at max it is zeroed. For example, 9 of 10 becomes
                        // 10 with the countdown at 0.
                        _energySystem._Value += 1;
                        _energySystem._LastRefresh = DateTime.UtcNow.Ticks;

                        // Saved on every refilled unit, so a crash loses at most the current
                        // partial interval.
                        Save();
                    }
                }
            } catch(Exception ex) {
                RefreshProblematicActiveSystem(i);
                Instance.LogException(ex);
            }
        }
    }
    protected virtual EnergySystem[] GetStaticSystemConfig() {
        return new EnergySystem[] {
            new EnergySystem() {
                // In the initializer _MaxValue is set before _Value, so the setter sees 10 of 10
                // and keeps the countdown at 0.
                _MaxValue = 10,
                _RefillInterval = 300,
                _RewardCount = 5,
                _Type = EnergySystemType.Campaing,
                _Value = 10,
                _LastRefresh = DateTime.UtcNow.Ticks
            }
        };
    }
}
