/*
 * Asset holding the idle card configs and shared tuning: the ad multiplier, haptic and sound
 * choices for a successful or failed level-up, the level format text and the time between free
 * cards. GetIdleLevelInfo looks up a type's config and asks it for the modifier and price at a
 * given level.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class IdleSettings : ScriptableObject
{
    public List<IdleCardConfig> idleCardConfigs;
    public int idleMoneysAdMultiplier;

    public TapticPlugin.ImpactFeedback levelUpImpact;
    public TapticPlugin.ImpactFeedback failLevelUpImpact;

    [Enum(typeof(EAudioClips))]
    public string levelUpCardSound;
    [Enum(typeof(EAudioClips))]
    public string failLevelUpCardSound;

    public string LevelFormatText;
    public float TimeBetweenFreeCards;

    /// <summary>
    /// Find returns the first config with a matching type, or null if none matches.
    /// </summary>
    public IdleCardConfig GetIdleConfig(string type) { return idleCardConfigs.Find(x => x.idleType == type); }
    public IdleLevelInfo GetIdleLevelInfo(string type, int level)
    {
        var config = GetIdleConfig(type);
        return new IdleLevelInfo { modificator = config.Modificator(level), price = config.Price(level) };
    }
}
