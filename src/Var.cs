using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Purchasing.Security;

public class Var
{
	private const string save_game = "save_game";
	public static SaveData save;
	public static UpgradesMinMax upgradeMinMax;
	public static World.LevelInfo completedLevelInfo;
	
	public static void SaveGame()
	{
		SaveData( save, save_game );
	}

	public static void LoadGame()
	{
		LoadData<SaveData>( save_game, ( success, data ) => {
			checks.ResetGameDataState();
			
			if( success ) {
				Debug.LogFormat( "Loaded game: {0}", data );
				save = data;
				return;
			}

			if( save == null ) InitDefaultData();
		} );
	}

	private static void InitDefaultData()
	{
		UnityEngine.Debug.Log( "Init game save" );
		
		save = new SaveData();
		
		var mode = new ModeData();
		for( int j = 0; j < enum_<ShootingMode.Type>.Count; j++ ) {
			mode.uniqueLevelsCompleted.Add( new List<string>() );
			mode.maxRankLevelUnlockedPerWorld.Add( new bint( 0 ) );
			mode.categoryWorldOnActive.Add( 0 );
		}
		
		var worldCat = new WorldPerCategory();
		for( int j = 0; j < enum_<Gun.Category>.Count; j++ )
			worldCat.catWorld.Add( new bint( 0 ) );

		for( int i = 0; i < enum_<ShootingMode.Type>.Count; i++ ) {
			mode.maxWorldUnlockedPerCategory.Add( (WorldPerCategory)worldCat.Clone() );
		}

		save.modeData = mode;
		
		var gunData = new GunData();
		// includes the default weapon
		gunData.unlocked.Add( Gun.Type.Pistol );
		
		for( int i = 0; i < enum_<Gun.Type>.Count; i++ )
		{
			gunData.killsCount.Add( new bint( 0 ) );
			gunData.skinAvailable.Add( new List<int>() );
		}

		save.gunData = gunData;

		UpgradesData upgradesData = new UpgradesData();
		for( int i = 0; i < enum_<Gun.Type>.Count; i++ ) 
		{
			var ug = new UpgradesData.GunUpgrade();
			
			for( int j = 0; j < enum_<Upgrade.Type>.Count; j++ ) {
				ug.unlockedUpgrades.Add( new bint( 0 ) );
			}

			upgradesData.allUpgrades.Add( ug );
		}

		save.upgradesData = upgradesData;
		
		var currencyData = new CurrencyData();

		for( int i = 0; i < enum_<CurrencyType.Type>.Count; i++ ) {
			currencyData.data.Add( 0 );
		}

		save.currencyData = currencyData;

		save.levelData = new LevelData();

		var checklist = new Checklist();
		for( int i = 0; i < enum_<CountTargetType.Type>.Count; i++ ) {
			var hc = new HudChecklist();
			for( int j = 0; j < enum_<Checklist.Type>.Count; j++ ) {
				var card         = new CheckCard();
				card.countTarget = i;
				card.count       = 0;
				card.max         = 1;

				var chest = new ChestRewardType();
				chest.currency.type = (CurrencyType.Type)UnityEngine.Random.Range( 0, 1 );

				card.rewardChest = chest;
				if( Application.isEditor ) {
					card.id = "TestChecklistEditor" + j + i;
				} else {
					card.id = "TestChecklist" + j + i;
				}
				
				hc.cards.Add( card );
			}
			
			checklist.list.Add( hc );
		}
		

		for( int i = 0; i < enum_<checks.Kind>.Count; i++ ) {
			checklist.currentKillsByType.Add( 0 );
		}
		
		save.checklistData = new ChecklistData() { list = checklist };
		
		var chestRoom = new GemChestRoomState();
		foreach( ChestIcon.ChestType chestType in Enum.GetValues( typeof( ChestIcon.ChestType ) ) ) {
			chestRoom.chestTypeData.Add( chestType, new List<GemChestRoomState.ChestData>() );
		}
		
		save.gunChestState = chestRoom;
	}
	
	private static void CalculateWorldFromLevel( int worldCount )
	{
	}

	public static int CheckWorldMax( int max )
	{
		if( save.modeData.currentMaxWorld >= World.Type.C_missionGD_animals ) {
			for( int c = 0; c < enum_<Gun.Category>.Count; c++ ) {
				for( int m = 0; m < enum_<ShootingMode.Type>.Count; m++ ) {
					save.modeData.maxWorldUnlockedPerCategory[m].catWorld[c].val = (int)World.Type.U_maploadout;
				}
			}

			save.modeData.maxRankLevelUnlockedPerWorld = new List<bint>();

			for( int j = 0; j < enum_<ShootingMode.Type>.Count; j++ ) {
				save.modeData.uniqueLevelsCompleted.Add( new List<string>() );
				save.modeData.maxRankLevelUnlockedPerWorld.Add( new bint( (int)World.Type.U_maploadout ) );
				save.modeData.categoryWorldOnActive.Add( 0 );
			}

			World.Type mapBackup = save.modeData.currentMaxWorld;
			save.modeData.currentMaxWorld = World.Type.C_missionGD_animals;

			return (int)mapBackup;
		}

		int maxRank = save.modeData.maxRankLevelUnlockedPerWorld[(int)save.currentMode].val;
		if( maxRank > max ) {
			save.modeData.currentMaxWorld = (World.Type)maxRank;
			return maxRank;
		}

		if( save.modeData.currentMaxWorld > World.Type.M4_modern_A )
			max = save.modeData.maxRankLevelUnlockedPerWorld[(int)save.currentMode].val;

		return max;
	}

	public static Gun.Type GetDefaultFromCategory( Gun.Category cat )
	{
		switch( cat ) {
			case Gun.Category.Melee: return Gun.Type.Ninja;
			case Gun.Category.Pistol: return Gun.Type.Pistol;
			case Gun.Category.Rifle: return Gun.Type.M4A4;
			case Gun.Category.Shot: return Gun.Type.SPAS12;
			case Gun.Category.Sniper: return Gun.Type.Sniper_50;
			case Gun.Category.SMG: return Gun.Type.MP5;
		}

		Debug.LogErrorFormat( "Wrong category for default: {0}. Default to rifle", cat );
		return Gun.Type.M4A4;
	}

	public static void SaveData( object data, string name )
	{
		string filepath = Application.persistentDataPath + "/" + name + ".bin";
		byte[] buffer = SerializationUtility.SerializeValue(data, DataFormat.JSON);
		File.WriteAllBytes(filepath, buffer);
	}
	
	public static void LoadData<T>( string name, Action<bool, T> callback )
	{
		try {
			string filepath = Application.persistentDataPath + "/" + name + ".bin";
			
			if( File.Exists( filepath ) ) {
				var buffer = File.ReadAllBytes( filepath );
				
#if UNITY_EDITOR
				ParseJson<T>( Encoding.UTF8.GetString( buffer ), ( success, t ) =>
					Debug.LogFormat( "File: {0} at {1} | success: {2}", t, filepath,
						success ) ); 
#endif

				T data = SerializationUtility.DeserializeValue<T>(buffer, DataFormat.JSON);
				callback( true, data );
			} else {
				callback( false, default(T) );
			}
		} catch( Exception ex ) {
			Debug.LogErrorFormat( "{0} | Couldn't load data {1}", name, ex );
			callback( false, default(T) );
		}
	}
	
	public static bool IsMobile()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer ||
		       Application.platform == RuntimePlatform.Android;
	}

	public static UISkinUnlocked.SkinConfig GetSkinConfig()
	{
		var shootingMode = compass.Get<ShootingMode.Result>();
		var gunSkin = hud.I.garage.skins.list.
			FirstOrDefault( x => x.data.id == ( (int)shootingMode.data.gunData.gun.GetGun().type ).ToString() );
		var result = hud.I.garage.skins.skins.Find( x => x.view.primaryWeaponSkinId == ( (int)shootingMode.data.gunData.skin.type ).ToString() );

		if( result != null ) return result;

		return gunSkin;
	}

	public static void ResizeGameObjectForUI( GameObject go, Transform scaleParent, float z, float maxScale = 500.0f,
		float maxSizeX = 0.175f, float maxSizeY = 0.125f )
	{
		if( go == null ) return;

		var rts = go.GetComponentsInChildren<RectTransform>();
		var bounds = new Bounds();
		var points = new Vector3[4];
		foreach( var rt in rts ) {
			rt.GetWorldCorners( points );
			foreach( var t in points ) {
				var screenpoint = scaleParent.InverseTransformPoint( t );
				screenpoint.z = 0.0f;
				scaleParent.position = Camera.main.WorldToScreenPoint(
					Camera.main.ViewportToWorldPoint( Camera.main.WorldToViewportPoint( t ) ) + Vector3.forward * z );

				if( bounds.size == Vector3.zero ) bounds = new Bounds( scaleParent.localPosition, Vector3.zero );
				bounds.Encapsulate( screenpoint );
			}
		}

		var n = bounds.size / maxScale;
		scaleParent.localScale = n.magnitude < maxSizeY ? Vector3.one * ( maxSizeY / n.magnitude ) : Vector3.one * Mathf.Min( 1.0f, maxSizeX / n.magnitude );
	}

	public static bool HasSkinAvailable( Gun.Type gun, IEnumerable<int> available )
	{
		if( available == null ) return false;

		var skins = Var.save.gunData.skinAvailable[(int)gun];
		
		foreach( var avail in available ) {
			if( skins.Contains( avail ) )
				return true;
		}

		return false;
	}

	public static void NextLevel( World.LevelInfo info )
	{
		var curr    = save.modeData.uniqueLevelsCompleted[(int)save.currentMode];
		var currMap = curr.FirstOrDefault( x => x == info.sceneName );

		if( String.IsNullOrEmpty( currMap ) ) 
		{
			save.modeData.uniqueLevelsCompleted[(int)save.currentMode].Add( info.sceneName );
		}

		if( !string.IsNullOrEmpty( save.currentPlayableName ) ) {
			save.LastPlayedLevel = save.currentPlayableName;
		}

		AutoSave.Instance.Save();
	}

	public static bool CanShowEpicGunShop()
	{
		int current = (int)save.modeData.currentMaxWorld;
		int world = (int)save.unlockingBossGunData.nextGunType.world;

		if( current + 1 == world )
			return true;
		
		return false;
	}

	static bool CheckPopupAvailability( UIGemChestRoom.GunTable table )
	{
		for( int i = (int)World.Type.M4_modern_A; i < (int)save.modeData.currentMaxWorld; i++ ) {
			GunInfo info = table.tables.FirstOrDefault( x => x.info.world == (World.Type)i );
			if( info != null && info.info != null )
				return info.info.configs.unlockInWorld == null || info.info.configs.unlockInWorld == (World.Type)i;
		}

		return false;
	}

	public static bool IsLevelPlayed( string name )
	{
		return save.modeData.uniqueLevelsCompleted[(int)save.currentMode].Find( x => x.Equals( name ) ) != null;
	}

	public static bool IsLevelPlayedInWorld( string name )
	{
		return false;
	}

	public static float GetSensitivity()
	{
		return save.settings.sensitivity;
	}

	public static Gun.Category GetCategoryFromMode(ShootingMode mode)
	{
		return (Gun.Category)Var.save.modeData.categoryWorldOnActive[(int)mode.type];
	}
	
	public static void ParseJson<T>( string toParse, Action<bool, T> fallback )
	{
		T k = SerializationUtility.DeserializeValue<T>(Encoding.UTF8.GetBytes( toParse ), DataFormat.JSON);
		
		fallback( k != null, k );
	}

	public static int GetWorldIndex()
	{
		switch( save.currentMode ) {
			case ShootingMode.Type.Campaign:
				return (int)World.Type.C_missionGD_animals;
			case ShootingMode.Type.WorldTour:
				return (int)World.Type.J_overpass;
			case ShootingMode.Type.TestDragon:
				return (int)World.Type.T_regularToxic;
		}

		return save.modeData.maxRankLevelUnlockedPerWorld[(int)save.currentMode];
	}

	public static WorldInfo.Type GetWorldType()
	{
		switch( save.currentMode )
		{
			case ShootingMode.Type.Campaign:
				return WorldInfo.Type.Campaign;
			case ShootingMode.Type.WorldTour:
				return WorldInfo.Type.WorldTour;
			default:
				return WorldInfo.Type.Modern;
		}
	}

	public static UpgradeLimits GetUpgradeLimit(Upgrade.Type type)
	{
		for( int i = 0; i < upgradeMinMax.upgradesLimit.types.Count; i++ )
			if( upgradeMinMax.upgradesLimit.types[i].type == type )
				return upgradeMinMax.upgradesLimit.types[i].limits;

		return null;
	}

	public static string GetAttachmentIdFromUpgrade( Gun.Type gun, Upgrade.Type type )
	{
		if( upgradeMinMax == null ) return null;

		var attachments = upgradeMinMax.attachmentsData.data.Find( x => x.name.Equals( type.ToString() ) );

		if( type == Upgrade.Type.Clip ) {

			if( gun == Gun.Type.SPAS12 || gun == Gun.Type.USAS )
				attachments = upgradeMinMax.attachmentsData.data.Find( x => x.name.Equals( "MULTI_CLIPS" ) );
		}

		return attachments.id;
	}

	public static void LoadUpgradeMinMax()
	{
		LoadData<UpgradesMinMax>( "gun_upgrades_minmax", ( success, data ) => {
			if( success )
				upgradeMinMax = data;
		} );
	}

	public static Gun.Type GetNextUnlockableGun()
	{
		Gun.Type gun = Gun.Type.Pistol;

		for( int i = 0; i < enum_<Gun.Type>.Count; i++ ) {
			if( !save.gunData.unlocked.Contains( (Gun.Type)i ) ) {
				gun = (Gun.Type)i;
				return gun;
			}
		}

		World.Type secretWorld = (World.Type)save.unlockingBossGunData.nextGunType.world;
		World.Type worldMax    = save.modeData.currentMaxWorld;

		if( worldMax >= secretWorld ) {
			gun = save.unlockingBossGunData.nextGunType.gunType;
			save.unlockingBossGunData.unlockedNextGun = false;
			return gun;
		}

		for( int i = (int)save.currentMode; i < (int)save.currentMode + 1; i++ ) {
			if( World.Types[(ShootingMode.Type)i].last == worldMax && worldMax != World.Type.C_missionGD_animals ) {
				save.unlockingBossGunData.unlockedNextGun  = true;
				save.unlockingBossGunData.nextGunType.world = (World.Type)(int)worldMax + 1;

				if( save.unlockingBossGunData.nextGunType.world == World.Type.C_missionGD_animals ) {
					save.unlockingBossGunData.nextGunType.gunType = Gun.Type.SCAR;
				} else {
					switch( save.currentCategory ) {
						case Gun.Category.Melee: break;
						case Gun.Category.Pistol:
							save.unlockingBossGunData.nextGunType.gunType = Gun.Type.Revolver_621;
							break;
						case Gun.Category.Rifle:
							save.unlockingBossGunData.nextGunType.gunType = Gun.Type.SCAR;
							break;
						case Gun.Category.Shot:
							save.unlockingBossGunData.nextGunType.gunType = Gun.Type.XM1014;
							break;
						case Gun.Category.Sniper:
							save.unlockingBossGunData.nextGunType.gunType = Gun.Type.Model_700;
							break;
						case Gun.Category.SMG:
							save.unlockingBossGunData.nextGunType.gunType = Gun.Type.UMP45;
							break;
						default: throw new ArgumentOutOfRangeException();
					}
				}
			}
		}

		return save.currentPlayableName.Contains( "M16" ) ? Gun.Type.M4A4 : save.unlockingBossGunData.nextGunType.gunType;
	}

	public static int GetCurrencyAmount( string value, out string key )
	{
		key = null;
		if( value.Contains( CurrencyType.EARLY_ACCESS_CREDIT ) ) {
			key = CurrencyType.EARLY_ACCESS_CREDIT;
			bint credit;
			Var.save.currencyData.TryGetCurrency( CurrencyType.Type.EarlyAccessCredit, out credit );
			return credit;
		} else if( value.Contains( CurrencyType.CREDIT ) ) {
			key = CurrencyType.CREDIT;
			bint credit;
			Var.save.currencyData.TryGetCurrency( CurrencyType.Type.Credit, out credit );
			return credit;
		} else if( value.Contains( CurrencyType.CASH ) ) {
			key = CurrencyType.CASH;
			bint credit;
			Var.save.currencyData.TryGetCurrency( CurrencyType.Type.Cash, out credit );
			return credit;
		} else if( value.Contains( CurrencyType.GEM ) ) {
			key = CurrencyType.GEM;
			bint credit;
			Var.save.currencyData.TryGetCurrency( CurrencyType.Type.Gems, out credit );
			return credit;
		} else if( value.Contains( CurrencyType.EXPERIENCE ) ) {
			key = CurrencyType.EXPERIENCE;
			bint credit;
			Var.save.currencyData.TryGetCurrency( CurrencyType.Type.Experience, out credit );
			return save.currencyData.data[(int)CurrencyType.Type.Experience];
		}

		key = "CASH";
		return save.currencyData.data[(int)CurrencyType.Type.Cash];
	}

	public static bool IsIos()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}
	
	public static bool IsAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}
	
	public static bool GetSoundsEnabled()
	{
		return save.soundsEnabled == 0;
	}
	
	public static bool GetMusicEnabled()
	{
		return save.musicEnabled == 0;
	}

	public static bool IsEnglish()
	{
		return save.settings.gameLanguage == "english" || save.settings.gameLanguage == "englishToBeTranslated";
	}
}
