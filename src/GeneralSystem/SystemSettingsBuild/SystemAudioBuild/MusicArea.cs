/*
 * Separate type from SettingsModuleBuild's MusicArea, though the members match.
 */
namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild
{
    // ReSharper disable InconsistentNaming
    public enum MusicArea
    {
        Zone1,
        Zone2,
    }
}
