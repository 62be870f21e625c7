using UnityEngine;

/// <summary>
/// Where a level starts the player: Initialize puts the player (GameResources.player) here and sets
/// it up for the level's shooting mode and sniper range.
/// </summary>
public class PlayerSpot : Spot
{
	public override void Initialize(AIDirector director, World.LevelInfo info)
	{
		Player player = Instantiate(The.Resources.player, transform.position, transform.rotation).GetComponent<Player>();
		player.Initialize(info.mode, info.range);
	}
}
