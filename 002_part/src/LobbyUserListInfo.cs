/*
 * Serializable data record for one lobby user list entry, holding identity, display text, honors
 * and numeric status fields.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LobbyUserListInfo
{
    public int nation;

    public uint sn;

    public string title;

    public string name;

    public byte[] honors;

    public UnityScript.Lang.Array honorRef = new UnityScript.Lang.Array();

    public int dp;

    public int state;

    public int action;
}
