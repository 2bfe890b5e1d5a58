namespace Assets.Scripts.Enum
{
    /// <summary>
    /// The HUD values UiController shows. Its elements are indexed by the value, so a scene
    /// configures one FrequentUpdateTextElement for each.
    /// </summary>
    public enum UiValueType
    {
        Bullets,
        Weapon,
        Distance,
        Credits,
        Health
    }
}
