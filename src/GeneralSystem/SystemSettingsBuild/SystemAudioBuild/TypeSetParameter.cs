/*
 * Eq is 0 and the default; Custom is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild
{
    public enum TypeSetParameter
    {
        Eq,Custom,
    }
}
