/// <summary>
/// Who touched an obstacle and how.
/// </summary>
public struct ObstacleBaseTouchInfo
{
    public EHumanType HumanType;
    public ETouchType TouchType;
}

public enum EHumanType
{
    Unknow = 0,
    DrunkSurvivor = 1
}

public enum ETouchType
{
    None = 0,
    Auto = 1
}

/// <summary>
/// Collision obstacles are left alone on a solid hit; the others break on it.
/// </summary>
public enum ETakableObstacleType
{
    Take = 0,
    Collision = 1
}
