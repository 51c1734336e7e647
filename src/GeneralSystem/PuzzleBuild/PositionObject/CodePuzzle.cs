/*
 * Ten puzzle codes valued 0 to 9 by position; the digits in each name don't set its value.
 */
namespace RaldaLor.Scripts.GeneralSystem.PuzzleBuild.PositionObject
{
    // ReSharper disable InconsistentNaming
    public enum CodePuzzle
    {
        C1854,
        C2013,
        C3108,
        C4821,
        C3354,
        C5784,
        C2136,
        C1996,
        C2004,
        C1998
    }
}
