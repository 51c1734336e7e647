/*
 * Fourteen languages valued 0 to 13; Unity saves enum fields by number, so inserting one shifts
 * later ones.
 */
namespace RaldaLor.Scripts.GeneralSystem.LocalizationBuild
{
    public enum Language
    {
        English,
        Chinese,
        Hindi,
        Spanish,
        French,
        Arabic,
        Bengali,
        Russian,
        Portuguese,
        Indonesian,
        Urdu,
        German,
        Japanese,
        Turkish
    }
}
