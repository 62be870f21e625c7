/*
 * Serializable player settings record; a new instance starts with every bool false, the int zero
 * and language null.
 */
using System;

[Serializable]
public class SettingsSave
{
    public bool taptic_enabled;
    public bool music_enabled;
    public bool sounds_enabled;
    public bool quality_enabled;
    public int sensitivity_setting;
    public bool quality_setting_checked;

    public bool blood_enabled;
    public string gameLanguage;
}
