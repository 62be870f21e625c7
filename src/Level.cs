using System;
using UnityEngine;

/// <summary>
/// The component on a level prefab. World instantiates the prefab, calls Initialize, then hears
/// through DoneCallback once the level has started.
/// </summary>
public class Level : MonoBehaviour
{
    [SerializeField] private City grid;

    [SerializeField] private CameraConfig cameraConfig;

    private POIPoints _points;

    public Action DoneCallback;

    public Action NextLevelCallback;

    public float LoadPercent { get; private set; }

    /// <summary>
    /// Gathers the level's points of interest; the level counts as loaded from here on.
    /// </summary>
    public void Initialize()
    {
        _points = new POIPoints(GetComponentsInChildren<PointOfInterest>(true));
        LoadPercent = 1f;
    }

    /// <summary>
    /// Start runs after World has set the callbacks, so the level reports itself done here.
    /// </summary>
    private void Start()
    {
        if (DoneCallback != null)
        {
            DoneCallback();
        }
    }

    public POIPoints GetPointOfInterests()
    {
        return _points;
    }

    public City GetGridGraph()
    {
        return grid;
    }

    public CameraConfig GetCameraConfig()
    {
        return cameraConfig;
    }

    /// <summary>
    /// The prefab's name, without the "(Clone)" that Instantiate appends.
    /// </summary>
    public string GetLevelID()
    {
        return name.Replace("(Clone)", string.Empty);
    }

    public enum Type
    {
        Normal,
        NormalBoss,
        SuperBoss,
        SuperBossInfinite,
        Automatic,
        Explosive
    }
}

public static class LevelTypeExtension
{
    public static bool IsBoss(this Level.Type type)
    {
        return type == Level.Type.NormalBoss || type == Level.Type.SuperBoss || type == Level.Type.SuperBossInfinite;
    }

    public static bool IsExplosive(this Level.Type type)
    {
        return type == Level.Type.Explosive;
    }
}
