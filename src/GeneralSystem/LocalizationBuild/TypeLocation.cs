/*
 * Label 0, Audio 1, Conversation 2, Image 3; Label is the default.
 */
namespace RaldaLor.Scripts.GeneralSystem.LocalizationBuild
{
    public enum TypeLocation
    {
        Label, Audio, Conversation, Image
    }
}
