/*
 * Each frame, loads the level named by the game_info component on the GameInfo object, or the
 * "main" level when that name is null or empty.
 */
using System;
using UnityEngine;
using Boo = global::Boo.Lang;
using Extensions = UnityScript.Lang.Extensions;
using UnityScript;
using UnityScript.Lang;
using Exception = System.Exception;

[Serializable]
public class pong : MonoBehaviour
{
    public pong()
    {
    }

    public virtual void Update()
    {
        // Requires a scene object named GameInfo carrying a game_info component, looked up again
        // on every Update call.
        game_info gi = (game_info)GameObject.Find("GameInfo").GetComponent(typeof(game_info));

        if (!String.IsNullOrEmpty(gi.lastLevelName) && Extensions.get_length(gi.lastLevelName) > 0) 
		{
			Debug.Log("Pong : gi.lastLevelName = " + gi.lastLevelName);
            Application.LoadLevel(gi.lastLevelName);
        }
        else 
		{
			Debug.Log ("Pong : gi.lastLevelName not found. it will be main loaded.");
            Application.LoadLevel("main");
        }
    }

    public virtual void Main()
    {
    }
}
