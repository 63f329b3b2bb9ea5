/*
 * Starts a RevMob session in Awake, using app IDs keyed by platform name, and keeps it in a static
 * field. Static RevmobFull shows a fullscreen ad through that session, so some instance must have
 * run Awake first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// \cond
/// <summary>
/// Class that represents the RevMobObj.
/// </summary>
public class RevMobObj : MonoBehaviour{
	
    private static RevMob revmob;
	private static readonly Dictionary<String, String> appIds = new Dictionary<String, String>()
    {
        {"Android", "YOUR_REVMOB_APP_ID"}
    };
	
   	
    void Awake(){             
         Debug.Log("Creating RevMob Session");
         revmob = RevMob.Start(appIds, "RevMobObj");
    }
	
	public static void RevmobFull()
	{
		revmob.ShowFullscreen();
	}

}
/// \endcond
