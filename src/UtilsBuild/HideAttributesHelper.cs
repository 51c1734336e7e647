/*
 * FolderEnum and HideIf, each with two members valued 0 and 1.
 */
namespace RaldaLor.Scripts.UtilsBuild
{
    public enum FolderEnum
    {
        PlayerDataFolder,
        MilestoneFolder
    }
    
    public enum HideIf
    {
        Equal, NotEqual
    }
}
