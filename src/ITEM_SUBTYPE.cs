/// <summary>
/// Item sub-types; an island of the tutorial map carries ITEMSUB_NONE (no item).
/// </summary>
public enum ITEM_SUBTYPE
{
    ITEMSUB_NONE = 0,
}
