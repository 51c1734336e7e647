/*
 * Other is 0, so an unset profile reads Other; Male 1, Female 2.
 */
namespace RaldaLor.Scripts.GeneralSystem.ProfileDataBuild
{
    // ReSharper disable InconsistentNaming
    public enum GenderUser
        {
           Other,
           Male,
           Female
        }
}
