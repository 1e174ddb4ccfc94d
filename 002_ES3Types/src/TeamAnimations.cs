/*
 * A serializable pairing of a team with its animation clips, searchable by clip name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct TeamAnimations {
    public CharacterTeam Team;
    public List<AnimationClip> AnimationClips;

    /// <summary>
    /// Returns the first clip whose name matches exactly. It returns null if no clip matches or the
    /// list is null.
    /// </summary>
    public AnimationClip GetAnimationClipTypeByName(string name) => AnimationClips?.Find(x => x.name == name);
}
