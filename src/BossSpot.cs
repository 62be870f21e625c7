/*
 * Spawns a boss at the spot: the character model is put on its layer, dressed from the designer's
 * boss design, given a Boss component and the inherited enemy setup, then handed the spot's speed,
 * behaviours and health.
 */
using UnityEngine;
using static World;

public class BossSpot : EnemySpot {

	#region Initialization

	public override void Initialize(AIDirector director, LevelInfo info) {
		GameObject obj = Instantiate(The.Resources.character, transform.position, transform.rotation);
		Character character = AddCharacter(obj);
		character.UpdateCharacter(GetComponent<ActorDesigner>().designB);
		AddEnemy(character, obj);
		UpdateActor(obj, director);
	}

	protected override void AddEnemy(Character character, GameObject obj) {
		// The Boss component goes on before the inherited enemy setup runs.
		obj.AddComponent<Boss>();
		base.AddEnemy(character, obj);
	}

	protected override Character AddCharacter(GameObject obj, string layerName = "Enemy") {
		return base.AddCharacter(obj, layerName);
	}
	#endregion

	#region Debug

	private void OnDrawGizmos() { }
	#endregion
}
