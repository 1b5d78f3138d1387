/// <summary>
/// Surface name strings; EQUIP stores EquipSlotRoot, and the others end in _surface.
/// </summary>
public static class SURFACE
{
    public const string EQUIP = "EquipSlotRoot";
    public const string EVOLUTION_TARGET = "evolution_target_surface";
    public const string EVOLUTION_RECIPE = "evolution_recipe_surface";
    public const string REINFORCE_TARGET = "reinforce_target_surface";
    public const string REINFORCE_RECIPE = "reinforce_recipe_surface";
}
