using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using DG.Tweening;
using System;
using System.Collections;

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
        The.Gameplay = this;
    }

    /// <summary>
    /// Finds the scene's managers and starts loading the level.
    /// </summary>
    private void Start()
    {
        _controls = FindObjectOfType<Controls>();
        _director = FindObjectOfType<AIDirector>();
        _world = FindObjectOfType<World>();

        OnGameStart();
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
            OnGameStatusChanged(ObjectivesTracker.Status.None, s);
        }
    }

    private void Update()
    {
        // A pause (time stopped) is left as it is until it ends: no slow motion, no game update.
        if (Time.timeScale == 0) return;

        if (_gameRunning)
        {
            // A kill or an explosion slows time down; it recovers to normal within a second.
            _slowdownTime = Mathf.MoveTowards(_slowdownTime, 1, Time.unscaledDeltaTime);
            Time.timeScale = _slowdownTime;

            _director.GameUpdate(Time.deltaTime);
            _controls.GameUpdate(Time.deltaTime);
        }
        else
        {
            Time.timeScale = 1;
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
        CinemaCameraController.onCamChange += OnCamChange;

        GameEvents.onActorKilled += OnActorKilled;
        GameEvents.onExplosion += OnExplosion;

        GameEvents.onPlayerCreated += OnPlayerCreation;

        GameEvents.onGameStatusChanged += OnGameStatusChanged;
    }
    
    private void OnDisable()
    {
        CinemaCameraController.onCamChange -= OnCamChange;

        GameEvents.onActorKilled -= OnActorKilled;
        GameEvents.onExplosion -= OnExplosion;

        GameEvents.onPlayerCreated -= OnPlayerCreation;

        GameEvents.onGameStatusChanged -= OnGameStatusChanged;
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
        _player = player;
    }

    private void OnGameStart()
    {
        _gameReady = true;

        UIController.Get.Show(UI.Loading);

        _world.Initialize(_director);
        _world.Load(OnLevelLoaded);
        // The level is instantiated by the time Load returns, and its player's camera needs the
        // config before the level reports itself loaded.
        The.Camera.Initialize(_world.GetConfig());
    }

    private void OnGameStatusChanged(ObjectivesTracker.Status status, ObjectivesTracker.StatusData data)
    {
        _status = status;

        switch (status)
        {
            // No outcome yet: the level is loaded and the game runs.
            case ObjectivesTracker.Status.None:
                UIController.Get.Hide(UI.Loading);
                UIController.Get.Show(UI.Gameplay);
                UIController.Get.Show(UI.Objectives);

                _controls.Initialize(_world);
                _director.StartAI();

                _slowdownTime = 1;
                _gameRunning = true;
                GameEvents.onGameReady();
                break;
            case ObjectivesTracker.Status.Win:
            {
                _gameRunning = false;

                Var.completedLevelInfo = _world.Info;
                // The level's cash is saved with the move to the next level.
                Var.save.AddCash(UILevelCompleted.GetReward());
                Var.NextLevel(_world.Info);

                UIFader.Instance.Fade(Color.white, 1.5f, delegate
                {
                    UIController.Get.Show(UI.LevelCompleted);
                });
                
                The.Resources.SaveData();
                break;
            }
            default:
            {
                _gameRunning = false;

                UIFader.Instance.Fade(Color.white, 1, delegate
                {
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
                     UIController.Get.ShowAndReturn<UILevelFailed>(UI.LevelFailed).SetReason(status);
                    #endif
                });
                
                break;
            }
        }
    }

    public bool ShowRateUs(Action callback)
    {
        if(callback == null) return false;

        int questions     = PlayerPrefs.GetInt("Chores.RateUs", -1);
        int happy         = PlayerPrefs.GetInt("Chores.RateUsHappy",     -1);

        if(questions == -1)
        {
            PlayerPrefs.SetInt("Chores.RateUs", 0);

            return false;
        }

        if(questions == 1 || happy == -1)
        {
            PlayerPrefs.SetInt("Chores.RateUs", 2);
            PlayerPrefs.SetInt("Chores.RateUsHappy", 0);

            return false;
        }

        if(happy == 1)
        {
            return false;
        }

        bool showQuestion = questions == 2;
        bool showRate     = questions == 3 && happy == 0;
        
        int _lastTryAt = PlayerPrefs.GetInt("lastTryAt", 0);
        if(Var.save.level + 1 < 8 || 
           DateTimeOffset.Now.ToUnixTimeSeconds() < _lastTryAt)
        {
            return false;
        }

        if(showQuestion)
        {
            UIController.Get.Show(UI.RateUs);
            callback();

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
                UIController.Get.Show(UI.RateUs);
                callback();
                
                PlayerPrefs.SetInt("lastTryAt", (int)DateTimeOffset.Now.AddDays(1).ToUnixTimeSeconds());
                PlayerPrefs.Save();

                return true;
            #endif
        }

        return false;
    }

    /// <summary>
    /// Debug: drops the current zoom or hold, as the cancel gesture does.
    /// </summary>
    public void OnCancelAction()
    {
        _controls.SetFocus(Focus.Cancel);
    }

    /// <summary>
    /// Debug: back to the default shot.
    /// </summary>
    public void SetCameraToBasicFPS()
    {
        The.Camera.ChangeCam(Cameras.DefaultShot);
    }

    /// <summary>
    /// Debug: switches between the first-person shot and the default one.
    /// </summary>
    public void ChangeViewPoint()
    {
        The.Camera.ChangeCam(The.Camera.GetCurrentCamType() == Cameras.FirstPerson ? Cameras.DefaultShot : Cameras.FirstPerson);
    }

    /// <summary>
    /// Debug: skips to the next level.
    /// </summary>
    public void NextLevel()
    {
        Var.save.NextLevel();
        SetNextLevel();
    }

    /// <summary>
    /// Debug: goes back one level within the current world.
    /// </summary>
    public void PreviousLevel()
    {
        Var.save.level = Mathf.Max(1, Var.save.level - 1);
        Var.save.world.current_world_index = Mathf.Max(0, Var.save.world.current_world_index - 1);
        SetNextLevel();
    }

    /// <summary>
    /// The save already points at the next level, so reloading the scene plays it.
    /// </summary>
    public static void SetNextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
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
            Var.SaveGame();
            #if ADVERTISEMENT
            Advertisements.SaveLimitFromFile();
            #endif
            The.Resources.SaveData();
        }
    }

    /// <summary>
    /// True when an interstitial was asked for; built without ads, none is shown.
    /// </summary>
    public static bool ShowInterstitial(string name, int level)
    {
        #if ADVERTISEMENT
            Action showComplete = delegate
            {
                Advertisements.ByIntersticial(false, name, level);
            };

            Advertisements.ControlBy(SaveManager.factors.fullscreen, SETTINGS.MaximumFullscreenVideosPerDay.INTERSTICAL, Counter.FFLAG(Counter.Index.Interstitial, level), showComplete);
            return true;
        #else
            return false;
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

    /// <summary>
    /// Restarts at once, without the fade and the ad check.
    /// </summary>
    public static void DebugRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public static void Restart()
    {
        if(The.Resources.saves.customAds) return;

        FindObjectOfType<Gameplay>().DOKill();
        
        UIFader.Instance.Fade(Color.white, 2, null);
        // Every level type restarts by reloading the scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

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
        UIFader.Instance.Fade(Color.white, 1, Gameplay.Restart);
    }

    public static void ShowBlack()
    {
        UIFader.Instance.Fade(Color.black, 1, null);
    }

    public static void HideBlack()
    {
        UIFader.Instance.Fade(Color.white, 1, null);
    }

    public static void ChangeScene(Color col, float damp)
    {
        // The rain layer is the RainCanvas under Gameplay: its first child tints the sky, TopProp
        // hangs over the top of the screen.
        Transform rain = FindObjectOfType<Gameplay>().transform.Find("RainCanvas");

        Color.RGBToHSV(col, out float h, out float s, out float v);

        if (h >= 0.7638888f && h <= 0.8055568f)
        {
          rain.GetChild(0).gameObject.SetActive(false);
        }
        if (h >= 0.6610216f && h <= 0.6827568f)
        {
          rain.Find("TopProp").gameObject.SetActive(true);
        }
        else
        {
          rain.Find("TopProp").gameObject.SetActive(false);
        }
        if (h >= 0.5412215f && h <= 0.5802216f)
        {
          rain.GetChild(0).gameObject.SetActive(false);
        }
        if (h >= 0.76388f && h < 0.80555f)
        {
          rain.GetChild(0).gameObject.SetActive(false);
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
        FindObjectOfType<Gameplay>().StartCoroutine(EnumeratorAction(action));
    }

    private static IEnumerator EnumeratorAction(Action action)
    {
        yield return null;
        action();
    }

    #endregion
}
