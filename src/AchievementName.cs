/*
 * Lists the achievements; Count comes last and equals the number of real entries.
 */
using UnityEngine;

public enum AchievementName
{
    Inception,
    Dizziness,
    Scholar,
    Student,
    Master,
    Propaganda,
    Collector,
    Jumper,
    Amateur,
    Like,
    Persistence,
    Fan,
    PopMaster,
    Satisfaction,
    Expert,
    Count
}
