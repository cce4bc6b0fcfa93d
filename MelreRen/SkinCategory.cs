/*
 * Categories of skin; outfit is the only one declared.
 */
namespace MelreRen
{
    public enum SkinCategory
    {
        Outfit
    }
}
