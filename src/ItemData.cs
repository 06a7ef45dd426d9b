/*
 * Holds a single CardSkill reference for one item.
 */
using UnityEngine;

public class ItemData
{
    public CardSkill Card;
}
