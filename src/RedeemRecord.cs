/*
 * Serializable record holding a code, fish, coin and cookie amounts, and a flag.
 */
using System;
using UnityEngine;

[Serializable]
public class RedeemRecord
{
    public int fish;
    public int coins;
    public int cookies;
    public string code;
    public bool redeem;
}
