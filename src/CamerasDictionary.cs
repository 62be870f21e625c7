using System;
using Cinemachine;

/// <summary>
/// The scene's virtual camera of each shot, set in the Inspector.
/// </summary>
[Serializable]
public class CamerasDictionary : SerializableDictionary<Cameras, CinemachineVirtualCamera>
{
}
