namespace RaldaLor.Scripts.GeneralSystem.ObjectsMoveWithJobsBuild.DirectionalMovement.Test
{
    public enum TypeMoveObject 
    {
      /// <summary>
      /// Whether a movement repeats or runs once.
      /// </summary>
      Loop, Unique
    }
}
