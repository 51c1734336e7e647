namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    //Type to save single asset
    public enum TypeAssetsGameEnum
    {
        /// <summary>
        /// Chooses the single or the array field of TypeAssetsGame.
        /// </summary>
        Single, Multiple
    }
}
