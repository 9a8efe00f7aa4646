/// <summary>
/// ResourceNameUtil indexes its suffixes by this value; PREFAB adds no suffix.
/// </summary>
public enum ResourceDetail { FRONT, ICON, PREFAB }
