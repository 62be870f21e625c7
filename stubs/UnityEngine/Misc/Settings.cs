// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: QualitySettings, SystemInfo and
// GUIUtility's copy buffer.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    // Unity's default quality levels; nothing is rendered, so a level is only remembered.
    public static class QualitySettings
    {
        static readonly string[] _names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int _level = 2;

        static QualitySettings() { StandIn.Engine.Resetting += () => { _level = 2; vSyncCount = 1; }; }

        public static int vSyncCount { get; set; } = 1;

        public static int GetQualityLevel() => _level;

        // An index outside the list leaves the level as it is.
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            if (index >= 0 && index < _names.Length) _level = index;
        }

        public static void IncreaseLevel(bool applyExpensiveChanges = false) => SetQualityLevel(Math.Min(_level + 1, _names.Length - 1));
        public static void DecreaseLevel(bool applyExpensiveChanges = false) => SetQualityLevel(Math.Max(_level - 1, 0));
    }

    // Describes the machine the stand-in runs on; the device type follows Application.platform unless the host sets it.
    public static class SystemInfo
    {
        static DeviceType? _deviceType;
        static string _processorType;

        public static DeviceType deviceType
        {
            get => _deviceType ?? (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
                ? DeviceType.Handheld : DeviceType.Desktop);
            set => _deviceType = value;
        }

        public static string deviceModel { get; set; } = Environment.MachineName;

        public static string operatingSystem => RuntimeInformation.OSDescription;

        public static string processorType => _processorType ??= ReadProcessorName();

        static string ReadProcessorName()
        {
            try
            {
                if (File.Exists("/proc/cpuinfo"))
                {
                    string line = File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"));
                    if (line != null) return line.Substring(line.IndexOf(':') + 1).Trim();
                }
            }
            catch (IOException) { }
            return RuntimeInformation.ProcessArchitecture.ToString();
        }
    }

    public static class GUIUtility
    {
        static GUIUtility() { StandIn.Engine.Resetting += () => systemCopyBuffer = ""; }

        // The system clipboard is the host's: the buffer is kept in memory.
        static string _buffer = "";
        public static string systemCopyBuffer { get => _buffer; set => _buffer = value ?? ""; }
    }
}
