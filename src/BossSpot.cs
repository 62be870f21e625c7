using UnityEngine;
using World;

public class BossSpot : EnemySpot {

	#region Initialization

	public override void Initialize(AIDirector director, LevelInfo info) { }

	protected override void AddEnemy(Character character, GameObject obj) { }

	/// <summary>
	/// Uses the same "Enemy" default as the base, so calls through either type agree.
	/// </summary>
	protected override Character AddCharacter(GameObject obj, string layerName = "Enemy") {
		return null;
	}
	#endregion

	#region Debug

	private void OnDrawGizmos() { }
	#endregion
}
