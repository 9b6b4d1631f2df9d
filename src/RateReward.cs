/*
 * Serializable rating link, empty by default, with its default coin reward.
 */
using System;
using UnityEngine;

[Serializable]
public class RateReward
{
    public string url = string.Empty;
    public int coin = Valuables.FREECOIN_RATING;
}
