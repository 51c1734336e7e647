/*
 * Separate type from SystemAudioBuild's MusicArea despite the matching Zone1 and Zone2 members.
 */
namespace RaldaLor.Scripts.GeneralSystem.SettingsModuleBuild.AudioSettingsBuild
{
    // ReSharper disable InconsistentNaming
    public enum MusicArea
    {
        Zone1,
        Zone2,
    }
}
