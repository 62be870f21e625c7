/*
 * Keeps the health bar in step with the director's player: on enable it binds that player and
 * fills the bar, then refills it on every player hit until disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIPlayerHealthbar : MonoBehaviour
{
    private Player _player;
    [SerializeField] private UISlicedProgress lifebar;
    [SerializeField] private Image _hearth;
    
    public void SetPlayer(Player player)
    {
        _player = player;
    }

    private void OnEnable()
    {
        // The hit handler is subscribed on each enable and removed on each disable, so it is
        // registered only once.
        Init();
        SetPlayer(The.Director.GetPlayer());
        UpdateHealth();
    }

    private void Init()
    {
        GameEvents.onPlayerHit += Damage;
    }
    
    private void OnDisable()
    {
        GameEvents.onPlayerHit -= Damage;
    }

    private void UpdateHealth()
    {
        // The bar mirrors the health percentage.
        lifebar.SetFill(_player.Health.Percentage());
    }

    private void Damage(Player player, Projectile.HitData data)
    {
        // The hit's player and data are ignored; the bar reads the stored player's health.
        UpdateHealth();
    }
}
