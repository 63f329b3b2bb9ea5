/*
 * Keeps game-wide state in static fields: the car and scene lists, a kill counter, editor touch
 * data and a Hashtable that maps world names to ArrayLists of Vector2 checkpoints. The unlock
 * helpers clear lock flags on the stored objects and then call HUD_car.writePrefs. Every
 * setCheckpoint call rewrites the whole table to PlayerPrefs under the key prefs, and
 * readcheckprefs rebuilds the table from that string, so it must run before lookups can see saved
 * checkpoints.
 */
using System.Collections;
using System;

using UnityEngine;
public class Staticinfo
{
	public static int nrKills=0;

	public static bool editortouchreload;
	public static Vector3[] editorTouchPozitii;
	public static int editorTouchPoz;
	
	public static ArrayList cars;
	public static ArrayList scenes;
	static Hashtable checkpoints = new Hashtable();
	
	public static void setCars(ArrayList _cars)
	{
		cars = _cars;
	}
	public static void setScenes(ArrayList _scenes)
	{
		scenes = _scenes;
	}

	public static ArrayList getCars()
	{
		return cars;
	}
	public static void unlockAllCars()
	{
		
		foreach( Car c in cars )
		{
			c.locked = false;
			c.setTexture();
		}
		HUD_car.writePrefs();
	}
	public static void unlockAllScenes()
	{
		foreach( Scene c in scenes )
		{
			c.locked = false;
			c.setTexture();
		}
		HUD_car.writePrefs();
	}
	public static ArrayList getScenes()
	{
		return scenes;
	}
	/// <summary>
	/// Does nothing in any level whose name contains Editor, and, unlike unlockAllScenes, leaves
	/// the button texture as it was.
	/// </summary>
	public static void unlockScene(int _index)
	{
        if(!Application.loadedLevelName.Contains("Editor"))
        {
		    ((Scene)scenes[_index]).locked = false;

		    HUD_car.writePrefs();
        }
	}
	public static void unlockNextScene()
	{
        if(!Application.loadedLevelName.Contains("Editor"))
        {
		    ((Scene)scenes[(Meniu_all.sceneSelected+1)]).locked = false;
		    HUD_car.writePrefs();
        }
	}
	
	/// <summary>
	/// Returns null only when the list is empty; an out-of-range index on a non-empty list throws.
	/// </summary>
	public static Car getCar(int _index)
	{
		if(cars.Count > 0)
			return (Car)cars[_index];
		return null;
		
	}

	public static Scene getScene(int _index)
	{
        if (scenes.Count > 0)
        {
            return (Scene)scenes[_index];
        }
        return null;
	}
	public static Upgrade getUpgrade(int _indexCat,int _indexUpgrade)
	{
		if(cars.Count > 0)
			return (Upgrade)((Car)cars[_indexCat]).upgrades[_indexUpgrade];
		return null;
		
	}
	
	/// <summary>
	/// A world's first point is stored one unit higher than given. Later points are stored as
	/// given, and only when no stored point truncates to the same X; for example, 12.7 is rejected
	/// when 12.2 is already stored.
	/// </summary>
	public static void setCheckpoint(string world,float positionX,float positionY)
	{
		if(checkpoints.Contains(world))
		{
			if(checkpointexists(world,positionX,positionY)==false)
			((ArrayList)checkpoints[world]).Add(new Vector2(positionX,positionY));
		}
		else
		{
			ArrayList ps=new ArrayList();
			ps.Add(new Vector2(positionX,positionY+1));
			checkpoints.Add(world,ps);
		}
		
		writecheckprefs();
		Debug.Log("Checkpoint aded! "+positionX);
	}
	
	/// <summary>
	/// Compares only the world key and the integer part of X, ignoring Y, and returns false for an
	/// unknown world.
	/// </summary>
	public static bool checkpointexists(string world,float positionX,float positionY)
	{
		foreach(string k in checkpoints.Keys)
		{
			foreach(Vector2 v in (ArrayList)checkpoints[k])
			{
				if(k==world && (int)v.x==(int)positionX)
				return true;
			}
		}
		Debug.Log("Checkpoint exists! "+positionX);
		return false;
		
	}
	
	/// <summary>
	/// $ separates worlds, @ splits a world's name from its points, # separates points and _ splits
	/// X from Y. For example, A@1_2#3_4$B@5_6 gives world A with (1,2) and (3,4) and world B with
	/// (5,6). A single world has no $ and is read by the @-only branch, and the default xx loads
	/// nothing.
	/// </summary>
	public static void readcheckprefs()
	{
		checkpoints.Clear();
		string str=PlayerPrefs.GetString("prefs","xx");
		Debug.Log(str+" read");
		if(str.Contains("$"))
		{
			string[] aa=str.Split('$');
			foreach(string a in aa)
			{
			
				ArrayList st=new ArrayList();
				string worldname=a.Split('@')[0];
				string[] bb=a.Split('@')[1].Split('#');
				foreach(string b in bb)
				{
					string[] v=b.Split('_');
					Vector2 vv=new Vector2(float.Parse(v[0]),float.Parse(v[1]));
					st.Add(vv);
				}
				checkpoints.Add(worldname,st);
	
				
			}
		}
		else
		{
			if(str.Contains("@"))
			{
			
			
				ArrayList st=new ArrayList();
				string worldname=str.Split('@')[0];
				string[] bb=str.Split('@')[1].Split('#');
				foreach(string b in bb)
				{
					string[] v=b.Split('_');
					Vector2 vv=new Vector2(float.Parse(v[0]),float.Parse(v[1]));
					st.Add(vv);
				}
				checkpoints.Add(worldname,st);
			}
		}
		Debug.Log("Found "+checkpoints.Count+" checkpoints "+str);
	}
	
	static void writecheckprefs()
	{
		
		string st="";
		// The counters put separators only between items, never after the last world or point.
		int diff=checkpoints.Count,cd1=0;
		foreach(string k in checkpoints.Keys)
		{
			st+=k+"@";
			int cd2=0;
			int diff2=((ArrayList)checkpoints[k]).Count;
			foreach(Vector2 v in (ArrayList)checkpoints[k])
			{
				st+=(v.x+"_"+v.y);
				cd2++;
				if(cd2<diff2)
				st+="#";
			}
			cd1++;
			if(cd1<diff)
			st+="$";
			
		}
		Debug.Log("Wrote: "+st);
		PlayerPrefs.SetString("prefs",st);
	}
	/// <summary>
	/// Returns the world's first stored point, or (0,0) when the world is unknown.
	/// </summary>
	public static Vector2 getCheckpoint(string world)
	{
		if(checkpoints.Contains(world))
			return (Vector2)((ArrayList)checkpoints[world])[0];
		
		return new Vector2(0,0);
		
	
		
	}
	/// <summary>
	/// Returns null both for an unknown world and for a world whose list is empty.
	/// </summary>
	public static ArrayList getCheckpoints(string world)
	{
		if(checkpoints.Contains(world))
		{
			if(((ArrayList)checkpoints[world]).Count==0)
					return null; //daca e 0 return null ca de asta crapa!
			if(checkpoints.Contains(world))
					return (ArrayList)checkpoints[world];
		}
		
		return null;
	}
	
}
