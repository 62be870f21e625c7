using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.Linq;
using DG.Tweening;
using System;

public partial class Gameplay : MonoBehaviour
{
    private Controls _controls;

    private AIDirector _director;
    private World _world;
    private Player _player;

    private ObjectivesTracker.Status _status;

    private bool _gameRunning = false;
    private float _slowdownTime;
    private static Tween timeTween;
    
    public World World => _world;
    public ObjectivesTracker.Status Status => _status;
    
    private bool _levelLoaded = false;
    private bool _gameReady = false;

    private float _previousTime;
    private static float previousTime;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        gameObject.AddComponent<SoundHandler>();
    }

    private void OnLevelLoaded()
    {
        _levelLoaded = true;

        if (_levelLoaded && _gameReady)
        {
            _gameReady = false;

            var s = new ObjectivesTracker.StatusData
            {
            };
            OnGameStatusChanged(ObjectivesTracker.Status.Running, s);
        }
    }

    private void Update()
    {
        if (_gameRunning)
        {
            Time.timeScale = _slowdownTime;
        }
        else
        {
            Time.timeScale = 1;
        }

        if (Mathf.Abs(Time.timeScale - 1) < 0.01f)
        {
            Cameras.SetFocus(true);
        }
        else
        {
            Cameras.SetFocus(false);
        }
    }

    private void HideBanner()
    {
        #if MAX_SDK
        MaxSdk.SetBannerExtraParameter(MaxSdkUtils.GetAdUnitId(MaxSdkUtils.AdFormat.BANNER), "force_banner",
            true.ToString());
        #endif
    }

    private void OnEnable()
    {
        Cameras.onChanged += OnCamChange;

        Actor.onKilled += OnActorKilled;
        Actor.onExplosion += OnExplosion;

        Player.onPlayerCreation += OnPlayerCreation;

        ObjectivesTracker.onGameStart += OnGameStart;
        ObjectivesTracker.onChanged += OnGameStatusChanged;
    }
    
    private void OnDisable()
    {
        Cameras.onChanged -= OnCamChange;

        Actor.onKilled -= OnActorKilled;
        Actor.onExplosion -= OnExplosion;

        Player.onPlayerCreation -= OnPlayerCreation;

        ObjectivesTracker.onGameStart -= OnGameStart;
        ObjectivesTracker.onChanged -= OnGameStatusChanged;
    }

    private void OnCamChange(Cameras c)
    {
    }

    private void OnActorKilled(Actor actor)
    {
        _slowdownTime = 0.75f;
    }

    private void OnExplosion(Vector3 position)
    {
        _slowdownTime = 0.25f;
    }

    private void OnPlayerCreation(Player player)
    {
    }

    private void OnGameStart()
    {
        _gameReady = true;

        ObjectivesTracker.GameLevel currentLevel =
            ObjectivesTracker.levels.GetLevel(ObjectivesTracker.LevelSet.Level, SaveManager.levelIndex);

        LoadManager.
            LoadCGLevel(currentLevel.CG, OnLevelLoaded);
    }

    private void OnGameStatusChanged(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
    {
        _status = status;

        switch (status)
        {
            case ObjectivesTracker.Status.Ready:
                MenuController.StartLoadingScreen(true);
                break;
            case ObjectivesTracker.Status.Running:
                GameBar.signalEnabled = false;
                MenuController.StopLoadingScreen();
                
                ResourceCounter.currencyType = CurrencyTypes.GOLD;
                if (SceneLoader.Level >= 3 && SceneLoader.Level <= 5)
                {
                    ResourceCounter.currencyType = CurrencyTypes.SILVER;
                }

                if (SceneLoader.Level >= 6)
                {
                    ResourceCounter.currencyType = CurrencyTypes.BRONZE;
                }
                
                break;
            case ObjectivesTracker.Status.Success:
            {
                CyberManager.LevelType type =
                    ObjectivesTracker.levels.GetLevel(ObjectivesTracker.LevelSet.Level, SceneLoader.Level).Type;

                if (type == CyberManager.LevelType.Boss)
                {
                    var objectives = data.achievements.map.Values.ToList();

                    SaveManager.Achievements.bossesKilled++;

                    if (objectives.IndexOf(Achievements.Status.Succeeded) == 0)
                    {
                        SaveManager.Achievements.firstTry++;
                    }

                    SaveManager.Achievements.UpdateList();
                }

                int bonus = PlayerPrefs.GetInt("Gear_Cash_Multiplier") * 50;
                int scarcity = GemData.GetAvailableCash() * 10;
                int total = bonus + scarcity;

                ResourceCounter.Count currentCash = new ResourceCounter.Count(
                    SaveManager.Currency(ResourceCounter.currencyType),
                    SaveManager.Currency(ResourceCounter.currencyType) + total);

                ResourceCounter.Count clicksCount = new ResourceCounter.Count((int)TouchController.clicks,
                    (int)TouchController.clicks + currentCash.value);

                SceneFade.Fade(Color.white, 1.5f, delegate
                {
                    MenuSuccessLevel levelMenu = (MenuSuccessLevel)MenuController.GetMenu(MenuController.Index._SuccessLevelAccount);
                    switch (type)
                    {
                        case CyberManager.LevelType.Boss:
                            levelMenu.SetTrophyTop();
                            break;
                        case CyberManager.LevelType.Normal:
                            levelMenu.SetTrophyMiddle();
                            break;
                    }
                    
                    if (PlayerPrefs.GetInt("ShowMission") < 3 && PlayerPrefs.GetInt("Tutorial.Mission") == 0)
                    {
                        SaveManager.hasFinishedFirstLevel = true;
                        SaveManager.Save();
                        ObjectivesTracker.levels.SetLevel(ObjectivesTracker.LevelSet.Level, 1);
                        GameResources.instance.SaveData();
                        Pause();
                        MenuController.StartSetMenu(MenuController.Index._SuccessLevel);
                    }
                    else
                    {
                        MenuController.StartSetMenu(levelMenu.NextMenu());
                    }


                    TouchController.clicks    = clicksCount.value;
                    SaveManager.bank          = currentCash.value;
                    GameManager.processedData = data.achievements;
                });
                
                SaveManager.levelIndex = Mathf.Clamp(SceneLoader.Level + 1, 0, SaveManager.levelIndex);
                
                if (status != ObjectivesTracker.Status.Failure)
                    ObjectivesTracker.levels.SetLevel(ObjectivesTracker.LevelSet.Level, SceneLoader.Level + 1);
                GameResources.instance.SaveData();
                break;
            }
            case ObjectivesTracker.Status.Failure:
            {
                CyberManager.CurrencyItem cash = CyberManager.CreateItem(ResourceCounter.currencyType);
                cash.qty = GemData.GetAvailableCash();

                SceneFade.Fade(Color.white, 1, delegate
                {
                    Time.timeScale = 0;

                    TouchController.enable = false;

                    #if ADVERTISEMENT
                        bool __tFlag = Counter.FFLAG(Advertisements.Counter.Index.RewardError, 1);
                        Advertisements.ControlBy(SaveManager.factors.error, SETTINGS.MaximumVideosPerGame.ERROR, __tFlag, delegate
                        {
                            MenuController.Multiplier.Multiplier((status, data, progress) =>
                            {
                                PlayerPrefs.SetInt("RewardedVideoError", PlayerPrefs.GetInt("RewardedVideoError") + 1);

                                if (status == Results.Status.Finished)
                                {
                                    int rew = (int)(cash.qty / (float)SaveManager.factors.error);

                                    CyberManager.GetCurrency(ResourceCounter.currencyType, rew);

                                    Advertisements.Counter.Error++;

                                    MenuController.Multiplier.SetActive(false);
                                    MenuController.GetMenu(MenuController.Index._FailureLevel).SetActive(true);
                                }
                                else if (status == Results.Status.Continue)
                                {
                                    Advertisements.ByRewarded(delegate (bool watched)
                                    {
                                        if (watched)
                                        {
                                            int rew = (int)(cash.qty / (float)SaveManager.factors.error);

                                            CyberManager.GetCurrency(ResourceCounter.currencyType, rew);

                                            Advertisements.Counter.Error++;

                                            MenuController.Multiplier.SetActive(false);
                                            MenuController.GetMenu(MenuController.Index._FailureLevel).SetActive(true);
                                        }
                                    });
                                }
                            }, cash.qty, SaveManager.factors.error);
                        });
                    #else
                     MenuController.GetMenu(MenuController.Index._FailureLevelAccount).SetActive(true);
                    #endif
                });
                
                break;
            }
        }
    }

    public bool ShowRateUs(Action callback)
    {
        if(callback == null) return false;

        int questions     = PlayerPrefs.GetInt("Chores." + global::Chores.RateUs, -1);
        int happy         = PlayerPrefs.GetInt("Chores." + global::Chores.RateUsHappy,     -1);

        if(questions == -1)
        {
            PlayerPrefs.SetInt("Chores." + global::Chores.RateUs, 0);

            return false;
        }

        if(questions == 1 || happy == -1)
        {
            PlayerPrefs.SetInt("Chores." + global::Chores.RateUs, 2);
            PlayerPrefs.SetInt("Chores." + global::Chores.RateUsHappy, 0);

            return false;
        }

        if(happy == 1)
        {
            return false;
        }

        bool showQuestion = questions == 2;
        bool showRate     = questions == 3 && happy == 0;
        
        int _lastTryAt = PlayerPrefs.GetInt("lastTryAt", 0);
        if(ObjectivesTracker.levels.GetLevel(ObjectivesTracker.LevelSet.Level, 0).Index + 1 < 8 || 
           DateTimeOffset.Now.ToUnixTimeSeconds() < _lastTryAt)
        {
            return false;
        }

        if(showQuestion)
        {
            MenuController.GetMenu(MenuController.Index._LikeGame).SetActive(true, callback);

            return true;
        }
        
        if (showRate)
        {
            #if GOOGLE_PLAY
                if(MenuController.GetMenu(MenuController.Index._RateUs) is MenuStore)
                {
                    if (MenuController.gpRate.IndexOf(MenuController.GetMenu(MenuController.Index._RateUs).name) != -1)
                    {
                        MenuController.GetMenu(MenuController.Index._RateUs).SetActive(true, callback);                          
                
                        PlayerPrefs.SetInt("lastTryAt", (int)DateTimeOffset.Now.AddDays(1).ToUnixTimeSeconds());
                        PlayerPrefs.Save();

                        return true;
                    }
                }
                else
                {
                    MenuController.GetMenu(MenuController.Index._RateUs).SetActive(true, callback);                          
                
                    PlayerPrefs.SetInt("lastTryAt", (int)DateTimeOffset.Now.AddDays(1).ToUnixTimeSeconds());
                    PlayerPrefs.Save();

                    return true;
                }
            #else
                MenuController.GetMenu(MenuController.Index._RateUs).SetActive(true, callback);                          
                
                PlayerPrefs.SetInt("lastTryAt", (int)DateTimeOffset.Now.AddDays(1).ToUnixTimeSeconds());
                PlayerPrefs.Save();

                return true;
            #endif
        }

        return false;
    }

    public void SetNextLevel()
    {
        foreach (var each in ObjectivesTracker.levels.levels)
        {
            if (!each.Second)
            {
                SceneLoader.Level = each.First;
                break;
            }
        }

        PlayerPrefs.SetInt("IsLobby", 0);

        LoadManager.LoadLevel(ObjectivesTracker.Level, LoadSceneMode.Additive);
    }

    #region STATIC_FUNCTIONS

    private void TweenTimeTo(float time, float duration = 0.25f, float delay = 0)
    {
        if (timeTween != null)
        {
            timeTween.Kill();
            timeTween = null;
        }

        timeTween = DOVirtual.Float(Time.timeScale, time, duration, delegate (float x)
        {
            SetTimeScale(x);
        })
        .SetDelay(delay * (Time.timeScale == 0 ? 1 : 0))
        .SetUpdate(true);
    }

    public static void SetTimeScale(float time)
    {
        foreach (var item in FindObjectsOfType<Animator>())
        {
            item.speed = time;
        }

        Time.timeScale = time;
    }

    public static void SetScale(float time)
    {
        FindObjectOfType<Gameplay>().TweenTimeTo(time, 0, 0);
    }

    public static void Pause()
    {
        previousTime = 1;

        if (Time.timeScale > 0)
        {
            previousTime = Time.timeScale;
        }

        FindObjectOfType<Gameplay>().TweenTimeTo(0, 0, 0);
    }

    public static void Unpause()
    {
        FindObjectOfType<Gameplay>().TweenTimeTo(previousTime, 0, 0);
    }

    private void OnApplicationPause(bool pause)
    {
        if(pause == true)
        {
            SaveManager.Save();
            #if ADVERTISEMENT
            Advertisements.SaveLimitFromFile();
            #endif
            GameResources.instance.SaveData();
        }
    }

    public static void ShowInterstitial(string name, int level)
    {
        #if ADVERTISEMENT
            Action showComplete = delegate
            {
                Advertisements.ByIntersticial(false, name, level);
            };

            Advertisements.ControlBy(SaveManager.factors.fullscreen, SETTINGS.MaximumFullscreenVideosPerDay.INTERSTICAL, Counter.FFLAG(Counter.Index.Interstitial, level), showComplete);
        #endif
    }

    public static void ShowRewarded(string name, Action<bool> onWatch)
    {
        #if ADVERTISEMENT
            Advertisements.ByRewarded(delegate (bool success)
            {
                if (success)
                {
                    PlayerPrefs.SetInt("RewardedVideoWatched", PlayerPrefs.GetInt("RewardedVideoWatched") + 1);
                }

                onWatch(success);
            }, name);
        #else
            onWatch(true);
        #endif
    }

    public static bool IsRewardedAvailable(string name)
    {
        #if ADVERTISEMENT
            return Advertisements.IsRewardedAvailable(name);
        #else
            return true;
        #endif
    }

    public static void DebugRestart()
    {
    }

    public static void Restart()
    {
        if(GameResources.instance.saves.customAds) return;

        FindObjectOfType<Gameplay>().DOKill();
        
        SceneFade.Fade(Color.white, 2, null);

        #if ADVERTISEMENT
        Action showComplete = delegate
        {
            MenuController.StartLoadingScreen(true);
        };

        Advertisements.ControlBy(SaveManager.factors.fullscreen, SETTINGS.MaximumFullscreenVideosPerDay.FAILURE, Counter.FFLAG(Counter.Index.Failure), showComplete);
        #endif
    }

    public static void RestartWithFade()
    {
        SceneFade.Fade(Color.white, 1, Gameplay.Restart);
    }

    public static void ShowBlack()
    {
        SceneFade.Fade(Color.black, 1, null);
    }

    public static void HideBlack()
    {
        SceneFade.Fade(Color.white, 1, null);
    }

    public static void ChangeScene(Color col, float damp)
    {
        Colors c1 = Colors.GetComponent(SceneLoader.Level);
        Colors c2 = Colors.GetComponent(SceneLoader.Level + 1);
        Color col1 = c1 != null ? c1.BackMesh : col;
        Color col2 = c2 != null ? c2.BackMesh : col;

        Color.RGBToHSV(col1, out float h, out float s, out float v);

        if (h >= 0.7638888f && h <= 0.8055568f)
        {
          RainManager.Instance.Hide();
          RainManager.Instance.mask.enabled = false;
        }
        if (h >= 0.6610216f && h <= 0.6827568f)
        {
          RainManager.Instance.objTopProp.SetActive(true);
        }
        else
        {
          RainManager.Instance.objTopProp.SetActive(false);
        }
        if (h >= 0.5412215f && h <= 0.5802216f)
        {
          RainManager.Instance.Hide();
          RainManager.Instance.mask.enabled = false;
        }
        if (h >= 0.76388f && h < 0.80555f)
        {
          RainManager.Instance.Hide();
          RainManager.Instance.mask.enabled = false;
        }
        if (h < 0.76388f)
        {
          GameObject gameObject = FindObjectOfType<Gameplay>().transform.Find("RainCanvas").GetChild(0).gameObject;
          gameObject.SetActive(true);
          gameObject.GetComponent<Image>().DOGradientColor(new Gradient
          {
            colorKeys = new GradientColorKey[]
            {
            new GradientColorKey
            {
                color = new Color(85 / 255f, 205 / 255f, 230 / 255f),
                time = 0
            },
            new GradientColorKey
            {
                color = new Color(125 / 255f, 215 / 255f, 220 / 255f),
                time = 1
            }
            }
          }, 5000);
        }
        if (h >= 0.1638217f && h <= 0.1999990f)
        {
          GameObject gameObject = FindObjectOfType<Gameplay>().transform.Find("RainCanvas").GetChild(0).gameObject;
          gameObject.SetActive(true);
          gameObject.GetComponent<Image>().DOGradientColor(new Gradient
          {
            colorKeys = new GradientColorKey[]
            {
            new GradientColorKey
            {
                color = new Color(215 / 255f, 185 / 255f, 155 / 255f),
                time = 0
            },
            new GradientColorKey
            {
                color = new Color(124 / 255f, 062 / 255f, 038 / 255f),
                time = 1
            }
            }
          }, 5000);
        }
    }

    public static void NextFrame(Action action)
    {
        FindObjectOfType<Gameplay>().StartCoroutine(NumerartorAction(action));
    }

    #endregion
}
