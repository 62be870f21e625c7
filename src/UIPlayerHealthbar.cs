using Sirenix.OdinInspector;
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
        // Each enable binds the bar to the current level's player.
        Init();
        SetPlayer(LevelGeneratorManager.Instance.GetPlayer());
    }
    
    private void OnDisable()
    {
        _player.onDamage -= Damage;
    }

    private void UpdateHealth()
    {
        // The bar mirrors HealthPercent.
        lifebar.SetProgress(_player.HealthPercent);
    }

    private void Damage(Player player, Projectile.HitData data)
    {
        // The bar is refreshed on every damage event.
        UpdateHealth();
    }
}
