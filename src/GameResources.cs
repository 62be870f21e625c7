using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class GameResources : MonoBehaviour
{
    [Header("Prefabs")]
    [SerializeField] public GameObject blood;
    [SerializeField] public GameObject character;
    [SerializeField] public GameObject player;
    [SerializeField] public GameObject bullet;
    [SerializeField] public GameObject exitEffect;
    [SerializeField] public GameObject sfxCatcher;
    [SerializeField] public GameObject healthbar;

    [SerializeField] public GameObject cashPrefab;
    [SerializeField] public GameObject keyPrefab;
    [SerializeField] public GameObject gemPrefab;
    [SerializeField] public GameObject phonePrefab;
    [SerializeField] public GameObject glassShatter;
    [SerializeField] public GameObject defaultExplosion;

    [SerializeField] public GameObject keyAccessory;
    [SerializeField] public GameObject phoneAccessory;
    [SerializeField] public GameObject bulletHole;

    [SerializeField] public GameObject drone;

    [Header("Audio")]
    [SerializeField] public Sounds UiSounds = new Sounds();

    [Header("Assets")]
    [SerializeField] public IconMap upgradeIcons;

    [SerializeField] public LevelsData levels = new LevelsData();
    
    [SerializeField] public AccessoriesData headAccessories = new AccessoriesData();
    [SerializeField] public AccessoriesData bodyAccessories = new AccessoriesData();
    [SerializeField] public AccessoriesData handAccessories = new AccessoriesData();
    
    [SerializeField] public DistinctAccessoriesData distinctAccessories = new DistinctAccessoriesData();
    
    [SerializeField] public List<CharacterData> outfits = new List<CharacterData>();
    [SerializeField] public List<CharacterData> enemies = new List<CharacterData>();
    [SerializeField] public List<CharacterData> bosses = new List<CharacterData>();
    
    [SerializeField] public List<GunData> guns = new List<GunData>();
    
    private Dictionary<Outfits, OutfitCharacterData> outfitsMap;
    private Dictionary<Actors, ActorCharacterData> actorsMap;
    private Dictionary<Bosses, BossCharacterData> bossMap;
    
    private Dictionary<Character.Accessories, List<AccessoriesData.Data>> accessoryMap;
    private Dictionary<Gun.Type, GunData> gunsMap;

    public AttachmentsData attachmentsData;

    public SpriteMap spriteMap = new SpriteMap();

    public SaveList saves = new SaveList();

    private const string REMOTE_CONFIG = "SayKit/config";
    public SayKitGameConfig remoteConfig = new SayKitGameConfig();

#if ADVERTISEMENT
    public CounterList counts = new CounterList();
#endif

    [Header("Default Designs")]
    [SerializeField] public OutfitDesign defaultOutfit;
    [Header("Default Actor")]
    [SerializeField] public ActorDesign defaultActor;

    public AttachmentsData.Data GetAttachment(string id)
    {
        return attachmentsData.data.Find(x => x.id == id);
    }

    public AttachmentsData.Data GetAttachment(Gun.Type gun, Upgrade.Type type)
    {
        return attachmentsData.data.Find(x => x.supportedGun == gun && x.upgrade.type == type);
    }

    public OutfitCharacterData GetOutfit(Outfits outfit)
    {
        return outfitsMap.ContainsKey(outfit) ? outfitsMap[outfit] : outfitsMap[Outfits.Default];
    }

    public ActorCharacterData GetActor(Actors actorOutfit)
    {
        return actorsMap.ContainsKey(actorOutfit) ? actorsMap[actorOutfit] : actorsMap[Actors.Tucker];
    }

    public BossCharacterData GetBoss(Bosses outfit)
    {
        return bossMap.ContainsKey(outfit) ? bossMap[outfit] : bossMap[Bosses.YellowBoss];
    }
    
    public AccessoriesData.Data GetAccessory(Character.Accessories bones, int index)
    {
        return accessoryMap[bones][index];
    }

    public DistinctAccessoriesData.Data GetDistinct(int index)
    {
        return distinctAccessories.accessories[index];
    }

    public GunData GetGunData(Gun.Type type)
    {
        if(!gunsMap.ContainsKey(type))
        {
            Debug.LogException(new System.Exception());
        }

        return gunsMap[type];
    }

    public GameObject GetGun(Gun.Type type)
    {
        return guns.Find(x => x.type == type)?.gun.gameObject;
    }

    public List<GunData> GetGunsFromCategory(Gun.Category category)
    {
        return guns.FindAll(x => x.category == category);
    }

    private void Awake()
    {
        The.Resources = this;
        The.UISounds = UiSounds;
        Var.LoadGame();

        #if ADVERTISEMENT
            this.gameObject.AddComponent<Advertisements>();
        #endif

        outfitsMap = new Dictionary<Outfits, OutfitCharacterData>();
        actorsMap = new Dictionary<Actors, ActorCharacterData>();
        accessoryMap = new Dictionary<Character.Accessories, List<AccessoriesData.Data>>();
        bossMap = new Dictionary<Bosses, BossCharacterData>();
        gunsMap = new Dictionary<Gun.Type, GunData>();

        foreach (var each in outfits)
        {
            if(outfitsMap.ContainsKey((each as OutfitCharacterData).type))
            {
                continue;
            }

            outfitsMap.Add((each as OutfitCharacterData).type, each as OutfitCharacterData);
        }

        foreach(var each in enemies)
        {
            if(actorsMap.ContainsKey((each as ActorCharacterData).type))
            {
                continue;
            }

            actorsMap.Add((each as ActorCharacterData).type, each as ActorCharacterData);
        }
        
        foreach(var each in bosses)
        {
            if(bossMap.ContainsKey((each as BossCharacterData).type))
            {
                continue;
            }

            bossMap.Add((each as BossCharacterData).type, each as BossCharacterData);
        }

        foreach (var each in guns)
        {
            if(gunsMap.ContainsKey(each.type))
            {
                continue;
            }

            gunsMap.Add(each.type, each);
        }

        accessoryMap.Add(Character.Accessories.Head, headAccessories.accessories);
        accessoryMap.Add(Character.Accessories.Body, bodyAccessories.accessories);
        accessoryMap.Add(Character.Accessories.Hand, handAccessories.accessories);
        
        Application.targetFrameRate = 60;
        Application.runInBackground = true;

        QualitySettings.vSyncCount             = 0;

        this.StartCoroutine(InitRemoteSettings());
    }

    /// <summary>
    /// Reads the remote config (SayKit's game config, served as JSON at REMOTE_CONFIG) into
    /// remoteConfig a frame after start; without one the defaults stay.
    /// </summary>
    private IEnumerator InitRemoteSettings()
    {
        yield return null;

        TextAsset config = Resources.Load<TextAsset>(REMOTE_CONFIG);
        if (config != null)
        {
            remoteConfig = JsonUtility.FromJson<SayKitGameConfig>(config.text);
        }
    }

    public void SaveData()
    {
#if ADVERTISEMENT
        SaveList data = saves;
        data.counts = counts.data;

        List<(string, string)> list = data.ToSerialize();
        StringBuilder sb = new StringBuilder();
        foreach ((string name, string value) each in list)
        {
            if (each.name.Contains("versio")) continue;
            
            sb.Append($"#{each.name}/{each.value}");
        }
        SaveManager.SaveData(MemoryMonitor.Path(Advertisements.Counter.NAME), sb.ToString());
#endif
    }

    public void SetupQualitySettings()
    {
        int qualitySettingsIndex = GetQualitySettingsIndexForDevice();
        QualitySettings.SetQualityLevel(qualitySettingsIndex, true);

        if (Var.save.settings.quality_enabled)
        {
            Camera.main.backgroundColor = new Color(0, 0, 0, 0);
            Camera.main.orthographicSize = 7.3f;
        }
        else
        {
            Camera.main.backgroundColor = new Color(0.13f, 0.18f, 0.22f, 1);
            Camera.main.orthographicSize = 5.8f;
        }
    }
    
    /*
         * Quality Level
         * 0 = Low Quality
         * 1 = Medium Quality
         * 2 = High Quality
         * @returns -1 When the device is not defined
         */
    private int GetQualitySettingsIndexForDevice()
    {
        int iOSVersion = -1;
        string phoneArch = SystemInfo.processorType;
        
#if UNITY_ANDROID
        if (phoneArch.Contains("Adreno"))
        {
            var soc = phoneArch.Substring(7);
            if(soc[0] > '1' && soc[1] > '2' && soc[2] > '0')
                return 2;

            if(soc[0] > '0' && soc[1] > '4' && soc[2] > '0')
                return 1;
            
            return 0;
        }

#elif UNITY_IOS || UNITY_IPHONE

        string[] osVersion = SystemInfo.operatingSystem.Split(' ');
        string[] versionComponents = osVersion[1].Split(".");

        int majorVersion = 0;
        // A one-digit chip ("Apple A9", "Apple M1") is padded, so its two characters read "9 ".
        if (phoneArch.Substring(7, 1) == "i" || (phoneArch + " ").Substring(7, 2) == "ii")
        {
            majorVersion = int.Parse(phoneArch.Substring(7, 2).ToCharArray()[0].ToString());
        }
        else
        {
            majorVersion = int.Parse((phoneArch + " ").Substring(7, 2));
        }

        if (majorVersion == 8 || (phoneArch == "Apple A9" && (
            SystemInfo.deviceModel.Contains("iPhone") ||
            SystemInfo.deviceModel.Contains("iPad")
        )))
        {
            return 0;
        }

        if ((phoneArch == "Apple M2 Pro")
            || (phoneArch == "Apple M1 Pro")
            || (phoneArch == "Apple M2 Max")
            || (phoneArch == "Apple M1 Max")
            || (phoneArch == "Apple M2 Ultra")
            || (phoneArch == "Apple M1 Ultra")
            || (phoneArch == "Apple M2")
            || (phoneArch == "Apple M1")
            || (phoneArch == "Apple A10 Fusion")
            || ((versionComponents[0] == "16" && majorVersion >= 8) 
            && (
                SystemInfo.deviceModel.Contains("iPhone") ||
                SystemInfo.deviceModel.Contains("iPad")
        )))
        {
            return 2;
        }

        if ((phoneArch == "Apple A12")
            || (
                versionComponents[0] == "15"
                || (versionComponents[0] == "16" && majorVersion >= 7)
            ) && (
                SystemInfo.deviceModel.Contains("iPhone") ||
                SystemInfo.deviceModel.Contains("iPad")
        ))
        {
            return 0;
        }
#endif
        return -1;
    }
}
