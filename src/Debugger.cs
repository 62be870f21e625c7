using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public partial class Debugger : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the newest instance replaces any earlier one.
    /// </summary>
    public static Debugger Instance;

    public bool debugEnabled;
    public bool debugAdAvailable;
    [HideInInspector]
    public int charactersToAdd;
    [SerializeField]
    private List<KeyAction> actions;

    [Header("Nav")]
    [SerializeField]
    private Gameplay gameplay;
    [SerializeField]
    private UIPanel uigameplay;

    [SerializeField]
    private DebugUI menu;

    [Header("Save")]
    public SaveData save;
    public TextAsset saveFile;
    const string DATA_SAVE = "debug_data";
    public WorldsData.Setup setup;

    [System.Serializable]
    public class KeyAction
    {
        public KeyCode press;
        public KeyCode hold;
        public KeyCode holdToPlay;
        public UnityEvent action;
    }

    /// <summary>
    /// LoadSave replaces save from saveFile, and OverrideSave writes it under "debug_data".
    /// </summary>
    public void LoadSave() { Var.ParseJson<SaveData>(saveFile.text, (success, data) => save = data); }
    public void OverrideSave() { Var.SaveData(save, DATA_SAVE); }

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
            return;
        }

        // Destroys only the old component. After Instance is cleared, the recursive call takes the
        // first branch and makes this one the instance.
        Destroy(Instance);
        Instance = null;
        Awake();
    }

    private void Start()
    {
        // The actions work on the game's own save.
        save = Var.save;
    }

    private void Update()
    {
        if (!debugEnabled) return;
        foreach (var each in actions)
        {
            // press fires on the key's first frame; hold and holdToPlay fire every frame the key is held.
            if (Input.GetKeyDown(each.press) || Input.GetKey(each.hold) || Input.GetKey(each.holdToPlay))
                each.action.Invoke();
        }
    }

    /// <summary>
    /// A debug menu option under its tab: the label shows the value, a click on it runs onClick, the sides onLeft and onRight.
    /// </summary>
    public void AddOptionWithTab(string tab, string option, string value, UnityAction onClick, UnityAction onLeft, UnityAction onRight)
    {
        menu.AddOption(tab + "/" + option + ": " + value, onClick, onLeft, onRight);
    }

    public void Cancel() { gameplay.OnCancelAction(); }
    public void ToDefault() { gameplay.SetCameraToBasicFPS(); }
    public void ToThird() { gameplay.ChangeViewPoint(); }

    public void Restart()
    {
        Gameplay.Restart();
    }
    public void ShowGemChestRoom()
    {
        UIController.Get.Show(UI.GemChestRoom);
    }
    public void Next() { gameplay.NextLevel(); }
    public void PrintAllActions()
    {
        for (var i = 0; i < actions.Count; i++)
        {
            if(actions[i].press != KeyCode.None)
                Debug.Log(actions[i].action.GetPersistentMethodName(0) + " can be activated by KeyCode: " + actions[i].press);

            if (actions[i].hold != KeyCode.None)
                Debug.Log(actions[i].action.GetPersistentMethodName(0) + " can be activated by hold KeyCode: " + actions[i].hold);

            if (actions[i].holdToPlay != KeyCode.None)
                Debug.Log(actions[i].action.GetPersistentMethodName(0) + " can be activated by playerRigidbody KeyCode: " + actions[i].holdToPlay);
        }
    }

    public void Previous() { gameplay.PreviousLevel(); }

    public void UnlockSkins()
    {
        foreach (var gun in The.Resources.guns)
        {
            // Only the first skin of each gun is unlocked, and guns with no skins are skipped.
            if (gun.skins.skins.Count > 0)
                save.arsenal.guns.Find(x => x.type == gun.type).skins.Add(0);
        }
    }


    public void OpenUpgrades()
    {
        UIController.Get.Show(UI.Upgrades);
    }
    public void ShowDrone()
    {
        // The drone comes in over a living enemy and follows it, as a level's drone does.
        Enemy enemy = FindObjectsOfType<Enemy>().First(e => e.IsAlive());
        Instantiate(The.Resources.drone, enemy.transform.position + The.Resources.drone.transform.position, Quaternion.identity).GetComponent<Drone>().AttachTo(enemy);
    }
    public void OpenSettings()
    {
        UIController.Get.Show(UI.Settings);
    }
    public void SetTime(float time)
    {
        Time.timeScale = time;
    }
    public void ToggleAdAvailability()
    {
        debugAdAvailable = !debugAdAvailable;
    }

    public void WinGame()
    {
        GameEvents.onGameStatusChanged(ObjectivesTracker.Status.Win, default(ObjectivesTracker.StatusData));
    }

    public void AddMoney()
    {
        // Adds 200 per call.
        save.AddCash(200);
    }

    public void NextWorld()
    {
        // Marks the current world completed up to one past its boss value.
        setup.worlds[save.world.current_world].completed = setup.worlds[save.world.current_world].boss + 1;

        int passed = 0;
        WorldsData.WorldData values = setup.worlds[save.world.current_world];
        // Counts only the first five board entries, so board.levels needs at least five.
        for (var i = 0; i < 5; i++)
        {
            if (values.board.levels[i])
                passed++;
        }
        values.board.passed = passed;
    }

    public void TryToLoadAuto ()
    {
        // Only loads the world but does not make special checkings i.e explosive or sniper levels
        setup.SetCustomLevel_Auto(setup.custom_world, setup.custom_stage);
    }

    public void TryToLoadExplosive()
    {
        setup.SetCustomLevel_Explosive(setup.custom_stage);
    }

    public void TryToLoadShortSniper()
    {
        setup.SetCustomLevel_Sniper(setup.custom_stage, false);
    }

    public void TryToLoadLongSniper()
    {
        setup.SetCustomLevel_Sniper(setup.custom_stage, true);
    }

    public void ResetLoad()
    {
        setup.ResetCustomLevel();
    }
    public void ShowChestRoom()
    {
        UIController.Get.Show(UI.ChestRoom);
    }
    public void ShowInventory()
    {
        UIController.Get.Show(UI.Inventory);
    }

    public void UnlockGuns()
    {
        foreach (var gun in save.arsenal.guns)
        {
            gun.unlocked = true;
        }
    }

    public void UnlockNextGun()
    {
        Gun.Type next = Var.GetNextUnlockableGun();
        GunSave gun = save.arsenal.guns.Find(x => x.type == next);
        if (gun == null)
        {
            save.arsenal.guns.Add(new GunSave { type = next, unlocked = true, attachments = new List<string>(), skins = new List<int>(), unlocked_parts = new List<int>() });
        }
        else
        {
            gun.unlocked = true;
        }
    }
    public static void PrintList(System.Collections.IEnumerable values)
    {
        foreach (var value in values)
            Debug.Log(value);
    }
}
