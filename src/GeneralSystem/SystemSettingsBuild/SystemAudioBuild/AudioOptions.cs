/*
 * Five audio targets valued 0 to 4; MasterBus is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild
{
   public enum AudioOptions
   {
      MasterBus,
      MusicBus,
      SfxBus,
      AmbienceBus,
      Voice,
   }
}
