using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sirenix.Serialization;
using UnityEngine;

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
			if( success ) {
				Debug.LogFormat( "Loaded game: {0}", data );
				save = data;
				save.ConvertOldUserData();
				return;
			}

			if( save == null ) InitDefaultData();
		} );
		// The save keeps the language once chosen (the system's on the first start); SayKit shows its texts in it.
		if( string.IsNullOrEmpty( save.settings.gameLanguage ) ) save.settings.gameLanguage = SayKit.language.ToString().ToLower();
		if( Enum.TryParse( IsEnglish() ? "English" : save.settings.gameLanguage, true, out SystemLanguage language ) ) SayKit.language = language;
	}

	private static void InitDefaultData()
	{
		UnityEngine.Debug.Log( "Init game save" );
		
		save = new SaveData().Reset();
	}
	
	private static void CalculateWorldFromLevel( int worldCount )
	{
		// The level counter walked through the worlds' structures, as SaveData.NextLevel counts them.
		int index = save.level - 1, world = 0;
		while( index >= WorldInfo.GetWorldStructure( world ).structure.Count ) {
			index -= WorldInfo.GetWorldStructure( world ).structure.Count;
			world = ( world + 1 ) % worldCount;
		}

		save.world.current_world = world;
		save.world.current_world_index = index;
	}

	public static Gun.Type GetDefaultFromCategory( Gun.Category cat )
	{
		switch( cat ) {
			case Gun.Category.Assault: return Gun.Type.M4A1;
			case Gun.Category.Sniper: return Gun.Type.Sniper;
			case Gun.Category.Explosive: return Gun.Type.M32;
		}

		Debug.LogErrorFormat( "Wrong category for default: {0}. Default to rifle", cat );
		return Gun.Type.M4A1;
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

	/// <summary>
	/// The gun of the running level's mode and the skin it unlocks next.
	/// </summary>
	public static UISkinUnlocked.SkinConfig GetSkinConfig()
	{
		var gun = save.arsenal.selected_guns[GetCategoryFromMode( The.Gameplay.World.Info.mode )];
		var result = new UISkinUnlocked.SkinConfig { gun = gun, skin = save.cooldowns.GetSkinUnlockIndex( gun ) };

		return result;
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

		var skins = Var.save.arsenal.guns.Find( x => x.type == gun ).skins;
		
		foreach( var avail in available ) {
			if( skins.Contains( avail ) )
				return true;
		}

		return false;
	}

	public static void NextLevel( World.LevelInfo info )
	{
		if( !save.IsLevelAlreadyCompleted( info.currentLevel ) ) 
		{
			save.AddNewCompleted( info.currentLevel );
			save.AddNewCompletedForWorld( info.currentLevel );
		}

		// The world's count of completed levels of this kind picks the next one of that kind.
		WorldSave.LevelCompletions completions = info.type.IsBoss() ? save.world.boss_index : ( info.type == Level.Type.Automatic ? save.world.automatic_index : ( info.type.IsExplosive() ? save.world.explosive_index : save.world.level_index ) );
		completions.IncrementInt( GetWorldType() );

		save.NextLevel();
		SaveGame();
	}

	/// <summary>
	/// The first gun of the table the player lacks decides: its popup shows once enough parts are
	/// collected for it.
	/// </summary>
	static bool CheckPopupAvailability( UIGemChestRoom.GunTable table )
	{
		foreach( var info in table.data ) {
			if( !save.arsenal.guns.Exists( x => x.type == info.gun && x.unlocked ) )
				return save.arsenal.epic_parts >= info.requirement;
		}

		return false;
	}

	public static bool IsLevelPlayed( string name )
	{
		return save.IsLevelAlreadyCompleted( name );
	}

	public static bool IsLevelPlayedInWorld( string name )
	{
		return save.world.completed_levels_in_this_world.Contains( name );
	}

	public static float GetSensitivity()
	{
		return save.settings.sensitivity_setting;
	}

	public static Gun.Category GetCategoryFromMode(ShootingMode mode)
	{
		switch( mode ) {
			case ShootingMode.Automatic: return Gun.Category.Assault;
			case ShootingMode.Explosive: return Gun.Category.Explosive;
		}

		return Gun.Category.Sniper;
	}
	
	public static void ParseJson<T>( string toParse, Action<bool, T> callback )
	{
		T data = SerializationUtility.DeserializeValue<T>(Encoding.UTF8.GetBytes( toParse ), DataFormat.JSON);
		
		callback( data != null, data );
	}

	public static int GetWorldIndex()
	{
		return save.world.current_world;
	}

	/// <summary>
	/// The save counts worlds from 0; WorldInfo.Type starts with Invalid.
	/// </summary>
	public static WorldInfo.Type GetWorldType()
	{
		return (WorldInfo.Type)( save.world.current_world + 1 );
	}

	public static UpgradeLimits GetUpgradeLimit(Upgrade.Type type)
	{
		return upgradeMinMax.minMax.Find( x => x.upgrade == type );
	}

	public static string GetAttachmentIdFromUpgrade( Gun.Type gun, Upgrade.Type type )
	{
		return The.Resources.GetAttachment( gun, type ).id;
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
		foreach( var gun in The.Resources.guns ) {
			if( !save.arsenal.guns.Exists( x => x.type == gun.type && x.unlocked ) )
				return gun.type;
		}

		return Gun.Type.Pistol;
	}

	public static int GetCurrencyAmount( string value, out string key )
	{
		if( value.Contains( "GEM" ) ) {
			key = "GEM";
			return save.gems;
		} else if( value.Contains( "KEY" ) ) {
			key = "KEY";
			return save.keys;
		}

		key = "CASH";
		return save.cash;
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
		return save.settings.sounds_enabled;
	}
	
	public static bool GetMusicEnabled()
	{
		return save.settings.music_enabled;
	}

	public static bool IsEnglish()
	{
		return save.settings.gameLanguage == "english" || save.settings.gameLanguage == "englishToBeTranslated";
	}
}
