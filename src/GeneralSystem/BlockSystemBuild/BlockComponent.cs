/*
 * Declares an empty class; it holds no data and defines no behavior.
 */
namespace RaldaLor.Scripts.GeneralSystem.BlockSystemBuild
{
    public class BlockComponent
    {
    }
}
