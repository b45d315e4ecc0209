/*
 * Lists seven languages; the trailing Count member equals the number of entries.
 */
using UnityEngine;

public enum LanguageType
{
    English,
    Russian,
    German,
    Spanish,
    French,
    Italian,
    Dutch,
    Count
}
