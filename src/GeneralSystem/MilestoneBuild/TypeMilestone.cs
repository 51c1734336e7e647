namespace RaldaLor.Scripts.GeneralSystem.MilestoneBuild
{
    // ReSharper disable InconsistentNaming
    //Reach - Survive - Recollect - Timed
    public enum TypeMilestone
    {
        /// <summary>
        /// Kind of goal a milestone checks.
        /// </summary>
        ArriveToGoal, Survive, RecollectObject, TimeTrial
    }
}
