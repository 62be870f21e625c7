using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.Serialization;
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
    private UIGameplay uigameplay;

    [Header("Save")]
    public SaveData save;
    public TextAsset saveFile;
    const string DATA_SAVE = "debug_data";

    [System.Serializable]
    public class KeyAction
    {
        public KeyCode press;
        public KeyCode hold;
        public KeyCode holdToPlay;
        public UnityEvent action;
    }

    /// <summary>
    /// LoadSave replaces savedData from saveFile, and OverrideSave writes it under "debug_data".
    /// </summary>
    public void LoadSave() { save.savedData = Serializer.PopEntireDataUsingFile<PlayerData>(saveFile); }
    public void OverrideSave() { Serializer.SaveObject(DATA_SAVE, save.savedData); }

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

    public void Cancel() { gameplay.OnCancelAction(); }
    public void ToDefault() { gameplay.SetCameraToBasicFPS(); }
    public void ToThird() { gameplay.ChangeViewPoint(); }

    public void AddCharacters()
    {
        // Gameplay.cs
        for (var i = 0; i < charactersToAdd; i++)
        {
            // If no outfit is left, add stays null and CreateCharacter gets null.
            var outfits = PlayerCharsObject.GetDataAvailableFor(CharacterData.Type.Outfit).FindAll(c => c.type != Outfits.Clothes);
            OutfitCharacterData add = null;
            if (outfits.Count > 0)
            {

                add = outfits[UnityEngine.Random.Range(0, outfits.Count)];
                var attempts = 0;

                // After 50 rerolls a locked outfit can still be used.
                while (add.isLocked && attempts < 50)
                {
                    add = outfits[UnityEngine.Random.Range(0, outfits.Count)];
                    attempts++;
                }

            }

            TrueGame.Instance.CreateCharacter(add);
        }
    }
    public void Restart()
    {
        GameplayController.Instance.Restart();
    }
    public void ShowGemChestRoom()
    {
    }
    public void Next() { gameplay.NextForum(); }
    public void PrintAllActions()
    {
        for (var i = 0; i < actions.Count; i++)
        {
            if(actions[i].press != KeyCode.None)
                Debug.Log(actions[i].action.GetPersistentMethodName(i) + " can be activated by KeyCode: " + actions[i].press);

            if (actions[i].hold != KeyCode.None)
                Debug.Log(actions[i].action.GetPersistentMethodName(i) + " can be activated by hold KeyCode: " + actions[i].hold);

            if (actions[i].holdToPlay != KeyCode.None)
                Debug.Log(actions[i].action.GetPersistentMethodName(i) + " can be activated by playerRigidbody KeyCode: " + actions[i].holdToPlay);
        }
    }

    public void UnlockSkins()
    {
        foreach (var gun in AssetTable.GunData)
        {
            // Only the first skin of each gun is unlocked, and guns with no skins are skipped.
            if (gun.skins.length > 0)
                save.savedData.totalcharacters.UnlockSkin(gun.skins[0].id);
        }
    }

    public void Previous() { gameplay.PreviousForum(); }

    public void OpenUpgrades()
    {
    }
    public void ShowDrone()
    {
    }
    public void OpenSettings()
    {
    }
    public void SetTime(float time)
    {
        // Overwrites the total, it does not add to it.
        save.savedData.playedAccumative = time;
    }
    public void ToggleAdAvailability()
    {
        debugAdAvailable = !debugAdAvailable;
    }

    public void WinGame()
    {
    }

    public void AddMoney()
    {
        // Adds 200 per call.
        save.savedData.totalcharacters.moneyPoints += 200;
    }

    public void NextWorld()
    {
        WorldsData.Setup setup = Debugger.Instance.save.savedData.setup;

        // Marks the current world completed up to one past its boss value.
        setup.worlds[TrueGame.Instance.levelData.GetCurrentWorldIndex()].completed = setup.worlds[TrueGame.Instance.levelData.GetCurrentWorldIndex()].boss + 1;

        int passed = 0;
        WorldsData.WorldData values = setup.worlds[TrueGame.Instance.levelData.GetCurrentWorldIndex()];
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
    }
    public void ShowInventory()
    {
    }

    public void UnlockGuns()
    {
        // Works on a copy and assigns it back whole after every pool key is unlocked.
        var temp = new PlayerData.PowerUps(save.savedData.powerups);
        foreach (var weapon in WeaponsDataManager.Instance.pool.powerups)
        {
            temp.UnlockPowerUp(weapon.Key);
        }
        save.savedData.powerups = temp;
    }

    public void UnlockNextGun()
    {
    }
    public static void PrintList(System.Collections.IEnumerable values)
    {
        foreach (var value in values)
            Debug.Log(value);
    }
}
