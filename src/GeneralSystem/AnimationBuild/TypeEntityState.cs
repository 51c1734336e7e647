/*
 * Byte enum telling player from NPC: Player is 0, Npc is 1.
 */
namespace RaldaLor.Scripts.GeneralSystem.AnimationBuild
{
    //Type entity
    public enum TypeEntityState : byte
    {
        Player,
        Npc
    }
}
