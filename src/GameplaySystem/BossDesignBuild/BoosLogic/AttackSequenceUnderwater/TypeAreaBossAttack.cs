// ReSharper disable InconsistentNaming
namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.BoosLogic.AttackSequenceUnderwater
{
    /// <summary>
    /// Nine bubble kinds valued 0 to 8 in declaration order; Explosive is the value of an unset
    /// field.
    /// </summary>
    public enum TypeBubble
    {
        Explosive,
        BlackHole,
        Lava,
        Blinding,
        Rain,
        Huge,
        Poison,
        Slow,
        Electricity,
    }

    /// <summary>
    /// ManagedByBoss is 0, so an unset field reads ManagedByBoss.
    /// </summary>
    public enum TypeAreaBossAttack
    {
        ManagedByBoss,
        AroundPlayer,
        ToSpecifiedTarget,
    }
}
