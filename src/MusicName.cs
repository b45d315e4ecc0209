/*
 * Names two music choices, Menu and World, with no Count member.
 */
using UnityEngine;

public enum MusicName
{
    Menu,
    World,
}
