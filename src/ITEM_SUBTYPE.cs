/// <summary>
/// An item's subtype; an island without a special prefab has none (TutorialConfig's fake
/// islands).
/// </summary>
public enum ITEM_SUBTYPE
{
    ITEMSUB_NONE = 0,
}
