/// <summary>
/// ResourceNameUtil indexes its name prefixes by this value, so the order must match.
/// </summary>
public enum ResourceCatelog { ITEM, PET, SUPERMAN, SKILL }
