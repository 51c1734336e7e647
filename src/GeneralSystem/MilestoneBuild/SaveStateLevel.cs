/*
 * Eight level save entries valued 0 to 7, Complete first and IsUnLock last.
 */
namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
   // ReSharper disable InconsistentNaming
   public enum SaveStateLevel
   {
      Complete,
      SpecialObject,
      AllObject,
      TimeLevel,
      DamageTaken,
      Revive,
      Perfect,
      IsUnLock
   }
}
