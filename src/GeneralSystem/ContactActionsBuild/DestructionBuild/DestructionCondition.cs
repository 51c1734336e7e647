// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.DestructionBuild
{
    public enum DestructionCondition
    {
        /// <summary>
        /// ByDamage is 0, so an unset field reads ByDamage; Automatic is 1.
        /// </summary>
        ByDamage, Automatic 
    }
}
