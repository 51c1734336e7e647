// Stand-in for the Addressables package's UnityEngine.ResourceManagement.ResourceLocations: IResourceLocation, the
// description of where a registered key's content is found (PrimaryKey: its address).
namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation
    {
        string PrimaryKey { get; }
    }

    internal sealed class ResourceLocation : IResourceLocation
    {
        public ResourceLocation(string primaryKey)
        {
            PrimaryKey = primaryKey;
        }

        public string PrimaryKey { get; }
    }
}
